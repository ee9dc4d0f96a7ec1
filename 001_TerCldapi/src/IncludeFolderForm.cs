/*
 * Shows the project's folders as an indented tree in a grid and works in one of two modes, chosen
 * by the constructor. In manage mode the user adds, removes or deletes included folders and sets
 * their office mode, field mode and recursion. In import mode the user picks a target folder and
 * copies chosen files into it for upload. Edits go through a round-trip: DirectoryGridViewToModel
 * turns the grid rows into a fresh DirectoryModel, and Build_grdView rescans the disk and redraws
 * the grid from it. m_CellValueChangedEventListenerEnabled stops that round-trip while the code
 * itself fills rows. In manage mode, OK queues files from newly added folders, deletes folders
 * marked for deletion and saves the model.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TerProAdmModule;
using TerProAdmModule.ApiModels;
using TerCldapi.FilesystemUtilities;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.Security.Cryptography;
using ValroLor;
using System.Drawing;
using TerCldapi.Properties;
using TerCldapi.Utils;

namespace TerCldapi
{
    public partial class IncludeFolderForm : Form
    {
        /// <summary>
        /// Column indexes into every row. They must match the order of the columns in the designer
        /// and the order of values in each Rows.Add call. Cells hold text: modes are the localized
        /// resource strings, and Recurse and NewEntry are "True"/"False" text read back with
        /// Boolean.Parse.
        /// </summary>
        private static int cl_name = 0, cl_OfficeMode = 1, cl_FieldMode = 2, cl_Recurse = 3, cl_Path = 4, cl_NewEntry = 5;
        /// <summary>
        /// Decides which buttons are shown, whether OK saves anything, which help page opens and
        /// whether every row is made read-only.
        /// </summary>
        IncludeFolderFormType m_formType;
        /// <summary>
        /// Turned off around the EndEdit call in ReloadRecurseChanges so that committing the
        /// Recurse checkbox does not rebuild the grid twice, and while rows are added.
        /// </summary>
        bool m_CellValueChangedEventListenerEnabled = true;
        /// <summary>
        /// The model-file path is passed into each DirectoryModel rebuilt from the grid. The root
        /// path is always the first grid row and the base for the "Field Registration" and
        /// "Pictures" folders.
        /// </summary>
        string m_PathToDirecoryModelFile, m_FullPathToRootDir;
        /// <summary>
        /// The difference in size between the form and the grid, taken right after
        /// InitializeComponent. Window_Resized keeps this margin constant.
        /// </summary>
        private int m_OriginalGridViewDiffWidth, m_OriginalGridViewDiffHeight;
        private string m_UserId;
        /// <summary>
        /// Set only by the manage constructor; passed on to the advanced settings dialog.
        /// </summary>
        List<User> m_UsersInProject;
        /// <summary>
        /// Filled in OK_btn_Click with the non-ignored files of folders flagged as new entries. It
        /// is cleared when the user answers No or Cancel to the upload prompt.
        /// </summary>
        List<string> m_FilesToUpload = new List<string>();
        /// <summary>
        /// Full paths the user chose to delete on disk in Remove. GetSubDirectories skips them so
        /// they do not come back on rebuild, Add refuses them, and OK passes them to DeleteFolders.
        /// </summary>
        List<string> m_FoldersToDelete = new List<string>();
        /// <summary>
        /// The starting model. Advanced_btn_Click replaces it with a model built from the grid, and
        /// DirectoryGridViewToModel copies user-specific modes out of it.
        /// </summary>
        DirectoryModel m_DirectoryModel;
        /// <summary>
        /// Set only by the import constructor. It is the index of the extra row that lets the user
        /// pick a folder not in the list.
        /// </summary>
        int m_importToUnlistedFolderIndex;
        /// <summary>
        /// Supplies the tag category, the ignore rules and the upload, delete and queue operations
        /// used throughout.
        /// </summary>
        CldTag m_syncFiles;

        /// <summary>
        /// Callbacks passed in by the caller. m_pa is set only in import mode, where it goes to
        /// UploadMultipleFiles.
        /// </summary>
        HelpAction m_ha;
        ProgressAction m_pa;
        StatusAction m_sa;
        SignalRConnection m_signalR;
        /// <summary>
        /// Constructor for dialog of directory list.
        /// </summary>
        public IncludeFolderForm(DirectoryModel dirModel, string pathToConfigFile, string userId, List<User> usersInProject, StatusAction sa, HelpAction ha, SignalRConnection signalR, CldTag syncFiles)
        {
            // Every field must be set before IncludeFolderFormConstructorCommon, because that
            // method builds the grid from m_DirectoryModel, m_syncFiles, m_FullPathToRootDir and
            // m_formType.
            m_formType = IncludeFolderFormType.ManageIncludeFolders;
            m_PathToDirecoryModelFile = pathToConfigFile;
            // The full path is normalized so that case-insensitive string comparisons with paths
            // from folder dialogs and the disk scan line up.
            m_FullPathToRootDir = Path.GetFullPath(dirModel.FullPathToRootDirectory);
            m_syncFiles = syncFiles;
            m_UsersInProject = usersInProject;
            m_DirectoryModel = dirModel;
            m_UserId = userId;
            m_sa = sa;
            m_ha = ha;
            m_signalR = signalR;

            IncludeFolderFormConstructorCommon();

            // Remove and Advanced start disabled; EnableOrDisableButtons turns them on once a row
            // is selected.
            Add_btn.Visible = true;
            Remove_btn.Visible = true;
            Advanced_btn.Visible = true;
            Remove_btn.Enabled = false;
            Advanced_btn.Enabled = false;
        }

        /// <summary>
        /// Import constructor. m_UserId and m_UsersInProject are not set here, so they stay null in
        /// this mode.
        /// </summary>
        public IncludeFolderForm(DirectoryModel dirModel, string pathToConfigFile, string header, StatusAction sa, ProgressAction pa, HelpAction ha, SignalRConnection signalR, CldTag syncFiles)
        {
            m_formType = IncludeFolderFormType.ImportFiles;
            m_PathToDirecoryModelFile = pathToConfigFile;
            m_FullPathToRootDir = Path.GetFullPath(dirModel.FullPathToRootDirectory);
            m_syncFiles = syncFiles;
            m_sa = sa;
            m_pa = pa;
            m_ha = ha;
            m_signalR = signalR;

            m_DirectoryModel = dirModel;

            IncludeFolderFormConstructorCommon();
            // Single selection, so GetSelectedRow returns the one row that import works on.
            DirModel_grdView.MultiSelect = false;


            // The extra row is appended after the build, so its index is the current row count and
            // it is the last row. Its path is the root, with None modes. The listener is off
            // because the CellValueChanged handler would call Build_grdView, which clears every
            // row and would drop this one.
            m_importToUnlistedFolderIndex = DirModel_grdView.Rows.Count;
            m_CellValueChangedEventListenerEnabled = false;
            DirModel_grdView.Rows.Add(Resources.Strings.ImportToFileDialog_UnlistedFolder,
                                          GetDirSyncModeString(DirSyncMode.None), GetDirSyncModeString(DirSyncMode.None), false.ToString(), m_FullPathToRootDir, false.ToString());
            m_CellValueChangedEventListenerEnabled = true;

            this.Text = header;
            // In import mode every row is read-only, so the grid serves only to pick a target
            // folder.
            for (int i = 0; i < DirModel_grdView.Rows.Count; i++)
            {
                SetRowToReadOnly(GetRowByIndex(i));
            }
            Import_btn.Visible = true;
            Explore_btn.Visible = true;
        }

        /// <summary>
        /// Order matters. InitializeComponent creates the controls, the size margins are measured
        /// next, the handlers are hooked, and the combo items are filled before Build_grdView.
        /// Rows.Add then puts mode strings into combo cells, and a combo cell value that is not in
        /// Items raises DataError in WinForms.
        /// </summary>
        public void IncludeFolderFormConstructorCommon()
        {
            m_FullPathToRootDir.Remove(m_FullPathToRootDir.LastIndexOf("\\") + 1);
            InitializeComponent();

            m_OriginalGridViewDiffWidth = this.Width - DirModel_grdView.Width;
            m_OriginalGridViewDiffHeight = this.Height - DirModel_grdView.Height;

            this.Resize += Window_Resized; // Anchor in the designer will not work on this UI because of late built of the DataGridView
            DirModel_grdView.CellValueChanged += DirModel_grdView_CellValueChanged;

            //Disabling the sorting function of the view
            DirModel_grdView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            // With sorting off, rows stay in the tree order Build_grdView produces, which the
            // indentation prefixes and several index-based operations depend on.
            foreach (DataGridViewColumn column in DirModel_grdView.Columns) { column.SortMode = DataGridViewColumnSortMode.NotSortable; }

            // These are the same resource strings that GetDirSyncModeString produces and
            // GetDirSyncMode maps back to DirSyncMode.
            OfficeModeCol.MaxDropDownItems = 4;
            OfficeModeCol.Items.Add(Resources.Strings.DirSyncMode_Download);//First item is the one selected at start.
            OfficeModeCol.Items.Add(Resources.Strings.DirSyncMode_Upload);
            OfficeModeCol.Items.Add(Resources.Strings.DirSyncMode_UpAndDown);
            OfficeModeCol.Items.Add(Resources.Strings.DirSyncMode_None);
            OfficeModeCol.FlatStyle = FlatStyle.Popup;

            // The field column offers only Download and None. Build_grdView turns Upload into None
            // and UpAndDown into Download so its values stay within these items.
            FieldModeCol.MaxDropDownItems = 2;
            FieldModeCol.Items.Add(Resources.Strings.DirSyncMode_Download);
            FieldModeCol.Items.Add(Resources.Strings.DirSyncMode_None);
            FieldModeCol.FlatStyle = FlatStyle.Popup;
            
            Build_grdView(m_DirectoryModel);
        }

        #region File Handling
        /// <summary>
        /// Opens the selected folder in the shell. It falls back to the root when nothing is
        /// selected or the selected folder is no longer on disk.
        /// </summary>
        private void Explore_btn_Click(object sender, EventArgs e)
        {
            if (DirModel_grdView.SelectedRows.Count > 0)
            {
                string selectedPath = GetSelectedPath();
                if (Directory.Exists(selectedPath))
                {
                    System.Diagnostics.Process.Start(selectedPath);
                    return;
                }
            }
            System.Diagnostics.Process.Start(m_FullPathToRootDir);
            return;
        }

        /// <summary>
        /// Case-insensitive extension check, so "plan.SFI" counts. Import never overwrites an
        /// existing file with one of these extensions and lists it separately in the report.
        /// </summary>
        private bool mayContainQuantities(string filePath)
        {
            string extension = Path.GetExtension(filePath);
            return string.Equals(extension, ".sfi", StringComparison.CurrentCultureIgnoreCase) ||
                   string.Equals(extension, ".xfi", StringComparison.CurrentCultureIgnoreCase) ||
                   string.Equals(extension, ".efi", StringComparison.CurrentCultureIgnoreCase) ||
                   string.Equals(extension, ".aly", StringComparison.CurrentCultureIgnoreCase) ||
                   string.Equals(extension, ".gmi", StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Import flow: choose a target folder (the selected row, or a folder dialog for the
        /// unlisted row), choose files, copy them in, upload the copies, then report the counts and
        /// the failures.
        /// </summary>
        private void Import_btn_Click(object sender, EventArgs e)
        {
            string selectedPath;
            // GetSelectedRow reads SelectedRows[0], so a row must be selected when this runs.
            if (GetSelectedRow().Index != m_importToUnlistedFolderIndex)
            {
                selectedPath = GetSelectedPath();
            }
            else
            {
                var openFolderDialog = new CommonOpenFileDialog
                {
                    IsFolderPicker = true,
                    InitialDirectory = m_FullPathToRootDir,
                    Title = String.Format(Resources.Strings.ImportToFileDialog_SelectUnlistedFolder, Path.GetFileName(m_FullPathToRootDir))
                };
                if (openFolderDialog.ShowDialog() != CommonFileDialogResult.Ok) return;

                var newPathOfUnlisted = openFolderDialog.FileName;
                string newRelPathOfUnlisted;
                // The folder is refused in three cases: GetRelativePath reports it is not under
                // the model's root, it is exactly the "Field Registration" folder, or it is an
                // ignored folder.
                if (!m_DirectoryModel.GetRelativePath(newPathOfUnlisted, out newRelPathOfUnlisted))
                {
                    MessageBox.Show(Resources.Strings.UnableToImportToFolder_Prompt, Resources.Strings.UnableToImportToFolder_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else if (string.Equals(newPathOfUnlisted, Path.Combine(m_FullPathToRootDir, "Field Registration"), StringComparison.CurrentCultureIgnoreCase))
                {
                    MessageBox.Show(Resources.Strings.UnableToImportToFieldFolder_Prompt, Resources.Strings.UnableToImportToFolder_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else if (m_DirectoryModel.IsIgnoredFolder(newPathOfUnlisted))
                {
                    MessageBox.Show(Resources.Strings.UnableToImportToInvalidFolder_Prompt, Resources.Strings.UnableToImportToFolder_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }


                selectedPath = newPathOfUnlisted;
            }


            // Multi-select file dialog that opens in the target folder, with the filter text taken
            // from resources.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = selectedPath;
            openFileDialog.Title = String.Format(Resources.Strings.ImportToFileDialog_Title, Path.GetFileName(selectedPath));
            openFileDialog.Multiselect = true;
            openFileDialog.Filter = Resources.Strings.ImportToFileDialog_Filter;
            if (openFileDialog.ShowDialog() != DialogResult.OK) return; // if user cancel dialog.
            if (openFileDialog.FileNames.Count() <= 0) return; // if user didn't choose any files.

            // Called once with the target folder, before any file is copied.
            m_syncFiles.AddIncludeFolderPromptIfNew(selectedPath, m_sa, m_signalR);

            // A listed row may point to a folder that is no longer on disk; File.Copy needs the
            // target folder to exist.
            if (!Directory.Exists(selectedPath)) Directory.CreateDirectory(selectedPath);

            List<string> successAddedFiles = new List<string>();
            List<string> isIgnoredFiles = new List<string>();
            List<string> mayContainsQuantitiesFiles = new List<string>();
            List<string> failImportFiles = new List<string>();
            // Holds a sticky YesToAll or NoToAll answer so later name clashes skip the prompt. The
            // starting value No means "ask".
            MessageBoxYesToAll.YesToAllResult yesToAllOverwrite = MessageBoxYesToAll.YesToAllResult.No;

            // Each file ends in at most one list. Ignored files go to isIgnoredFiles. A free
            // target name is copied. An existing target with a quantity extension is never
            // overwritten. Any other clash follows the overwrite answer. An exception is logged
            // and leaves the file in no list, but it still counts in the total, so the report
            // below still appears.
            foreach (string originalFullFilePath in openFileDialog.FileNames)
            {
                try
                {
                    if (m_syncFiles.IsIgnoredFile(originalFullFilePath))
                    {
                        isIgnoredFiles.Add(originalFullFilePath);
                        continue;
                    }
                    string newFullFilePath = Path.Combine(selectedPath, Path.GetFileName(originalFullFilePath));
                    if (File.Exists(newFullFilePath))
                    {
                        if(mayContainQuantities(newFullFilePath))
                        {
                            mayContainsQuantitiesFiles.Add(newFullFilePath);
                        }
                        else if (yesToAllOverwrite == MessageBoxYesToAll.YesToAllResult.YesToAll)
                        {
                            // When source and target are the same path, the copy is skipped, but
                            // the file still counts as added and is uploaded.
                            if (!newFullFilePath.Equals(originalFullFilePath, StringComparison.CurrentCultureIgnoreCase))
                            {   // to prevent file to delete itself if file already exist and it is imported to its own local folder
                                File.Delete(newFullFilePath);
                                File.Copy(originalFullFilePath, newFullFilePath);
                            }
                            successAddedFiles.Add(newFullFilePath);
                        }
                        else if (yesToAllOverwrite == MessageBoxYesToAll.YesToAllResult.NoToAll)
                        {
                            failImportFiles.Add(newFullFilePath);
                        }
                        else
                        {
                            // Yes and No apply to this file only; YesToAll and NoToAll also set
                            // the sticky answer for the rest of the loop. Any other result leaves
                            // the file in no list.
                            var overwriteDialog = new MessageBoxYesToAll(string.Format(Resources.Strings.FileOverwrite_Prompt, Path.GetFileName(newFullFilePath)));
                            overwriteDialog.ShowDialog();
                            if (overwriteDialog.Result == MessageBoxYesToAll.YesToAllResult.Yes)
                            {
                                if (!String.Equals(newFullFilePath, originalFullFilePath, StringComparison.CurrentCultureIgnoreCase))
                                {   // to prevent file to delete itself if file already exist and it is imported to its own local folder
                                    File.Delete(newFullFilePath);
                                    File.Copy(originalFullFilePath, newFullFilePath);
                                }
                                successAddedFiles.Add(newFullFilePath);
                            }
                            else if (overwriteDialog.Result == MessageBoxYesToAll.YesToAllResult.No)
                            {
                                failImportFiles.Add(newFullFilePath);
                            }
                            else if (overwriteDialog.Result == MessageBoxYesToAll.YesToAllResult.YesToAll)
                            {
                                yesToAllOverwrite = MessageBoxYesToAll.YesToAllResult.YesToAll;

                                if (!String.Equals(newFullFilePath, originalFullFilePath, StringComparison.CurrentCultureIgnoreCase))
                                {   // to prevent file to delete itself if file already exist and it is imported to its own local folder
                                    File.Delete(newFullFilePath);
                                    File.Copy(originalFullFilePath, newFullFilePath);
                                }
                                successAddedFiles.Add(newFullFilePath);
                            }
                            else if (overwriteDialog.Result == MessageBoxYesToAll.YesToAllResult.NoToAll)
                            {
                                failImportFiles.Add(newFullFilePath);

                                yesToAllOverwrite = MessageBoxYesToAll.YesToAllResult.NoToAll;
                            }
                        }
                    }
                    else
                    {
                        File.Copy(originalFullFilePath, newFullFilePath);
                        successAddedFiles.Add(newFullFilePath);
                    }

                }
                catch (Exception ex)
                {
                    Logger.Error("Import_btn_Click error: ", ex);
                }
            }

            // Wait cursor for the length of the upload call, which runs on the UI thread.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            int uploadedOkFiles;
            // Returns the files that uploaded. Copied files missing from that result are added to
            // the failure list through Except.
            var uploadedFiles = m_syncFiles.UploadMultipleFiles(successAddedFiles, out uploadedOkFiles, m_sa, m_pa, m_signalR);

            failImportFiles.AddRange(successAddedFiles.Except(uploadedFiles));
            // Shows uploaded over chosen. Example: 5 files chosen, 1 ignored, 4 copied, 3 uploaded
            // gives 3 and 5, and 1 file lands in failImportFiles.
            ImportResult.Text = string.Format(Resources.Strings.ImportResult_Text, uploadedFiles.Count(), openFileDialog.FileNames.Count());
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            // Any shortfall shows a summary. The resource text is split on ';' into a header and
            // three section titles. It is padded to four parts so the indexes below stay valid
            // when the resource has fewer parts.
            if (uploadedFiles.Count != openFileDialog.FileNames.Count())
            {
                var res = Resources.Strings.ImportToFileDialog_ErrorMessages;
                var errorMessage = res.Split(';').ToList();
                while (errorMessage.Count < 4)
                    errorMessage.Add("");


                var mayContainsQuantitiesMessage = "";
                if (mayContainsQuantitiesFiles.Count > 0)
                {
                    mayContainsQuantitiesMessage = errorMessage[1] + "\n" +
                        string.Join(", ", mayContainsQuantitiesFiles.Select(Path.GetFileName));
                }

                var ignoredFilesMessage = "";
                if (isIgnoredFiles.Count > 0)
                {
                    ignoredFilesMessage = errorMessage[2] + "\n" + 
                        string.Join(", ", isIgnoredFiles.Select(Path.GetFileName));
                }

                var failedImportMessage = "";
                if (failImportFiles.Count > 0)
                {
                    failedImportMessage = errorMessage[3] + "\n" +
                        string.Join(", ", failImportFiles.Select(Path.GetFileName));
                }

                // Empty sections are dropped, and the rest are joined with blank lines between
                // them.
                var stuffThatHappened = new[] {errorMessage[0], mayContainsQuantitiesMessage, ignoredFilesMessage, failedImportMessage};
                var nonWhiteSpaced = stuffThatHappened.Where(s => !string.IsNullOrWhiteSpace(s));
                
                MessageBox.Show(string.Join("\n\n", nonWhiteSpaced));
            }
        }
        #endregion

        #region Form building
        /// <summary>
        /// Adds a folder chosen in a dialog that opens at the selected row or at the root. The new
        /// row gets UpAndDown office mode, None field mode, no recursion and NewEntry true. The
        /// grid is then rebuilt from the model so the row takes its place in the tree.
        /// </summary>
        private void Add_btn_Click(object sender, EventArgs e)
        {
            var openFolderDialog = new CommonOpenFileDialog
            {
                IsFolderPicker = true,
                InitialDirectory = DirModel_grdView.SelectedRows.Count > 0 ? GetSelectedPath() : m_FullPathToRootDir
            };
            if (openFolderDialog.ShowDialog() != CommonFileDialogResult.Ok) return;
            var pathToAdd = openFolderDialog.FileName;

            // The trailing backslash makes this match only folders beneath "Field Registration",
            // not the folder itself.
            if (pathToAdd.StartsWith(Path.Combine(m_FullPathToRootDir, "Field Registration\\"), StringComparison.CurrentCultureIgnoreCase))
            {
                MessageBox.Show(Resources.Strings.IncludeFolder_AddSubDirOfSpecialPurposeAttempt);
                return;
            }
            // Case-insensitive check that the folder is the root itself or lies beneath it.
            if (String.Compare(m_FullPathToRootDir, pathToAdd, true) != 0 && !isSubFolder(m_FullPathToRootDir, pathToAdd))
            {

                MessageBox.Show(Resources.Strings.IncludeFolder_AddOutsideRootDirAttempt);
                return;
            }
            // Ignored folders cannot be included.
            if (m_DirectoryModel.IsIgnoredFolder(pathToAdd))
            {
                MessageBox.Show(Resources.Strings.IncludeFolder_AddIgnoredDirAttempt);
                return;
            }
            // Exact-string match. A folder queued for deletion in this session cannot be added
            // back.
            if (m_FoldersToDelete.Contains(pathToAdd))
            {
                MessageBox.Show(Resources.Strings.IncludeFolder_AddFolderToBeDeletedError);
                return;
            }
            // A path already in the grid (case-insensitive) is ignored without any message.
            if (DirModel_grdView.Rows.OfType<DataGridViewRow>().Any(row => GetPathFromRow(row).Equals(pathToAdd, StringComparison.CurrentCultureIgnoreCase)))
                return;


            // The listener is off so Rows.Add does not start a rebuild before the row is complete.
            // The explicit rebuild below then turns the new row into a model entry, so
            // GetSubDirectories keeps it even when it has no subfolders.
            m_CellValueChangedEventListenerEnabled = false;
            DirModel_grdView.Rows.Add(pathToAdd.Substring(pathToAdd.LastIndexOf("\\") + 1), (Resources.Strings.DirSyncMode_UpAndDown), (Resources.Strings.DirSyncMode_None), "false", pathToAdd, "true");
            m_CellValueChangedEventListenerEnabled = true;
            Build_grdView(DirectoryGridViewToModel(DirModel_grdView));
            // The rebuild changes row indexes, so the new row is found again by its path and made
            // current.
            DirModel_grdView.CurrentCell = FindRowContainingPath(pathToAdd).Cells[0];
            EnableOrDisableButtons();
        }

        /// <summary>
        /// Rows are processed highest index first, so removing one does not shift the indexes of
        /// rows still to be removed. The prompt disables plain Remove when any selected row is
        /// read-only, but Delete remains possible. Nothing is deleted on disk here; the paths wait
        /// in m_FoldersToDelete until OK.
        /// </summary>
        private void Remove_btn_Click(object sender, EventArgs empty)
        {
            List<DataGridViewRow> selectedRows = GetSelectedRows()
                                                    .OrderByDescending(x => x.Index)
                                                    .ToList();
            if (selectedRows.Count == 0) return;

            string action = Resources.Strings.RemoveOrDelete_Prompt;
            if (selectedRows.Count == 1)
                action = String.Format(action, Resources.Strings.RemoveOrDelete_Single);
            else
                action = String.Format(action, Resources.Strings.RemoveOrDelete_Multiple);
            RemoveOrDeletePrompt dialog = new RemoveOrDeletePrompt(action);
            dialog.RemoveButton.Enabled = !selectedRows.Any(row => row.ReadOnly);
            dialog.ShowDialog();

            if (dialog.Result == RemoveOrDeletePrompt.DialogResult.Cancel) return;

            bool deleteOnDisk = dialog.Result == RemoveOrDeletePrompt.DialogResult.Delete;

            foreach (DataGridViewRow selectedRow in selectedRows)
            {
                // A recursive row takes every row beneath its path with it. Those rows sit after
                // it in tree order, so the selected row's Index is unchanged when it is removed
                // next.
                if (IsRecursive(selectedRow))
                {
                    string selecetedRowPath = GetPathFromRow(selectedRow);
                    foreach (var row in GetRowsInGrdView().Where(x => isSubFolder(selecetedRowPath, GetPathFromRow(x))).OrderByDescending(x => x.Index).ToList())
                    {
                        if (deleteOnDisk)
                            m_FoldersToDelete.Add(GetPathFromRow(row));
                        RemoveRowByIndex(row.Index);
                    }
                }

                if (deleteOnDisk)
                    m_FoldersToDelete.Add(GetPathFromRow(selectedRow));
                RemoveRowByIndex(selectedRow.Index);
            }
            // The rebuild rescans the disk. Folders queued for deletion stay hidden because
            // GetSubDirectories skips m_FoldersToDelete.
            var newDirModel = DirectoryGridViewToModel(DirModel_grdView);
            Build_grdView(newDirModel);
            EnableOrDisableButtons();
        }
        #endregion

        #region Form Result functions

        /// <summary>
        /// Collects every non-ignored file, in all subfolders when recursive is set. Any exception,
        /// such as a missing folder or denied access, ends the scan of that folder without a
        /// message.
        /// </summary>
        private void scanFolderForFilesToUpload(ref List<string> filesToUpload, string dirToScan, bool recursive)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(dirToScan);
                foreach (FileInfo newFile in dir.GetFiles("*.*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                {
                    if (!m_syncFiles.IsIgnoredFile(newFile.FullName))
                    {
                        filesToUpload.Add(newFile.FullName);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// In import mode OK only closes. In manage mode it builds the model from the grid, offers
        /// to upload files from new folders, deletes the queued folders, saves the model and
        /// closes.
        /// </summary>
        private void OK_btn_Click(object sender, EventArgs empty)
        {
            if (m_formType == IncludeFolderFormType.ImportFiles)//Disabling ok button for import dialog.
            {
                this.Close();
                return;
            }

            bool okToCloseDialog = true;
            bool okToWriteDirmodelFile = true;

            var newDirModel = DirectoryGridViewToModel(DirModel_grdView);
            foreach (var folder in newDirModel.GetDirectories())
            {
                if (folder.NewEntry)
                {
                    // Each folder's Path from the model is combined with the parent directory of
                    // the root to get the folder scanned on disk.
                    scanFolderForFilesToUpload(ref m_FilesToUpload, Path.Combine(Path.GetDirectoryName(m_FullPathToRootDir), folder.Path), folder.Recurse);
                }
            }
            if (m_FilesToUpload.Count() > 0)
            {
                // Yes queues every file and continues. No drops the files and continues. Cancel
                // drops them, blocks deleting, saving and closing, and sets DialogResult to None,
                // because OK_btn's DialogResult of OK would otherwise close the form.
                DialogResult result = MessageBox.Show(Resources.Strings.UploadNewFiles_Prompt, Resources.Strings.UploadNewFiles_Title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    MessageBox.Show(string.Format(Resources.Strings.FilesAdded_Prompt, m_FilesToUpload.Count()), Resources.Strings.FilesAdded_Title, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    foreach (var fileToUpload in m_FilesToUpload)
                    {
                        m_syncFiles.AddFileToUnversionedUploadQueue(fileToUpload);
                    }
                }
                else if (result == DialogResult.No)
                {
                    m_FilesToUpload.Clear();
                }
                else if (result == DialogResult.Cancel)
                {
                    m_FilesToUpload.Clear();
                    okToCloseDialog = false;
                    okToWriteDirmodelFile = false;
                    this.DialogResult = DialogResult.None;
                }
            }
            
            bool okToDeleteFolders = true;
            if (okToWriteDirmodelFile && m_FoldersToDelete.Count > 0)
            {
                // Folders are deleted only when saving is still allowed. On failure the model is
                // not saved, but the dialog still closes.
                okToDeleteFolders = m_syncFiles.DeleteFolders(m_FoldersToDelete, m_sa, m_signalR, out _);

                if (okToDeleteFolders)
                    MessageBox.Show(string.Format(Resources.Strings.IncludeFolder_DeletionSuccess, m_FoldersToDelete.Count));
                else
                    MessageBox.Show(Resources.Strings.IncludeFolder_DeletionFailure);
            }

            if (okToWriteDirmodelFile && okToDeleteFolders)
            {
                // Saved only when the user did not cancel and the deletion, if any, succeeded.
                newDirModel.SaveToFile();
            }

            if (okToCloseDialog) this.Close();
        }

        private void Cancel_btn_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region EndEdit for recursive cell
        /// <summary>
        /// Mouse capture changes when a click on a cell ends. This is the point where a Recurse
        /// checkbox edit is committed and the buttons are refreshed for the new selection.
        /// </summary>
        private void DirModel_grdView_MouseCaptureChanged(object sender, EventArgs e)
        {
            ReloadRecurseChanges();
            EnableOrDisableButtons();
        }

        /// <summary>
        /// Arrow keys move the selection, so the button states are refreshed.
        /// </summary>
        private void DirModel_grdView_KeyUpOrDown(object sender, KeyEventArgs e)
        {
            EnableOrDisableButtons();
        }

        /// <summary>
        /// A committed edit, such as a mode change, rebuilds the grid from a model built from the
        /// current rows, so read-only states and the shown subfolders follow the edit.
        /// </summary>
        private void DirModel_grdView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_CellValueChangedEventListenerEnabled)
            {
                var newDirModel = DirectoryGridViewToModel(DirModel_grdView);
                Build_grdView(newDirModel);
                return;
            }
        }

        private void Window_Resized(object sender, System.EventArgs e)
        {
            // Keeps the margins measured at construction as the form grows or shrinks.
            DirModel_grdView.Size = new Size(this.Width - m_OriginalGridViewDiffWidth, this.Height - m_OriginalGridViewDiffHeight);
        }
        #endregion

        #region EnableButtons
        /// <summary>
        /// Import mode enables Import only when a row is selected and it is not the "Field
        /// Registration" folder. Manage mode disables Remove when any selected row is the root,
        /// "Field Registration" or "Pictures", and disables Advanced for the root or "Field
        /// Registration".
        /// </summary>
        public void EnableOrDisableButtons()
        {
            string fieldDirLocation = Path.Combine(m_FullPathToRootDir, "Field Registration");
            string imageDirLocation = Path.Combine(m_FullPathToRootDir, "Pictures");
            bool rowSelected = DirModel_grdView.SelectedRows.Count > 0;
            if (m_formType == IncludeFolderFormType.ImportFiles)
            {
                //Do not enable the button if no row is selected or if the field registration folder is selected.
                if (!rowSelected || GetSelectedPath().Equals(fieldDirLocation, StringComparison.CurrentCultureIgnoreCase))
                    Import_btn.Enabled = false;
                else
                    Import_btn.Enabled = true;
            }
            else
            {
                Remove_btn.Enabled = rowSelected;
                Advanced_btn.Enabled = rowSelected;
                foreach (DataGridViewRow x in DirModel_grdView.SelectedRows)
                {
                    string path = GetPathFromRow(x);
                    if (m_FullPathToRootDir.Equivalent(path) || path.Equivalent(fieldDirLocation) || path.Equivalent(imageDirLocation))
                    {
                        Remove_btn.Enabled = false;
                    }
                    if (m_FullPathToRootDir.Equivalent(path) || path.Equivalent(fieldDirLocation))
                    {
                        Advanced_btn.Enabled = false;
                    }
                }
            }
        }
        #endregion

        #region UserControl
        /// <summary>
        /// Get subdirectories for adding to GridView
        /// </summary>
        /// <param name="dirmodel">DirectoryModel with directory settings for whole project</param>
        /// <param name="rootFolder">Folder path to get subdirectories from</param>
        /// <param name="subDirectories">List that is returned containing full path of all subdirectories</param>
        /// <param name="levels">How deep rootFolder should be</param>
        /// <param name="recurse">Whether recursive subfolders of subfolders should be shown</param>
        private void GetSubDirectories(DirectoryModel dirmodel, string rootFolder, ref List<Tuple<string, int>> subDirectories, int levels = 0, Boolean recurse = false)
        {
            // Depth-first scan. Each subfolder is added first and dropped after its own scan
            // unless one of three holds: it is under a recursive folder, a descendant was kept, or
            // it has its own entry in the model. Example: with root\A\B and only B included, B is
            // kept because it has an entry, and A is kept because the list grew.
            if (!Directory.Exists(rootFolder)) return;
            // Once a recursive entry is met, recurse stays true for that folder's whole subtree,
            // so every descendant is listed.
            var tempIncDir = dirmodel.GetIncDir(rootFolder, false);
            if(tempIncDir != null && tempIncDir.Recurse)
            {
                recurse = true;
            }

            DirectoryInfo rootDi = new DirectoryInfo(rootFolder);
            List<DirectoryInfo> dirInfoList = new List<DirectoryInfo>();
            try
            {
                dirInfoList = rootDi.GetDirectories().ToList(); // GetDirectories might throw exception if rightsmissing, or if it is a system-only folder like "Recycle Bin"
            }
            catch { }

            foreach (DirectoryInfo subFolderInfo in dirInfoList)
            {
                // Ignored folders and folders queued for deletion are skipped. For partition tags,
                // root\"Field Registration" and root\"Pictures" are skipped here because
                // Build_grdView adds them itself at fixed positions.
                if (m_DirectoryModel.IsIgnoredFolder(subFolderInfo.FullName)) continue;
                else if (m_FoldersToDelete.Contains(subFolderInfo.FullName)) continue;
                else if (m_syncFiles.TagCategory != ApiModels.TagCategory.Partition
                          || (
                                !(string.Equals(subFolderInfo.FullName, Path.Combine(m_FullPathToRootDir, "Field Registration"), StringComparison.CurrentCultureIgnoreCase) ||
                                  string.Equals(subFolderInfo.FullName, Path.Combine(m_FullPathToRootDir, "Pictures"), StringComparison.CurrentCultureIgnoreCase))
                             )
                       )
                {
                    subDirectories.Add(new Tuple<string, int>(subFolderInfo.FullName, levels));
                    var subDirectoriesAddedToList = subDirectories.Count();
                    GetSubDirectories(dirmodel, subFolderInfo.FullName, ref subDirectories, levels + 1, recurse);
                    if (!recurse && subDirectories.Count() == subDirectoriesAddedToList && dirmodel.GetIncDir(subFolderInfo.FullName, false) == null)
                    {
                        subDirectories.RemoveAt(subDirectories.Count() - 1);
                    }
                }

            }
        }

        /// <summary>
        /// The model is rebuilt from the grid first so the advanced dialog works on the current
        /// edits. A null result from GetIncDir for the selected path stops with a message.
        /// </summary>
        private void Advanced_btn_Click(object sender, EventArgs e)
        {
            m_DirectoryModel = DirectoryGridViewToModel(DirModel_grdView);
            if (m_DirectoryModel.GetIncDir(GetSelectedPath(), true) == null)
            {
                MessageBox.Show("Cannot change advanced settings on recursive subdirectory, when in IgnoreRecursiveSubfolders mode");
                return;
            }

            IncludeFolderFormAdvanced FolderAdvanced = new IncludeFolderFormAdvanced(GetSelectedPath(), m_UsersInProject, m_DirectoryModel, m_ha);
            FolderAdvanced.ShowDialog();
        }

        /// <summary>
        /// Builds a new model from the rows in grid order. A folder missing on disk is created; if
        /// that fails, a message is shown and an exception is thrown. The first row added, the
        /// root, is passed with the first-item flag set.
        /// </summary>
        private DirectoryModel DirectoryGridViewToModel(DataGridView DirModel_grdView)
        {
            DirectoryModel dirControl = new DirectoryModel(m_FullPathToRootDir, m_PathToDirecoryModelFile, m_syncFiles.DirectoryIgnoreFilter, m_UserId);

            bool firstItem = true;
            foreach (DataGridViewRow row in DirModel_grdView.Rows)
            {
                var path = GetPathFromRow(row);
                if (!Directory.Exists(path))
                {
                    try
                    {
                        Directory.CreateDirectory(path);
                    }
                    catch
                    {
                        MessageBox.Show(Resources.Strings.NoRightToCreateFolder_Prompt, Resources.Strings.NoRightToCreateFolder_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        throw new Exception("Folders changed locally, and no rights to create new one. Error creating directorymodel");
                    }

                }
                // A path already in the new model is skipped, so when a path appears twice the
                // first row's settings win.
                if (dirControl.GetIncDir(path, false) == null)
                {
                    var tempOfficeMode = GetDirSyncMode(row, cl_OfficeMode);
                    var tempFieldMode = GetDirSyncMode(row, cl_FieldMode);
                    var tempRecurse = IsRecursive(row);
                    var tempNewEntry = IsNewEntry(row);

                    List<UserSpecificMode> tempUserSpecificMode = null;

                    // User-specific modes are not shown in the grid, so they are carried over from
                    // the existing model.
                    var tempIncDir = m_DirectoryModel.GetIncDir(path, true);
                    if (tempIncDir != null && tempIncDir.UserMode != null)
                    {
                        tempUserSpecificMode = tempIncDir.UserMode;
                    } else
                    {
                        tempIncDir = dirControl.GetIncDir(path, false);
                        if (tempIncDir != null && tempIncDir.UserMode != null)
                        {
                            tempUserSpecificMode = tempIncDir.UserMode;
                        }
                    }


                    dirControl.AddDirectory(tempRecurse, tempOfficeMode, tempFieldMode, path, firstItem, tempNewEntry, tempUserSpecificMode);
                    if (firstItem) firstItem = false;
                }

            }
            return dirControl;
        }

        /// <summary>
        /// Remembers the selected index, clears every row and rebuilds the list of paths with
        /// levels. The root comes first. For partition tags, "Pictures" follows with its subfolders
        /// from level 1, then "Field Registration". The root's own subfolders come last. After
        /// filling the rows it applies the read-only rules and restores the selection.
        /// </summary>
        private void Build_grdView(DirectoryModel dirModel, Boolean EditRecurse = false)
        {
            int oldSelectedRow = -1;
            if (DirModel_grdView.SelectedRows.Count > 0)
            {
                oldSelectedRow = GetSelectedRow().Index;
            }

            // Clears list before creating new
            for (int i = DirModel_grdView.Rows.Count - 1; i >= 0; i--)
            {
                RemoveRowByIndex(i);
            }

            List<Tuple<string, int>> allPaths = new List<Tuple<string, int>>();
            allPaths.Add(new Tuple<string, int>(m_FullPathToRootDir, 0));

            if (m_syncFiles.TagCategory == ApiModels.TagCategory.Partition)// Only for project folders
            {
                string picturesPath = Path.Combine(m_FullPathToRootDir, "Pictures"); // Hard coded to Pictures folder
                string fieldPath = Path.Combine(m_FullPathToRootDir, "Field Registration"); // Hard coded to Field Registration folder. Dir is not editable

                // Creates the directory list view display
                allPaths.Add(new Tuple<string, int>(picturesPath, 0));
                GetSubDirectories(dirModel, picturesPath, ref allPaths, 1);
                allPaths.Add(new Tuple<string, int>(fieldPath, 0));
            }
      

            GetSubDirectories(dirModel, m_FullPathToRootDir, ref allPaths);

            // Mono raises CellValueChanged for each cell that Rows.Add fills; the rows being added
            // are no edit.
            m_CellValueChangedEventListenerEnabled = false;
            foreach (Tuple<string, int> entry in allPaths)
            {
                // Level n gives n-1 blocks of three spaces and then "⊢ ". For example, level 2
                // gives "   ⊢ " plus the name, while level 0 gives the bare name.
                string offset = "";
                for (int i = 0; i < entry.Item2; i++)
                {
                    if (i == entry.Item2 - 1) offset += "⊢ ";
                    else offset += "   ";

                }
                offset += Path.GetFileName(entry.Item1);
                var incDir = dirModel.GetIncDir(entry.Item1, false);
                // Clamps the field mode to the two values FieldModeCol offers: UpAndDown shows as
                // Download and Upload shows as None.
                var fieldMode = incDir?.FieldMode ?? DirSyncMode.None;
                if (fieldMode == DirSyncMode.Upload) fieldMode = DirSyncMode.None;
                if (fieldMode == DirSyncMode.UpAndDown) fieldMode = DirSyncMode.Download;
                string[] row;
                // Folders without an entry, such as those listed under a recursive parent, get
                // None modes and false flags.
                if (incDir == null) row = new string[] { offset, GetDirSyncModeString(DirSyncMode.None), GetDirSyncModeString(DirSyncMode.None), false.ToString(), entry.Item1, false.ToString() };
                else row = new string[] { offset, GetDirSyncModeString(incDir.OfficeMode), GetDirSyncModeString(fieldMode), incDir.Recurse.ToString(), entry.Item1, incDir.NewEntry.ToString() };

                DirModel_grdView.Rows.Add(row);
            }
            m_CellValueChangedEventListenerEnabled = true;

            // Row 0 is always the root, added first above.
            SetFontStyleInCell(GetRowByIndex(0), cl_name, FontStyle.Bold); // Enhance the title of the grid.
            if (m_formType == IncludeFolderFormType.ManageIncludeFolders)
            {
                DataGridViewRow selectedRow = oldSelectedRow >= 0 ? GetRowByIndex(oldSelectedRow) : null;
                // EditRecurse is set only by ReloadRecurseChanges. Index 0 is the root and is
                // excluded. When the row is no longer recursive, the rows beneath its path are
                // removed.
                if (EditRecurse && oldSelectedRow > 0 && !IsRecursive(selectedRow))
                {
                    CollapseSubFolders(GetPathFromRow(selectedRow));
                }
                SetRowToReadOnly(GetRowByIndex(0));
                if (m_syncFiles.TagCategory == ApiModels.TagCategory.Partition) // Setting the 'Field Registration' folder to readonly
                {
                    var tempField = DirModel_grdView.Rows.OfType<DataGridViewRow>().FirstOrDefault(row => string.Equals(Path.GetFileName(GetPathFromRow(row)), "Field Registration", StringComparison.CurrentCultureIgnoreCase));
                    if (tempField != null)
                    {
                        SetRowToReadOnly(tempField);
                    }
                }
                // When the entry found for a row has a Path other than the row's own relative
                // path, the row falls under another folder's entry. It becomes read-only, so only
                // folders with their own entry are editable.
                foreach (DataGridViewRow row in DirModel_grdView.Rows)
                {
                    var path = GetPathFromRow(row);
                    var incDir = dirModel.GetIncDir(path, false);
                    if (incDir != null && dirModel.GetRelativePath(path, out var relativeDir))
                    {
                        if (!relativeDir.Equals(incDir.Path, StringComparison.CurrentCultureIgnoreCase))
                        {
                            SetRowToReadOnly(row);
                        }
                    }
                }
                // Setting CurrentCell in full-row mode selects the row at the old index again and
                // scrolls it into view.
                if (oldSelectedRow > -1 && DirModel_grdView.SelectedRows.Count > 0) // Should keep the scroll bar on the selected row
                {
                    DirModel_grdView.ClearSelection();
                    DirModel_grdView.CurrentCell = selectedRow.Cells[0];
                }
            }
            DirModel_grdView.Refresh();
        }

        /// <summary>
        /// The resource key comes from the enum name; for example, UpAndDown reads
        /// "DirSyncMode_UpAndDown".
        /// </summary>
        private string GetDirSyncModeString(DirSyncMode dirSyncMode)
        {
            string name = "DirSyncMode_" + dirSyncMode.ToString();
            return Resources.Strings.ResourceManager.GetString(name);
        }

        /// <summary>
        /// Acts only while the Recurse cell of a selected non-root row is in edit mode. It commits
        /// the edit with the listener off, then rebuilds once with EditRecurse set so that an
        /// unchecked row's subfolders collapse.
        /// </summary>
        private void ReloadRecurseChanges()
        {
            if (DirModel_grdView.SelectedRows.Count > 0)
            {
                DataGridViewRow selectedRow = DirModel_grdView.SelectedRows[0];

                // Use Endredit to reload when user EditMode and not change selected dir
                if (selectedRow.Cells[cl_Recurse].IsInEditMode && selectedRow.Index > 0) // Hides subdirectories when Recurse is changed to false
                {
                    m_CellValueChangedEventListenerEnabled = false;
                    DirModel_grdView.EndEdit();
                    m_CellValueChangedEventListenerEnabled = true;

                    var newDirModel = DirectoryGridViewToModel(DirModel_grdView);
                    Build_grdView(newDirModel, true);
                }
            }
        }

        /// <summary>
        /// Walks backwards so that removing a row does not skip the next one. The folder's own row
        /// is kept.
        /// </summary>
        private void CollapseSubFolders(string pathToRemoveFrom)
        {
            for (int i = DirModel_grdView.RowCount - 1; i >= 0; i--)
            {
                DataGridViewRow row = GetRowByIndex(i);
                string path = GetPathFromRow(row);
                if (!pathToRemoveFrom.Equals(path, StringComparison.CurrentCultureIgnoreCase) && isSubFolder(pathToRemoveFrom, path))
                {
                    DirModel_grdView.Rows.Remove(row);
                }
            }
        }

        /// <summary>
        /// True only when subFolder lies strictly beneath originFolder, case-insensitive, after one
        /// trailing separator is trimmed from each. Example: "C:\P" against "C:\Pro\x" is false
        /// because the character at index 4 is 'r'; against "C:\P\x" it is true. Equal paths and
        /// empty strings give false.
        /// </summary>
        private bool isSubFolder(string originFolder, string subFolder)
        {
            if (originFolder == "" || subFolder == "") { return false; }

            // remove ending backslash
            if (originFolder.LastIndexOf(Path.DirectorySeparatorChar) == originFolder.Count() - 1)
                originFolder = originFolder.Substring(0, originFolder.Count() - 1);
            if (subFolder.LastIndexOf(Path.DirectorySeparatorChar) == subFolder.Count() - 1)
                subFolder = subFolder.Substring(0, subFolder.Count() - 1);

            if (originFolder.Count() >= subFolder.Count()) { return false; }

            return (subFolder[originFolder.Count()] == Path.DirectorySeparatorChar) && subFolder.StartsWith(originFolder, StringComparison.CurrentCultureIgnoreCase);
        }


        /// <summary>
        /// Every row fills the path column, so Value is set for every row.
        /// </summary>
        private string GetPathFromRow(DataGridViewRow row)
        {
            return row.Cells[cl_Path].Value.ToString();
        }

        private void SetCellValue(DataGridViewRow row, int col, object value)
        {
            row.Cells[col].Value = value;
        }

        /// <summary>
        /// Compares the cell text with the same localized strings; any other text maps to None.
        /// </summary>
        private DirSyncMode GetDirSyncMode(DataGridViewRow row, int col)
        {
            string textinCell = row.Cells[col].Value.ToString();
            if (textinCell == Resources.Strings.DirSyncMode_Download) return DirSyncMode.Download;
            else if (textinCell == Resources.Strings.DirSyncMode_Upload) return DirSyncMode.Upload;
            else if (textinCell == Resources.Strings.DirSyncMode_UpAndDown) return DirSyncMode.UpAndDown;
            else if (textinCell == Resources.Strings.DirSyncMode_Default) return DirSyncMode.Default;
            else return DirSyncMode.None;
        }

        /// <summary>
        /// Boolean.Parse ignores case, so both "False" from bool.ToString and the "false"/"true"
        /// literals used in Add_btn_Click parse.
        /// </summary>
        private Boolean IsRecursive(DataGridViewRow row)
        {
            return Boolean.Parse(row.Cells[cl_Recurse].Value.ToString());
        }

        private Boolean IsNewEntry(DataGridViewRow row)
        {
            return Boolean.Parse(row.Cells[cl_NewEntry].Value.ToString());
        }

        private DataGridViewRow GetRowByIndex(int index)
        {
            return DirModel_grdView.Rows[index];
        }

        /// <summary>
        /// The selection foreground matches the background, so the cell looks the same whether it
        /// is selected or not.
        /// </summary>
        private void SetCellToReadOnly(DataGridViewRow row, int col)
        {
            row.Cells[col].Style.BackColor = Color.LightGray;
            row.Cells[col].Style.SelectionForeColor = Color.LightGray;
            row.Cells[col].ReadOnly = true;
        }

        /// <summary>
        /// Read-only rows cannot be edited, and Remove_btn_Click checks row.ReadOnly to disable
        /// plain Remove.
        /// </summary>
        private void SetRowToReadOnly(DataGridViewRow row)
        {
            row.DefaultCellStyle.BackColor = Color.LightGray;
            row.DefaultCellStyle.SelectionForeColor = Color.LightGray;
            row.ReadOnly = true;
        }

        /// <summary>
        /// When nothing is selected, the SelectedRows indexer throws, so callers must check the
        /// selection first.
        /// </summary>
        private DataGridViewRow GetSelectedRow()
        {
            return DirModel_grdView.SelectedRows[0];
        }

        private IEnumerable<DataGridViewRow> GetSelectedRows()
        {
            return DirModel_grdView.SelectedRows.OfType<DataGridViewRow>();
        }

        /// <summary>
        /// The help page depends on the mode and, for import, on whether the tag is a partition.
        /// Nothing happens when no help action was passed.
        /// </summary>
        private void Help_btn_Click(object sender, EventArgs e)
        {
            if (m_formType == IncludeFolderFormType.ManageIncludeFolders)
                m_ha?.Invoke("/dlg/contents/TerCldManageIncludeFolders");
            else
            {
                if (m_syncFiles.TagCategory == ApiModels.TagCategory.Partition) // Project import dialog help page. 
                {
                    m_ha?.Invoke("/dlg/contents/TerCldImportProjectFiles");
                }
                else // User import dialog help page.
                {
                    m_ha?.Invoke("/dlg/contents/TerCldImportUserDirFiles");
                }
            }
        }

        private string GetSelectedPath()
        {
            return GetPathFromRow(GetSelectedRow());
        }

        private void SetFontStyleInCell(DataGridViewRow row, int col, FontStyle font)
        {
            // A new Font is built on each call, taken from the default control font with the given
            // style.
            row.Cells[col].Style.Font = new Font(Control.DefaultFont, font);
        }

        private void RemoveRowByIndex(int index)
        {
            DirModel_grdView.Rows.RemoveAt(index);
        }

        /// <summary>
        /// Case-insensitive first match on the path column; the row is returned through its index.
        /// </summary>
        public DataGridViewRow FindRowContainingPath(string path)
        {
            int number = GetRowsInGrdView().FirstOrDefault(x => GetPathFromRow(x).Equals(path, StringComparison.CurrentCultureIgnoreCase)).Index;
            return DirModel_grdView.Rows[number];
        }

        public IEnumerable<DataGridViewRow> GetRowsInGrdView()
        {
            return DirModel_grdView.Rows.OfType<DataGridViewRow>();
        }
        #endregion

    }
}
