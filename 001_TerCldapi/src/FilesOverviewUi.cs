/*
 * Shows a dialog with up to five tabs: design files of the project tag that can be opened, the
 * live upload and download queues, and import candidates from the MC and VT tags, which appear
 * only when those tags exist and are active. The recent-files list is computed once in the
 * constructor. The grids are rebuilt from that list, or from a fresh clone of a tag's cache,
 * whenever a filter control changes, and the filter choices are loaded from and saved to user
 * settings. The upload and download grids are refreshed by a 1.2-second timer that runs only while
 * one of those tabs is selected. In every selection grid, row selection and the checkbox column
 * mirror each other. OK copies the checked rows into FilesToImport, and on the MC tab also sets
 * ImportTargetLayer; m_IsInitializing keeps combo-driven rebuilds off until construction ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using TerCldapi.ApiModels;
using TerCldapi.Resources;
using TerCldapi.UI;
using SylaRo;
using SylaRo.ApiModels;

using TerProAdmModule;
using TerProAdmModule.Utils;

namespace TerCldapi
{
    public class FilesOverviewUi : Form
    {
        /// <summary>
        /// Binary unit sizes used by DownOrUploadSpeedStringFromValue: a megabyte here is 1024 ×
        /// 1024 = 1,048,576 and a kilobyte is 1024.
        /// </summary>
        private static readonly double megaByteSize = Math.Pow(1024, 2.0);
        private static readonly double kiloByteSize = 1024;


        #region Columns Definitions

        /// <summary>
        /// Column indexes of the upload and download grids, whose rows come from
        /// FileInfoItemFromUpOrDownload. Index 0 holds the full local path that serves as the row
        /// key for FindRowByKey, 2 holds the speed text and 3 the progress value.
        /// </summary>
        private const int cl_id = 0;
        private const int cl_speed = 2;
        private const int cl_progress = 3;

        /// <summary>
        /// Column indexes of the recent-files grid, matching the designer order Add, FileNameCol,
        /// Filetype, Date, Time, ModifiedBy, FilePath; reordering those columns in
        /// InitializeComponent means changing these values too.
        /// </summary>
        private const int cl_add = 0;
        private const int cl_name = 1;
        private const int cl_type = 2;
        private const int cl_path = 6;


        /// <summary>
        /// Column indexes of the MC grid, matching the order of the object array built in
        /// Build_MC_ImportView; makeMCImportData reads the path, id and vendor back through them.
        /// </summary>
        private const int cl_MC_Add = 0;
        private const int cl_MC_Date = 5;
        private const int cl_MC_Vendor = 2;
        private const int cl_MC_FilePath = 8;
        private const int cl_MC_FileId = 9;

        /// <summary>
        /// Column indexes of the VT grid; its row array has no unit-type or unit column, so the
        /// date, path and id indexes sit one below their MC counterparts (4, 7 and 8 against 5, 8
        /// and 9).
        /// </summary>
        private const int cl_VT_Add = 0;
        private const int cl_VT_Date = 4;
        private const int cl_VT_Vendor = 2;
        private const int cl_VT_FilePath = 7;
        private const int cl_VT_FileId = 8;

        #endregion

        /// <summary>
        /// True only while the constructor runs. The combo SelectedIndexChanged handlers test it,
        /// so binding DataSource or restoring saved text during construction does not rebuild the
        /// MC or VT grid before all filters are in place.
        /// </summary>
        private bool m_IsInitializing;
        /// <summary>
        /// Help callback passed to the constructor; it may be null, and Help_btn_Click then does
        /// nothing.
        /// </summary>
        private HelpAction m_ha = null;

        private Cld_WorkerClass m_worker;
        /// <summary>
        /// Recent design files computed once in the constructor. Build_RecentFilesView filters this
        /// list on every rebuild and does not read the project cache again, so files changed after
        /// the dialog opens do not appear until it is reopened.
        /// </summary>
        private List<RecentFile> m_recentFileList;
        /// <summary>
        /// Bit set of recent-file types to show. It is stored in settings as recentFilesFlags and
        /// combined with | in GetSelectedFileTypesFlags, so each member must stay a distinct power
        /// of two.
        /// </summary>
        [Serializable]
        [Flags]
        public enum FileTypeFilter
        {
            None = 0x0,
            Applayer = 0x1,
            SFI = 0x2,
            XFI = 0x4,
            EFI = 0x8,
            /// <summary>
            /// All four bits together: 0x1 | 0x2 | 0x4 | 0x8 = 0xF.
            /// </summary>
            AllFileTypes = XFI | SFI | Applayer | EFI
        }

        /// <summary>
        /// Result of the dialog: full paths, plus ids and vendors for MC and VT rows, of the files
        /// the user chose. tabClick clears it on every switch to a selection tab, so it holds only
        /// what was gathered since the last such switch.
        /// </summary>
        public List<FileToImport> FilesToImport { get; private set; } = new List<FileToImport>();

        /// <summary>
        /// Set only by makeMCImportData, as the chosen target entry with ".aly" appended; it stays
        /// null when OK is pressed on any other tab.
        /// </summary>
        public string ImportTargetLayer { get; private set; }

        /// <summary>
        /// Restores the recent-files filter controls from user settings. The type check boxes
        /// already have recentFiles_checkBoxClick attached at this point, so restoring a state that
        /// differs from the designer default rebuilds the grid right away.
        /// </summary>
        private void LoadRecentFilesProperties() {
            checkBoxShowFilesInCurrentModel.Checked = Properties.Settings.Default.recentFilesShowFilesAlreadyInCurrentModel;
            // One chained assignment sets All folders from the setting and Root folder to its
            // opposite, so exactly one of the two radio buttons ends up checked.
            radioButtonRootFolder.Checked = !(radioButtonAllFolders.Checked = Properties.Settings.Default.recentFilesShowWholeProject);

            var flags = Properties.Settings.Default.recentFilesFlags;
            checkBoxApplayer.Checked = flags.HasFlag(FileTypeFilter.Applayer);
            checkBoxEFI.Checked = flags.HasFlag(FileTypeFilter.EFI);
            checkBoxSFI.Checked = flags.HasFlag(FileTypeFilter.SFI);
            checkBoxXFI.Checked = flags.HasFlag(FileTypeFilter.XFI);

            // A saved null bound means that filter is off: its check box is cleared, its picker
            // disabled and the picker value left unchanged.
            checkBoxModifiedBefore.Checked = Properties.Settings.Default.recentFilesModifiedBefore.HasValue;
            dateTimeModifiedBefore.Enabled = Properties.Settings.Default.recentFilesModifiedBefore.HasValue;
            if (checkBoxModifiedBefore.Checked) {
                dateTimeModifiedBefore.Value = Properties.Settings.Default.recentFilesModifiedBefore.Value;
            }

            checkBoxModifiedAfter.Checked = Properties.Settings.Default.recentFilesModifiedAfter.HasValue;
            dateTimeModifiedAfter.Enabled = Properties.Settings.Default.recentFilesModifiedAfter.HasValue;
            if (checkBoxModifiedAfter.Checked) {
                dateTimeModifiedAfter.Value = Properties.Settings.Default.recentFilesModifiedAfter.Value;
            }
        }

        /// <summary>
        /// Writes the recent-files filters back. A bound whose check box is cleared is stored as
        /// null, which LoadRecentFilesProperties reads as off; Save persists the values and Reload
        /// then re-reads them from storage.
        /// </summary>
        private void SaveRecentFilesProperties() {
            Properties.Settings.Default.recentFilesFlags = GetSelectedFileTypesFlags();
            Properties.Settings.Default.recentFilesShowWholeProject = radioButtonAllFolders.Checked;
            Properties.Settings.Default.recentFilesShowFilesAlreadyInCurrentModel = checkBoxShowFilesInCurrentModel.Checked;
            Properties.Settings.Default.recentFilesModifiedBefore = checkBoxModifiedBefore.Checked ? dateTimeModifiedBefore.Value : new DateTime?();
            Properties.Settings.Default.recentFilesModifiedAfter = checkBoxModifiedAfter.Checked ? dateTimeModifiedAfter.Value : new DateTime?();
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Reload();
        }
        /// <summary>
        /// Restores the MC filter selections by display text; an empty or missing saved string
        /// leaves the combo as it is. It runs after the constructor has filled the combos, so the
        /// text can select an existing item.
        /// </summary>
        private void LoadMcProperties() {
            string impor = Properties.Settings.Default.machineControlFilterImported;
            if (!string.IsNullOrEmpty(impor))
                MC_comboBoxFilterImported.Text = impor;
            string tpyes = Properties.Settings.Default.machineControlFilterUnitType;
            if (!string.IsNullOrEmpty(tpyes))
                MC_comboBoxFilterTypes.Text = tpyes;
            string u = Properties.Settings.Default.machineControlFilterUnit;
            if (!string.IsNullOrEmpty(u))
                MC_comboBoxFilterUnit.Text = u;
            string vendor = Properties.Settings.Default.machineControlFilterVendorProject;
            if (!string.IsNullOrEmpty(vendor))
                MC_comboBoxFilterVendorProject.Text = vendor;
            checkBoxMcModifiedBefore.Checked = Properties.Settings.Default.machineControlModifiedBefore.HasValue;
            dateTimeMcModifiedBefore.Enabled = Properties.Settings.Default.machineControlModifiedBefore.HasValue;
            if (checkBoxMcModifiedBefore.Checked) {
                dateTimeMcModifiedBefore.Value = Properties.Settings.Default.machineControlModifiedBefore.Value;
            }
            checkBoxMcModifiedAfter.Checked = Properties.Settings.Default.machineControlModifiedAfter.HasValue;
            dateTimeMcModifiedAfter.Enabled = Properties.Settings.Default.machineControlModifiedAfter.HasValue;
            if (checkBoxMcModifiedAfter.Checked) {
                dateTimeMcModifiedAfter.Value = Properties.Settings.Default.machineControlModifiedAfter.Value;
            }
        }
        /// <summary>
        /// Same restore for the VT tab, which has no unit-type filter; its unit combo holds file
        /// formats.
        /// </summary>
        private void LoadVTProperties() {
            string impor = Properties.Settings.Default.visualizationtoolsFilterImported;
            if (!string.IsNullOrEmpty(impor))
                VT_comboBoxFilterImported.Text = impor;
            string u = Properties.Settings.Default.visualizationtoolsFilterUnit;
            if (!string.IsNullOrEmpty(u))
                VT_comboBoxFilterUnit.Text = u;
            string vendor = Properties.Settings.Default.visualizationtoolsFilterVendorProject;
            if (!string.IsNullOrEmpty(vendor))
                VT_comboBoxFilterVendorProject.Text = vendor;
            checkBoxVtModifiedBefore.Checked = Properties.Settings.Default.visualizationtoolsModifiedBefore.HasValue;
            dateTimeVtModifiedBefore.Enabled = Properties.Settings.Default.visualizationtoolsModifiedBefore.HasValue;
            if (checkBoxVtModifiedBefore.Checked) {
                dateTimeVtModifiedBefore.Value = Properties.Settings.Default.visualizationtoolsModifiedBefore.Value;
            }
            checkBoxVtModifiedAfter.Checked = Properties.Settings.Default.visualizationtoolsModifiedAfter.HasValue;
            dateTimeVtModifiedAfter.Enabled = Properties.Settings.Default.visualizationtoolsModifiedAfter.HasValue;
            if (checkBoxVtModifiedAfter.Checked) {
                dateTimeVtModifiedAfter.Value = Properties.Settings.Default.visualizationtoolsModifiedAfter.Value;
            }
        }
        /// <summary>
        /// Stores the MC filter combos by display text, not by index. Their item lists are rebuilt
        /// from cloud data each time, so an index could point at a different item next time.
        /// </summary>
        private void SaveMcProperties() {
            Properties.Settings.Default.machineControlFilterImported = MC_comboBoxFilterImported.Text;
            Properties.Settings.Default.machineControlFilterUnitType = MC_comboBoxFilterTypes.Text;
            Properties.Settings.Default.machineControlFilterUnit = MC_comboBoxFilterUnit.Text;
            Properties.Settings.Default.machineControlFilterVendorProject = MC_comboBoxFilterVendorProject.Text;
            Properties.Settings.Default.machineControlModifiedBefore = checkBoxMcModifiedBefore.Checked ? dateTimeMcModifiedBefore.Value : new DateTime?();
            Properties.Settings.Default.machineControlModifiedAfter = checkBoxMcModifiedAfter.Checked ? dateTimeMcModifiedAfter.Value : new DateTime?();
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Reload();
        }
        /// <summary>
        /// Same for the VT tab; its date bounds follow the same null-means-off rule that
        /// LoadVTProperties reads.
        /// </summary>
        private void SaveVtProperties() {
            Properties.Settings.Default.visualizationtoolsFilterImported = VT_comboBoxFilterImported.Text;
            Properties.Settings.Default.visualizationtoolsFilterUnit = VT_comboBoxFilterUnit.Text;
            Properties.Settings.Default.visualizationtoolsFilterVendorProject = VT_comboBoxFilterVendorProject.Text;
            Properties.Settings.Default.visualizationtoolsModifiedBefore = checkBoxVtModifiedBefore.Checked ? dateTimeVtModifiedBefore.Value : new DateTime?();
            Properties.Settings.Default.visualizationtoolsModifiedAfter = checkBoxVtModifiedAfter.Checked ? dateTimeVtModifiedAfter.Value : new DateTime?();
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Reload();
        }

        /// <summary>
        /// Case-insensitive match of str against each candidate using the current culture; it
        /// returns false when no candidates are given. Example: ".SFI" against ".sfi" and ".xfi"
        /// gives true.
        /// </summary>
        public static bool iEqualsAnyOf(string str, params string[] otherStrs) {
            return otherStrs.Any((string otherStr) => {
                return string.Equals(str, otherStr, StringComparison.CurrentCultureIgnoreCase);
            });
        }

        /// <summary>
        /// True for .sfi, .xfi and .efi names in any case; each such file becomes its own entry in
        /// BuildRecentFilesList.
        /// </summary>
        public static bool IsDesignedObjectFile(FileWithMetaData file) {
            string ext = Path.GetExtension(file.metadata.name);
            return iEqualsAnyOf(ext, ".sfi", ".xfi", ".efi");
        }

        /// <summary>
        /// True for .aly and the data-source extensions .gmi, .gmix and .bgr; BuildRecentFilesList
        /// folds these into one Applayer entry per matching .aly.
        /// </summary>
        public static bool IsApplayerOrDataSourceFile(FileWithMetaData file) {
            string ext = Path.GetExtension(file.metadata.name);
            return iEqualsAnyOf(ext, ".aly", ".gmi", ".gmix", ".bgr");
        }

        /// <summary>
        /// Unit names seen in MC rows that passed the filters, each stored as both key and value.
        /// The dictionary only grows, and each new key makes Build_MC_ImportView rebind the unit
        /// combo.
        /// </summary>
        Dictionary<string, string> m_MCunitnames = new Dictionary<string, string>();
        /// <summary>
        /// Distinct vendor names of every MC file, filtered out or not, plus the All entry. A
        /// change in its count is what makes Build_MC_VendorProjects rebind the vendor combo.
        /// </summary>
        HashSet<string> m_MCvendorProjectNames = new HashSet<string>();

        /// <summary>
        /// File formats (the lower-case extension without its dot) seen in shown VT rows; used the
        /// same way for the VT unit combo.
        /// </summary>
        Dictionary<string, string> m_VTfileformats = new Dictionary<string, string>();
        /// <summary>
        /// Vendor names of every VT file plus the All entry; used by Build_VT_VendorProjects like
        /// its MC counterpart.
        /// </summary>
        HashSet<string> m_VTvendorProjectNames = new HashSet<string>();

        /// <summary>
        /// Builds the recent-files list from a cloned cache of the project tag. Each designed
        /// object file gives one entry typed by its upper-case extension. An .aly or data-source
        /// file counts only when an .aly with the same base name exists in the same folder, and all
        /// such files share one Applayer entry dated by the newest of them. Example: "roads\a.aly"
        /// at 10:00 and "roads\a.gmi" at 11:00 give one a.aly entry dated 11:00, while
        /// "roads\b.gmi" with no b.aly gives nothing.
        /// </summary>
        public static List<RecentFile> BuildRecentFilesList(CldTag projectFiles, List<string> filesInCurrentModel) {
            var fileList = new List<RecentFile>();
            List<FileWithMetaData> files = projectFiles.CloneCache().files;
            foreach (FileWithMetaData file in files) {
                if (IsDesignedObjectFile(file)) {
                    string fullpath = projectFiles.GetFullPathInsideProjectLocalRootPath(file);
                    // Remove(0, 1) drops the leading dot, so ".sfi" becomes "SFI", the exact
                    // string Build_RecentFilesView compares with the type filters.
                    string type = Path.GetExtension(file.metadata.name).ToUpper().Remove(0, 1);
                    // A file counts as in the current model when its full local path matches an
                    // entry of filesInCurrentModel, ignoring case.
                    bool hasBeenLoaded = filesInCurrentModel.Contains(fullpath, StringComparer.CurrentCultureIgnoreCase);
                    fileList.Add(new RecentFile(fullpath, type, file.lastModifiedTimestamp, file.lastModifiedByDisplayName, hasBeenLoaded));
                } else {
                    if (IsApplayerOrDataSourceFile(file)) {
                        // The sibling .aly name is built from the file's folder and base name,
                        // e.g. "roads" and "a.gmi" give "roads\a.aly".
                        string relativeAlyFileName = Path.Combine(file.metadata.path, Path.ChangeExtension(file.metadata.name, ".aly"));
                        // Looks for that .aly among all project files by folder plus name,
                        // ignoring case; this is a linear scan for each candidate file.
                        if (files.FirstOrDefault((FileWithMetaData fileIter) => {
                            string candidate = Path.Combine(fileIter.metadata.path, fileIter.metadata.name);
                            return string.Equals(relativeAlyFileName, candidate, StringComparison.CurrentCultureIgnoreCase);
                        }) != null) {
                            // Finds an entry already created for the same .aly by turning each
                            // entry's full path back into a relative name, so the .aly and its
                            // data sources collapse into one row.
                            RecentFile recentFile = fileList.FirstOrDefault((RecentFile fileIter) => {
                                string candidate = projectFiles.GetRelativeFileName(fileIter.FullPath);
                                return string.Equals(relativeAlyFileName, candidate, StringComparison.CurrentCultureIgnoreCase);
                            });
                            if (recentFile == null) {
                                // The entry always points at the .aly, even when the file that
                                // created it is a data source; its in-model flag is also checked
                                // against that .aly path.
                                string fullpath = Path.ChangeExtension(projectFiles.GetFullPathInsideProjectLocalRootPath(file), ".aly");
                                string type = Strings.FilesOverviewUi_Applayer;
                                bool hasBeenLoaded = filesInCurrentModel.Contains(fullpath, StringComparer.CurrentCultureIgnoreCase);
                                fileList.Add(new RecentFile(fullpath, type, file.lastModifiedTimestamp, file.lastModifiedByDisplayName, hasBeenLoaded));
                            } else if (file.lastModifiedTimestamp > recentFile.LastModified) {
                                recentFile.LastModified = file.lastModifiedTimestamp;
                                recentFile.LastModifiedBy = file.lastModifiedByDisplayName;
                            }
                        }
                    }
                }
            }
            return fileList;
        }

        /// <summary>
        /// Builds and fills every tab, and the order of steps matters. The recent list needs no
        /// controls and is built first, and InitializeComponent must run before any control is
        /// touched. Settings are loaded before the grids are built, so the first build already uses
        /// the saved filters. The MC and VT tabs are set up, or removed, according to whether their
        /// tags exist and are active, and resultApplayers supplies the MC import targets.
        /// </summary>
        public FilesOverviewUi(Cld_WorkerClass worker, List<string> filesInCurrentModel, List<string> resultApplayers, HelpAction ha) {
            m_IsInitializing = true;
            m_ha = ha;
            m_worker = worker;
            m_recentFileList = BuildRecentFilesList(worker.ProjectFiles, filesInCurrentModel);

            InitializeComponent();

            // Aliases the designer's speed and progress columns of the upload and download grids;
            // Refresh_uploadView and Refresh_downloadView sort by them.
            uploadSpeedColumn = dataGridViewTextBoxColumn5;
            uploadProgressColumn = dataGridViewProgress1;
            downloadSpeedColumn = dataGridViewTextBoxColumn8;
            downloadProgressColumn = dataGridViewProgress2;

            // Together with the SelectionChanged handlers wired in InitializeComponent, these keep
            // each row's checkbox and its selection in step.
            recentFilesView.CellValueChanged += new DataGridViewCellEventHandler(recentFilesView_CellValueChanged);
            recentFilesView.MouseCaptureChanged += new EventHandler(recentFilesView_MouseCaptureChanged);
            // MC and VT grid handlers are attached only when their tag is present and active;
            // otherwise their tab page is removed further down.
            if (m_worker.ImportFiles != null && m_worker.ImportFiles.IsActive) {
                MC_GridView.CellValueChanged += new DataGridViewCellEventHandler(MC_GridView_CellValueChanged);
                MC_GridView.MouseCaptureChanged += new EventHandler(MC_GridView_MouseCaptureChanged);
            }
            if (m_worker.VisualizationToolsFiles != null && m_worker.VisualizationToolsFiles.IsActive) {
                VT_GridView.CellValueChanged += new DataGridViewCellEventHandler(VT_GridView_CellValueChanged);
                VT_GridView.MouseCaptureChanged += new EventHandler(VT_GridView_MouseCaptureChanged);
            }

            // Clicking a tab runs tabClick, which resets the buttons, the timer and FilesToImport
            // for the chosen tab.
            tabControl.Click += new EventHandler(tabClick);

            // Every file-type and folder option rebuilds the recent-files grid from the cached
            // list.
            radioButtonAllFolders.CheckedChanged += new EventHandler(recentFiles_checkBoxClick);
            checkBoxApplayer.CheckStateChanged += new EventHandler(recentFiles_checkBoxClick);
            checkBoxSFI.CheckStateChanged += new EventHandler(recentFiles_checkBoxClick);
            checkBoxXFI.CheckStateChanged += new EventHandler(recentFiles_checkBoxClick);
            checkBoxEFI.CheckStateChanged += new EventHandler(recentFiles_checkBoxClick);
            checkBoxShowFilesInCurrentModel.CheckStateChanged += new EventHandler(recentFiles_checkBoxClick);
            RetryDownload_btn.Click += new EventHandler(RetryDownload_btn_Click);

            // Each grid reapplies SetColumnsWhiteAndGray after a user sort, as every Build and
            // Refresh method also does after filling its rows.
            recentFilesView.Sorted += delegate (object s, EventArgs e) {
                recentFilesView.SetColumnsWhiteAndGray();
            };

            uploadView.Sorted += delegate (object s, EventArgs e) {
                uploadView.SetColumnsWhiteAndGray();
            };

            downloadView.Sorted += delegate (object s, EventArgs e) {
                downloadView.SetColumnsWhiteAndGray();
            };

            if (m_worker.ImportFiles != null && m_worker.ImportFiles.IsActive) {
                MC_GridView.Sorted += delegate (object s, EventArgs e) {
                    MC_GridView.SetColumnsWhiteAndGray();
                };
            }
            if (m_worker.VisualizationToolsFiles != null && m_worker.VisualizationToolsFiles.IsActive) {
                VT_GridView.Sorted += delegate (object s, EventArgs e) {
                    VT_GridView.SetColumnsWhiteAndGray();
                };
            }
            // The recent-files date handlers are attached only after the saved bounds are
            // restored, so restoring them does not rebuild the grid; Build_RecentFilesView then
            // does the first full build.
            LoadRecentFilesProperties();
            Build_RecentFiles_DateTimeControls();
            Build_RecentFilesView();
            Build_uploadView();
            Build_downloadView();
            if (m_worker.ImportFiles != null && m_worker.ImportFiles.IsActive) {
                // Each target is shown as its folder plus base name, e.g. "C:\p\roads.aly" shows
                // as "C:\p\roads"; makeMCImportData appends ".aly" again.
                foreach (string s in resultApplayers) {
                    MC_cmbBox_ImportTo.Items.Add(Path.Combine(Path.GetDirectoryName(s), Path.GetFileNameWithoutExtension(s)));
                    MC_cmbBox_ImportTo.SelectedIndex = 0;
                }
                // Unit types come from the data API. The unit combo starts with only All because
                // m_MCunitnames is still empty; Build_MC_ImportView adds units as it finds them.
                Build_MC_DateTimeControls();
                Build_MC_UnitTypes();
                Build_MC_Units(m_MCunitnames);

                // The item order All, Yes, No is relied on by IsValidMCImportFileByImported, which
                // tests indexes 0, 1 and 2.
                MC_comboBoxFilterImported.Items.Add(Strings.FilesOverviewUi_All);
                MC_comboBoxFilterImported.Items.Add(Strings.FilesOverviewUi_Yes);
                MC_comboBoxFilterImported.Items.Add(Strings.FilesOverviewUi_No);
                // Saved filters are restored only once every combo has its items, and while
                // m_IsInitializing is still true, so no rebuild fires; Build_MC_ImportView then
                // builds the grid once.
                LoadMcProperties();
                Build_MC_ImportView();
            } else {
                // Without an active import tag the MC tab is removed, so tabClick and Ok_btn_Click
                // never reach their MC branches.
                tabControl.TabPages.Remove(MC_TabControlPage);
            }
            if (m_worker.VisualizationToolsFiles != null && m_worker.VisualizationToolsFiles.IsActive) {
                Build_VT_DateTimeControls();
                // The format combo starts with only All, since m_VTfileformats is filled later by
                // Build_VT_ImportView.
                Build_VT_FileFormats(m_VTfileformats);

                // Same All, Yes, No order that IsValidVTImportFileByImported relies on.
                VT_comboBoxFilterImported.Items.Add(Strings.FilesOverviewUi_All);
                VT_comboBoxFilterImported.Items.Add(Strings.FilesOverviewUi_Yes);
                VT_comboBoxFilterImported.Items.Add(Strings.FilesOverviewUi_No);
                LoadVTProperties();
                Build_VT_ImportView();
            } else {
                tabControl.TabPages.Remove(VT_TabControlPage);
            }
            // The timer is wired here but stays disabled; only tabClick turns it on or off.
            InitializeTimer();
            // From here on, combo selection changes rebuild their grids.
            m_IsInitializing = false;
        }

        /// <summary>
        /// Resets the download attempt counts of every active tag, so downloads that reached the
        /// limit are tried again, then refreshes the grid so failed rows and the Retry button
        /// update at once.
        /// </summary>
        private void RetryDownload_btn_Click(object sender, EventArgs e) {
            foreach (var tag in m_worker.Tags.Where(tag => tag.IsActive)) {
                tag.ClearDownloadAttempts();
            }
            Refresh_downloadView();
        }

        /// <summary>
        /// Wires the recent-files date filters. Each picker is enabled only while its check box is
        /// set, and both a value change and a toggle rebuild the grid; MaxDate caps the pickers at
        /// the moment the dialog opened.
        /// </summary>
        private void Build_RecentFiles_DateTimeControls() {
            dateTimeModifiedAfter.Enabled = checkBoxModifiedAfter.Checked; ;
            dateTimeModifiedAfter.MaxDate = DateTime.Now;
            dateTimeModifiedAfter.ValueChanged += delegate (object s, EventArgs e) {
                Build_RecentFilesView();
            };
            checkBoxModifiedAfter.CheckedChanged += delegate (object s, EventArgs e) {
                dateTimeModifiedAfter.Enabled = checkBoxModifiedAfter.Checked;
                Build_RecentFilesView();
            };

            dateTimeModifiedBefore.Enabled = checkBoxModifiedBefore.Checked; ;
            dateTimeModifiedBefore.MaxDate = DateTime.Now;
            dateTimeModifiedBefore.ValueChanged += delegate (object s, EventArgs e) {
                Build_RecentFilesView();
            };
            checkBoxModifiedBefore.CheckedChanged += delegate (object s, EventArgs e) {
                dateTimeModifiedBefore.Enabled = checkBoxModifiedBefore.Checked;
                Build_RecentFilesView();
            };
        }
        /// <summary>
        /// Same wiring for the MC date filters, rebuilding the MC grid instead.
        /// </summary>
        private void Build_MC_DateTimeControls() {
            dateTimeMcModifiedAfter.Enabled = checkBoxMcModifiedAfter.Checked; ;
            dateTimeMcModifiedAfter.MaxDate = DateTime.Now;
            dateTimeMcModifiedAfter.ValueChanged += delegate (object s, EventArgs e) {
                Build_MC_ImportView();
            };
            checkBoxMcModifiedAfter.CheckedChanged += delegate (object s, EventArgs e) {
                dateTimeMcModifiedAfter.Enabled = checkBoxMcModifiedAfter.Checked;
                Build_MC_ImportView();
            };

            dateTimeMcModifiedBefore.Enabled = checkBoxMcModifiedBefore.Checked; ;
            dateTimeMcModifiedBefore.MaxDate = DateTime.Now;
            dateTimeMcModifiedBefore.ValueChanged += delegate (object s, EventArgs e) {
                Build_MC_ImportView();
            };
            checkBoxMcModifiedBefore.CheckedChanged += delegate (object s, EventArgs e) {
                dateTimeMcModifiedBefore.Enabled = checkBoxMcModifiedBefore.Checked;
                Build_MC_ImportView();
            };
        }
        /// <summary>
        /// Same wiring for the VT date filters, rebuilding the VT grid instead.
        /// </summary>
        private void Build_VT_DateTimeControls() {
            dateTimeVtModifiedAfter.Enabled = checkBoxVtModifiedAfter.Checked; ;
            dateTimeVtModifiedAfter.MaxDate = DateTime.Now;
            dateTimeVtModifiedAfter.ValueChanged += delegate (object s, EventArgs e) {
                Build_VT_ImportView();
            };
            checkBoxVtModifiedAfter.CheckedChanged += delegate (object s, EventArgs e) {
                dateTimeVtModifiedAfter.Enabled = checkBoxVtModifiedAfter.Checked;
                Build_VT_ImportView();
            };

            dateTimeVtModifiedBefore.Enabled = checkBoxVtModifiedBefore.Checked; ;
            dateTimeVtModifiedBefore.MaxDate = DateTime.Now;
            dateTimeVtModifiedBefore.ValueChanged += delegate (object s, EventArgs e) {
                Build_VT_ImportView();
            };
            checkBoxVtModifiedBefore.CheckedChanged += delegate (object s, EventArgs e) {
                dateTimeVtModifiedBefore.Enabled = checkBoxVtModifiedBefore.Checked;
                Build_VT_ImportView();
            };
        }

        /// <summary>
        /// Puts the dialog into the state for the selected tab: Add Selected appears only on the
        /// recent-files tab, Retry only on the download tab, and OK reads Import on the MC and VT
        /// tabs. The selection tabs clear FilesToImport and their grid selection, so entries
        /// collected on one tab are not carried to another.
        /// </summary>
        private void tabClick(object sender, EventArgs e) {
            // Defaults are set first and each branch changes only what differs, so no button text,
            // visibility or timer state from the previous tab survives.
            AddSelected_btn.Visible = false;
            RetryDownload_btn.Visible = false;
            Ok_btn.Enabled = true;
            timer1.Enabled = false;
            Ok_btn.Text = "OK";

            if (tabControl.SelectedTab == recentFilesTab) {
                FilesToImport.Clear();
                recentFilesView.ClearSelection();
                AddSelected_btn.Visible = true;
            } else if (tabControl.SelectedTab == MC_TabControlPage) {
                FilesToImport.Clear();
                MC_GridView.ClearSelection();
                Ok_btn.Text = Strings.FilesOverviewUi_Import;
                // Import on the MC tab needs a target layer; with no entries from resultApplayers,
                // OK stays disabled.
                if (MC_cmbBox_ImportTo.Items.Count < 1) {
                    Ok_btn.Enabled = false;
                }
            } else if (tabControl.SelectedTab == VT_TabControlPage) {
                FilesToImport.Clear();
                VT_GridView.ClearSelection();
                Ok_btn.Text = Strings.FilesOverviewUi_Import;
            } else {
                if (tabControl.SelectedTab == downloadTab) {
                    RetryDownload_btn.Visible = true;
                    EnableDisableRetryDownloadButton();
                }
                // The transfer tabs start the timer and also refresh once right away, so the grid
                // does not wait 1.2 seconds for the first tick.
                timer1.Enabled = true;
                Timer1_Tick(sender, e);
            }
        }

        /// <summary>
        /// Enables Retry only when at least one active tag holds a queued download whose value
        /// CldTag.IsMaxDownloadAttempts flags as at the limit.
        /// </summary>
        private void EnableDisableRetryDownloadButton() {
            RetryDownload_btn.Enabled = m_worker.Tags
                .Where(tag => tag.IsActive)
                .SelectMany(tag => tag.m_downloadQueue)
                .Where(kv => CldTag.IsMaxDownloadAttempts(kv.Value))
                .Any();
        }

        /// <summary>
        /// Mirrors a checkbox change onto the row's selection, recomputes the header's three-state
        /// box and repaints the header cell so it shows the new state at once.
        /// </summary>
        private void recentFilesView_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            recentFilesView.Rows[e.RowIndex].Selected = recentFilesView.GetCellCheckState(e.RowIndex, e.ColumnIndex);
            RefreshSelectAllBtn(recentFilesView, cl_add);
            recentFilesView.InvalidateCell(recentFilesView.GetColumnHeaderCell(cl_add));
        }

        /// <summary>
        /// A checkbox cell keeps its new value in edit mode until the edit ends; ending the edit
        /// when mouse capture changes makes CellValueChanged fire right after the click. It acts
        /// only when a cell of the Add column is selected.
        /// </summary>
        public void recentFilesView_MouseCaptureChanged(object sender, EventArgs e) {
            if (recentFilesView.SelectedCells.OfType<DataGridViewCell>().Any((DataGridViewCell cell) => cell.ColumnIndex == cl_add) && recentFilesView.IsCurrentCellInEditMode) {
                recentFilesView.EndEdit();
            }
        }

        /// <summary>
        /// MC counterpart of recentFilesView_CellValueChanged, using the MC Add column.
        /// </summary>
        public void MC_GridView_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            MC_GridView.Rows[e.RowIndex].Selected = MC_GridView.GetCellCheckState(e.RowIndex, e.ColumnIndex);
            RefreshSelectAllBtn(MC_GridView, cl_MC_Add);
            MC_GridView.InvalidateCell(MC_GridView.GetColumnHeaderCell(cl_MC_Add));
        }

        /// <summary>
        /// VT counterpart of recentFilesView_CellValueChanged, using the VT Add column.
        /// </summary>
        public void VT_GridView_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            VT_GridView.Rows[e.RowIndex].Selected = VT_GridView.GetCellCheckState(e.RowIndex, e.ColumnIndex);
            RefreshSelectAllBtn(VT_GridView, cl_VT_Add);
            VT_GridView.InvalidateCell(VT_GridView.GetColumnHeaderCell(cl_VT_Add));
        }

        /// <summary>
        /// MC counterpart of recentFilesView_MouseCaptureChanged.
        /// </summary>
        public void MC_GridView_MouseCaptureChanged(object sender, EventArgs e) {
            if (MC_GridView.SelectedCells.OfType<DataGridViewCell>().Any((DataGridViewCell cell) => cell.ColumnIndex == cl_MC_Add) && MC_GridView.IsCurrentCellInEditMode) {
                MC_GridView.EndEdit();
            }
        }

        /// <summary>
        /// VT counterpart of recentFilesView_MouseCaptureChanged.
        /// </summary>
        public void VT_GridView_MouseCaptureChanged(object sender, EventArgs e) {
            if (VT_GridView.SelectedCells.OfType<DataGridViewCell>().Any((DataGridViewCell cell) => cell.ColumnIndex == cl_VT_Add) && VT_GridView.IsCurrentCellInEditMode) {
                VT_GridView.EndEdit();
            }
        }

        /// <summary>
        /// Sets the header checkbox from the rows: true when every row is checked, false when none
        /// is, and null (mixed) otherwise. An empty grid starts allChecked as false and so yields
        /// false; three rows with one checked yield null. A header cell that is not a
        /// DataGridViewCheckBoxHeaderCell is left alone.
        /// </summary>
        private void RefreshSelectAllBtn(TerGridView gridView, int columnIndex) {
            bool allChecked = gridView.Rows.Count > 0, noneChecked = true;
            for (int j = gridView.Rows.Count - 1; j >= 0; j--) {
                bool currentState = gridView.GetCellCheckState(j, columnIndex);
                allChecked &= currentState;
                noneChecked &= !currentState;
            }
            bool? headerState = null;
            if (noneChecked) {
                headerState = false;
            }
            if (allChecked) {
                headerState = true;
            }
            var headerCell = gridView.GetColumnHeaderCell(columnIndex) as DataGridViewCheckBoxHeaderCell;
            if (headerCell != null) {
                headerCell.Checked = headerState;
            }
        }

        /// <summary>
        /// Maps a tag to its localized label by reference identity; null or any other tag gives an
        /// empty string, shown as a blank cell.
        /// </summary>
        private string GetTagName(CldTag tag) {
            if (tag == m_worker.ProjectFiles) {
                return Strings.CldTag_Project;
            } else if (tag == m_worker.UserDirFiles) {
                return Strings.CldTag_UserDir;
            } else if (tag == m_worker.ImportFiles) {
                return Strings.CldTag_SiteFlow;
            } else if (tag == m_worker.VisualizationToolsFiles) {
                return Strings.CldTag_VisualizationTools;
            }
            return string.Empty;
        }

        /// <summary>
        /// Drops everything before the first backslash and keeps the backslash: "Proj\sub\a" gives
        /// "\sub\a". A path with no backslash, such as "Proj", gives "\", which
        /// Build_RecentFilesView treats as the root folder.
        /// </summary>
        private string RemoveRootFolderFromString(string input) {
            return input.Contains("\\") ? input.Substring(input.IndexOf("\\")) : "\\";
        }

        /// <summary>
        /// Rebuilds the recent-files grid from the cached list with the current state of the
        /// controls; every recent-files filter handler ends up here.
        /// </summary>
        private void Build_RecentFilesView() {
            Build_RecentFilesView(m_recentFileList, radioButtonAllFolders.Checked, checkBoxShowFilesInCurrentModel.Checked, GetSelectedFileTypesFlags());
        }

        /// <summary>
        /// Clears and refills the grid from the list in reverse order, skipping files that fail any
        /// filter. A file already in the current model or in FilesToImport is hidden unless
        /// showFilesAlreadyInCurrentModel is set; when shown, its row goes through
        /// SetRowReadOrWrite. Example: with only SFI checked and root-only chosen, a file under
        /// "\sub" or of type XFI is skipped.
        /// </summary>
        private void Build_RecentFilesView(List<RecentFile> recentFileList, bool showWholeProject, bool showFilesAlreadyInCurrentModel, FileTypeFilter flags) {
            recentFilesView.Rows.Clear();
            for (int i = recentFileList.Count - 1; i >= 0; i--) {
                RecentFile fileInfo = recentFileList.ElementAt(i);
                // Matched on the full path, ignoring case, so files taken by Add Selected are
                // handled like files already loaded.
                bool fileAlreadyInGridImportFile = FilesToImport.Any((FileToImport fileToImport) =>
                    fileToImport.FileName.Equals(fileInfo.FullPath, StringComparison.CurrentCultureIgnoreCase));
                if (!showFilesAlreadyInCurrentModel && (fileInfo.InCurrentModel || fileAlreadyInGridImportFile)) {
                    continue;
                }
                // The name is shown without its extension; GetFullPathFromRecentFilesRow rebuilds
                // the extension from the type column.
                string ignoreExtension = Path.GetFileNameWithoutExtension(fileInfo.FullPath);

                // The folder shown is the tag-relative path with its first segment removed; in
                // root-only mode only rows whose result is "\" remain.
                string rowPath = RemoveRootFolderFromString(m_worker.ProjectFiles.GetRelativePath(fileInfo.FullPath));
                if (!showWholeProject && rowPath != @"\") continue;

                // Filtering and display use local time, matching the values of the date pickers.
                DateTime lastModifiedLocalized = fileInfo.LastModified.ToLocalTime();
                if (!IsValidRecentFileDate(lastModifiedLocalized)) continue;

                // Applayer entries are matched by the localized type string set in
                // BuildRecentFilesList, the other types by their upper-case extension.
                if (fileInfo.FileType == Strings.FilesOverviewUi_Applayer && !flags.HasFlag(FileTypeFilter.Applayer)) continue;

                if (fileInfo.FileType == "SFI" && !flags.HasFlag(FileTypeFilter.SFI)) continue;

                if (fileInfo.FileType == "XFI" && !flags.HasFlag(FileTypeFilter.XFI)) continue;

                if (fileInfo.FileType == "EFI" && !flags.HasFlag(FileTypeFilter.EFI)) continue;

                // The same modified time fills both the Date and Time columns, which show it with
                // different formats.
                int newRowIndex = recentFilesView.Rows.Add(false, ignoreExtension, fileInfo.FileType, lastModifiedLocalized, lastModifiedLocalized, fileInfo.LastModifiedBy, rowPath);

                if (fileInfo.InCurrentModel || fileAlreadyInGridImportFile) {
                    recentFilesView.SetRowReadOrWrite(newRowIndex, true);
                }
            }
            // Clearing and re-adding rows loses any user sort, so the sorted column and its
            // direction are applied again.
            if (recentFilesView.SortOrder != SortOrder.None) {
                var sortDirection = recentFilesView.SortOrder == SortOrder.Ascending
                    ? ListSortDirection.Ascending
                    : ListSortDirection.Descending;
                recentFilesView.Sort(recentFilesView.SortedColumn, sortDirection);
            }

            // Selection is cleared after filling because selection drives the Add checkboxes; the
            // header box is then recomputed for the new rows.
            recentFilesView.SetColumnsWhiteAndGray();
            recentFilesView.ClearSelection();
            RefreshSelectAllBtn(recentFilesView, cl_add);

            recentFilesView.Refresh();
        }

        /// <summary>
        /// Fills the upload grid once at construction. Rows for locally queued uploads of the
        /// read-write tags come first; rows for remote uploads reported by each tag's Api then
        /// overwrite a local row with the same path or are added as new rows.
        /// </summary>
        private void Build_uploadView() {
            uploadSpeedColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            int row = 0;
            foreach (var tag in m_worker.ReadWriteTags) {
                // Locally queued uploads.
                foreach (var file in tag.m_versionedUploadQueue) {
                    // row is shared by both queues of every tag; the check ends the loop of the
                    // current queue when the count reaches 100.
                    if (++row == 100) break;

                    // FindRowByKey keeps one row per full path even when the same file sits in
                    // both queues.
                    if (FindRowByKey(uploadView, file.Key) == null) {
                        var fileItem = FileInfoItemFromUpOrDownload(file);
                        uploadView.Rows.Add(fileItem);
                    }
                }
                foreach (var file in tag.m_unversionedUploadQueue) {
                    if (++row == 100) break;

                    if (FindRowByKey(uploadView, file.Key) == null) {
                        var fileItem = FileInfoItemFromUpOrDownload(file);
                        uploadView.Rows.Add(fileItem);
                    }
                }
            }
            foreach (var tag in m_worker.ReadWriteTags) {
                // Remote queued uploads, previously uploaded using a different UI instance.
                foreach (var file in tag.Api.FilesInUpload) {
                    // Remote entries carry live speed and progress, so they replace the
                    // placeholder values of a local row.
                    var fileItem = FileInfoItemFromUpOrDownload(file);
                    var row_ = FindRowByKey(uploadView, file.Key);
                    if (row_ != null) {
                        row_.SetValues(fileItem);
                    } else {
                        uploadView.Rows.Add(fileItem);
                    }
                }
            }
            uploadView.SetColumnsWhiteAndGray();
            uploadView.Refresh();
        }

        /// <summary>
        /// Download counterpart of Build_uploadView: rows for the download queues of active tags
        /// are added directly, then remote progress from each tag's Api overwrites or adds rows.
        /// </summary>
        private void Build_downloadView() {
            downloadSpeedColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            int row = 0;
            foreach (var tag in m_worker.Tags.Where(tag => tag.IsActive)) {
                // Locally queued downloads.
                foreach (var file in tag.m_downloadQueue) {
                    if (++row == 100) break;
                    var fileItem = FileInfoItemFromUpOrDownload(file);
                    downloadView.Rows.Add(fileItem);
                }
            }
            foreach (var tag in m_worker.Tags.Where(tag => tag.IsActive)) {
                // Remote queued downloads, previously downloaded using a different UI instance.
                foreach (var file in tag.Api.FilesInDownload) {
                    var fileItem = FileInfoItemFromUpOrDownload(file);
                    var row_ = FindRowByKey(downloadView, file.Key);
                    if (row_ != null) {
                        row_.SetValues(fileItem);
                    } else {
                        downloadView.Rows.Add(fileItem);
                    }
                }
            }
            // The Retry button state is computed here on the first build, though the button stays
            // hidden until the download tab is chosen.
            EnableDisableRetryDownloadButton();
            downloadView.SetColumnsWhiteAndGray();
            downloadView.Refresh();
        }

        /// <summary>
        /// Applies the Imported filter: index 0 (All) or -1 (nothing selected) passes every file, 1
        /// (Yes) passes files with a non-empty importer name, and 2 (No) passes those without one.
        /// Example: with No selected, a file that someone imported is rejected.
        /// </summary>
        private bool IsValidMCImportFileByImported(string importedBy) {
            if (MC_comboBoxFilterImported.SelectedIndex == 0 || MC_comboBoxFilterImported.SelectedIndex == -1) {
                return true;
            } else if (MC_comboBoxFilterImported.SelectedIndex == 1 && !string.IsNullOrEmpty(importedBy)) {
                return true;
            } else if (MC_comboBoxFilterImported.SelectedIndex == 2 && string.IsNullOrEmpty(importedBy)) {
                return true;
            } else return false;
        }
        /// <summary>
        /// Same Imported rule for the VT combo.
        /// </summary>
        private bool IsValidVTImportFileByImported(string importedBy) {
            if (VT_comboBoxFilterImported.SelectedIndex == 0 || VT_comboBoxFilterImported.SelectedIndex == -1) {
                return true;
            } else if (VT_comboBoxFilterImported.SelectedIndex == 1 && !string.IsNullOrEmpty(importedBy)) {
                return true;
            } else if (VT_comboBoxFilterImported.SelectedIndex == 2 && string.IsNullOrEmpty(importedBy)) {
                return true;
            } else return false;
        }

        /// <summary>
        /// Index 0 is the All entry inserted by Build_MC_UnitTypes; otherwise the file's unit type
        /// must equal the selected text exactly, with case.
        /// </summary>
        private bool IsValidMCImportFileByUnitType(string unittype) {
            if (MC_comboBoxFilterTypes.SelectedIndex == 0) {
                return true;
            } else if (unittype == MC_comboBoxFilterTypes.SelectedItem.ToString()) {
                return true;
            } else return false;
        }
        /// <summary>
        /// Same rule with the unit combo, whose All entry Build_MC_Units inserts at index 0.
        /// </summary>
        private bool IsValidMCImportFileByUnit(string mcUnit) {
            if (MC_comboBoxFilterUnit.SelectedIndex == 0) {
                return true;
            } else if (mcUnit == MC_comboBoxFilterUnit.SelectedItem.ToString()) {
                return true;
            } else return false;
        }
        /// <summary>
        /// Same rule for the VT unit combo, which holds file formats, so the file's lower-case
        /// extension must equal the selected format.
        /// </summary>
        private bool IsValidVTImportFileByFileFormat(string vtFileFormat) {
            if (VT_comboBoxFilterUnit.SelectedIndex == 0) {
                return true;
            } else if (vtFileFormat == VT_comboBoxFilterUnit.SelectedItem.ToString()) {
                return true;
            } else return false;
        }
        /// <summary>
        /// Both bounds are optional and inclusive, and each applies only while its check box is
        /// set. The full date and time are compared, including the picker's time of day.
        /// </summary>
        private bool IsValidRecentFileDate(DateTime dateTime) {
            return
                (!checkBoxModifiedAfter.Checked || dateTime >= dateTimeModifiedAfter.Value) &&
                (!checkBoxModifiedBefore.Checked || dateTime <= dateTimeModifiedBefore.Value);
        }
        /// <summary>
        /// Same bounds check against the MC date pickers.
        /// </summary>
        private bool IsValidMcDate(DateTime dateTime) {
            return
                (!checkBoxMcModifiedAfter.Checked || dateTime >= dateTimeMcModifiedAfter.Value) &&
                (!checkBoxMcModifiedBefore.Checked || dateTime <= dateTimeMcModifiedBefore.Value);
        }
        /// <summary>
        /// Same bounds check against the VT date pickers.
        /// </summary>
        private bool IsValidVtDate(DateTime dateTime) {
            return
                (!checkBoxVtModifiedAfter.Checked || dateTime >= dateTimeVtModifiedAfter.Value) &&
                (!checkBoxVtModifiedBefore.Checked || dateTime <= dateTimeVtModifiedBefore.Value);
        }

        /// <summary>
        /// An index below 1 means the All entry or no selection and passes every file; otherwise
        /// the vendor must equal the combo's text exactly.
        /// </summary>
        private bool IsValidMCImportFileByVendorProjectName(string projectName) {
            if (MC_comboBoxFilterVendorProject.SelectedIndex < 1) {
                return true;
            } else if (projectName == MC_comboBoxFilterVendorProject.Text) {
                return true;
            } else return false;
        }
        /// <summary>
        /// Same vendor rule for the VT combo.
        /// </summary>
        private bool IsValidVTImportFileByVendorProjectName(string projectName) {
            if (VT_comboBoxFilterVendorProject.SelectedIndex < 1) {
                return true;
            } else if (projectName == VT_comboBoxFilterVendorProject.Text) {
                return true;
            } else return false;
        }

        /// <summary>
        /// Fetches the MC unit types through MachineControlWorkerClass for the import tag's tenant
        /// and project and binds them with All first. It runs during construction, so the dialog
        /// opens only after GetTypes returns.
        /// </summary>
        private void Build_MC_UnitTypes() {
            MachineControlWorkerClass mcWorker = new MachineControlWorkerClass(TerSettings.DataApiUrl);
            mcWorker.SetTenantUniqueId(m_worker.ImportFiles.TenantUniqueId);
            mcWorker.SetProject(m_worker.ImportFiles.ProjectId);
            int unauthorized;
            List<string> typelist = mcWorker.GetTypes(out unauthorized).Select(t => t.UnitType).ToList();
            typelist.Insert(0, Strings.FilesOverviewUi_All);
            MC_comboBoxFilterTypes.DataSource = typelist;
        }

        /// <summary>
        /// Rebinds the unit combo from the dictionary's values with All at index 0. Once
        /// m_IsInitializing is false, rebinding raises SelectedIndexChanged, which rebuilds the
        /// grid.
        /// </summary>
        private void Build_MC_Units(Dictionary<string, string> Unitnames) {
            List<string> unitnames = new List<string>();
            foreach (KeyValuePair<string, string> u in Unitnames) {
                unitnames.Add(u.Value);
            }
            unitnames.Insert(0, Strings.FilesOverviewUi_All);
            MC_comboBoxFilterUnit.DataSource = unitnames;
        }
        /// <summary>
        /// Rebinds the VT format combo the same way, with All at index 0.
        /// </summary>
        private void Build_VT_FileFormats(Dictionary<string, string> FileFormats) {
            List<string> formatnames = new List<string>();
            foreach (KeyValuePair<string, string> f in FileFormats) {
                formatnames.Add(f.Value);
            }
            formatnames.Insert(0, Strings.FilesOverviewUi_All);
            VT_comboBoxFilterUnit.DataSource = formatnames;
        }

        /// <summary>
        /// Rebinds the vendor combo only when the vendor set grew during the build, keeping the
        /// selected index when it was past All. The count check also ends recursion: rebinding
        /// raises SelectedIndexChanged, which calls Build_MC_ImportView again, and that call sees
        /// no growth.
        /// </summary>
        private void Build_MC_VendorProjects(int oldProjectsCount) {
            if (oldProjectsCount != m_MCvendorProjectNames.Count) {
                int vendorIndex = 0;
                if (MC_comboBoxFilterVendorProject.Text != string.Empty)
                    vendorIndex = MC_comboBoxFilterVendorProject.SelectedIndex;
                MC_comboBoxFilterVendorProject.DataSource = m_MCvendorProjectNames.ToList();
                if (vendorIndex > 0)
                    MC_comboBoxFilterVendorProject.SelectedIndex = vendorIndex;
            }
        }
        /// <summary>
        /// VT counterpart of Build_MC_VendorProjects, with the same guard against rebuilding
        /// without end.
        /// </summary>
        private void Build_VT_VendorProjects(int oldProjectsCount) {
            if (oldProjectsCount != m_VTvendorProjectNames.Count) {
                int vendorIndex = 0;
                if (VT_comboBoxFilterVendorProject.Text != string.Empty)
                    vendorIndex = VT_comboBoxFilterVendorProject.SelectedIndex;
                VT_comboBoxFilterVendorProject.DataSource = m_VTvendorProjectNames.ToList();
                if (vendorIndex > 0)
                    VT_comboBoxFilterVendorProject.SelectedIndex = vendorIndex;
            }
        }

        private string getVendorProjectNameFromMetadataPath(string relativeFilePath) {
            string vendorName = string.Empty;
            Regex dirpattern = new Regex(@"\.MachineControl[\/\\]([A-Za-z0-9\-]+)[\/\\]*");

            Match m = dirpattern.Match(relativeFilePath);

            if (m.Success) {
                vendorName = m.Groups[1].Value;
            }
            return vendorName;
        }

        /// <summary>
        /// Rebuilds the MC grid from a fresh clone of the import tag's cache. Every file's vendor
        /// is recorded before filtering, so the vendor combo lists all vendors. A row is added only
        /// when the file passes the imported, unit-type, unit and vendor filters and then the date
        /// filter. Unit names come only from shown rows, and the vendor and unit combos are rebound
        /// after the grid is complete.
        /// </summary>
        private void Build_MC_ImportView() {
            string tagLocalRootPath = m_worker.ImportFiles.ProjectLocalRootPath;
            Project project = m_worker.ImportFiles.CloneCache();
            int oldVendorProjectsCount = m_MCvendorProjectNames.Count;
            // All is added before any vendor name, for the index rule in
            // IsValidMCImportFileByVendorProjectName.
            if (m_MCvendorProjectNames.Count == 0) {
                m_MCvendorProjectNames.Add(Strings.FilesOverviewUi_All);
            }
            bool hasInsertedNewType = false;
            MC_GridView.Rows.Clear();
            foreach (FileWithMetaData file in project.files) {
                m_MCvendorProjectNames.Add(file.metadata.vendor);
                if (
                    IsValidMCImportFileByImported(file.importedByDisplayName) &&
                    IsValidMCImportFileByUnitType(file.metadata.unitType) &&
                    IsValidMCImportFileByUnit(file.metadata.unitName) &&
                    IsValidMCImportFileByVendorProjectName(file.metadata.vendor)) {
                    DateTime lastModifiedLocalized = file.lastModifiedTimestamp.ToLocalTime();
                    if (!IsValidMcDate(lastModifiedLocalized))
                        continue;
                    string ignoreExtension = Path.GetFileNameWithoutExtension(file.metadata.name);
                    var fullPath = CldApi.GetFullPathInsideProjectLocalRootPath(file, tagLocalRootPath);
                    // The array order must match the MC column constants: the Add box starts
                    // false, the full local path goes in cl_MC_FilePath and the file id in
                    // cl_MC_FileId.
                    object[] mcItem = new object[] { false, ignoreExtension, 
                        file.metadata.vendor,
                        file.metadata.unitType,
                        file.metadata.unitName,
                        lastModifiedLocalized,
                        file.importedByDisplayName,
                        Path.GetFileNameWithoutExtension(file.importedToFileName),
                        fullPath,
                        file.metadata.id};
                    MC_GridView.Rows.Add(mcItem);
                    // Null unit names are skipped because Dictionary keys cannot be null.
                    if (file.metadata.unitName != null && !m_MCunitnames.ContainsKey(file.metadata.unitName)) {
                        hasInsertedNewType = true;
                        m_MCunitnames.Add(file.metadata.unitName, file.metadata.unitName);
                    }
                }
            }
            // Clearing and re-adding rows loses any user sort, so it is applied again.
            if (MC_GridView.SortOrder != SortOrder.None) {
                var sortDirection = MC_GridView.SortOrder == SortOrder.Ascending
                    ? ListSortDirection.Ascending
                    : ListSortDirection.Descending;
                MC_GridView.Sort(MC_GridView.SortedColumn, sortDirection);
            }

            MC_GridView.SetColumnsWhiteAndGray();
            MC_GridView.ClearSelection();
            RefreshSelectAllBtn(MC_GridView, cl_MC_Add);

            MC_GridView.Refresh();
            // The combos are rebound only after the grid is complete; each rebind can set off one
            // more rebuild through its SelectedIndexChanged handler.
            Build_MC_VendorProjects(oldVendorProjectsCount);
            if (hasInsertedNewType) {
                Build_MC_Units(m_MCunitnames);
            }
        }
        /// <summary>
        /// VT counterpart of Build_MC_ImportView using the visualization tag. It filters by
        /// imported state, file format and vendor, then by date, and collects formats instead of
        /// unit names.
        /// </summary>
        private void Build_VT_ImportView() {
            string tagLocalRootPath = m_worker.VisualizationToolsFiles.ProjectLocalRootPath;
            Project project = m_worker.VisualizationToolsFiles.CloneCache();
            int oldVendorProjectsCount = m_VTvendorProjectNames.Count;
            if (m_VTvendorProjectNames.Count == 0) {
                m_VTvendorProjectNames.Add(Strings.FilesOverviewUi_All);
            }
            bool hasInsertedNewType = false;
            VT_GridView.Rows.Clear();
            foreach (FileWithMetaData file in project.files) {
                m_VTvendorProjectNames.Add(file.metadata.vendor);
                // The format compared is the extension lower-cased with its dots removed, e.g.
                // "site.XML" gives "xml".
                if (
                    IsValidVTImportFileByImported(file.importedByDisplayName) &&
                    IsValidVTImportFileByFileFormat(Path.GetExtension(file.metadata.name).ToLower().Replace(".", "")) &&
                    IsValidVTImportFileByVendorProjectName(file.metadata.vendor)) {
                    DateTime lastModifiedLocalized = file.lastModifiedTimestamp.ToLocalTime();
                    if (!IsValidVtDate(lastModifiedLocalized))
                        continue;
                    var fullPath = CldApi.GetFullPathInsideProjectLocalRootPath(file, tagLocalRootPath);
                    string format = Path.GetExtension(file.metadata.name).ToLower().Replace(".", "");
                    // VT rows show the full file name with extension, and the format in the column
                    // where MC rows have the unit type.
                    object[] vtItem = new object[] { false, file.metadata.name,
                        file.metadata.vendor,
                        format,
                        lastModifiedLocalized,
                        file.importedByDisplayName,
                        Path.GetFileNameWithoutExtension(file.importedToFileName),
                        fullPath,
                        file.metadata.id};
                    VT_GridView.Rows.Add(vtItem);
                    if (file.metadata.name != null && !m_VTfileformats.ContainsKey(format)) {
                        hasInsertedNewType = true;
                        m_VTfileformats.Add(format, format);
                    }
                }
            }
            if (VT_GridView.SortOrder != SortOrder.None) {
                var sortDirection = VT_GridView.SortOrder == SortOrder.Ascending
                    ? ListSortDirection.Ascending
                    : ListSortDirection.Descending;
                VT_GridView.Sort(VT_GridView.SortedColumn, sortDirection);
            }

            VT_GridView.SetColumnsWhiteAndGray();
            VT_GridView.ClearSelection();
            RefreshSelectAllBtn(VT_GridView, cl_VT_Add);

            VT_GridView.Refresh();
            // Combos are rebound after the grid is filled, like in the MC build.
            Build_VT_VendorProjects(oldVendorProjectsCount);
            if (hasInsertedNewType) {
                Build_VT_FileFormats(m_VTfileformats);
            }
        }

        /// <summary>
        /// Timer-driven update of the upload grid. It adds rows for new local uploads and marks a
        /// row complete when its local entry remains but the remote list no longer has it. It then
        /// refreshes rows from remote progress and removes rows whose file is in neither local
        /// upload queue or has no owning tag. Finally it sorts by speed and then by progress, both
        /// descending.
        /// </summary>
        private void Refresh_uploadView() {
            int row = 0;
            foreach (var tag in m_worker.ReadWriteTags) {
                // Locally queued uploads.
                foreach (var file in tag.m_versionedUploadQueue) {
                    if (++row == 100) break;
                    var row_ = FindRowByKey(uploadView, file.Key);
                    if (row_ == null) {
                        var fileItem = FileInfoItemFromUpOrDownload(file);
                        uploadView.Rows.Add(fileItem);
                    } else {
                        // Correct UI glitches where upload is locally complete, but UI thinks it still proceeds.
                        int rowProgress = uploadView.GetIntValueFromCell(row_, cl_progress);
                        // A row between 0 and 99 whose file is gone from FilesInUpload is shown as
                        // 100 with speed N/A; negative values and 100 are left as they are.
                        if ((rowProgress >= 0) && (rowProgress != 100) && !tag.Api.FilesInUpload.ContainsKey(file.Key)) {
                            row_.Cells[cl_progress].Value = 100;
                            row_.Cells[cl_speed].Value = "N/A";
                        }
                    }
                }
                foreach (var file in tag.m_unversionedUploadQueue) {
                    if (++row == 100) break;
                    var row_ = FindRowByKey(uploadView, file.Key);
                    if (row_ == null) {
                        var fileItem = FileInfoItemFromUpOrDownload(file);
                        uploadView.Rows.Add(fileItem);
                    } else {
                        // Correct UI glitches where upload is locally complete, but UI thinks it still proceeds.
                        int rowProgress = uploadView.GetIntValueFromCell(row_, cl_progress);
                        if ((rowProgress >= 0) && (rowProgress != 100) && !tag.Api.FilesInUpload.ContainsKey(file.Key)) {
                            row_.Cells[cl_progress].Value = 100;
                            row_.Cells[cl_speed].Value = "N/A";
                        }
                    }
                }
            }
            // Remove finished uploads from previous sessions that were initiated by different UI instances.
            for (int fileRow = uploadView.Rows.Count - 1; fileRow >= 0; --fileRow) {
                var row_ = uploadView.Rows[fileRow];
                string itemFileName = uploadView.GetStringValueFromCell(row_, cl_id);
                var tag = m_worker.GetTagFromFileName(itemFileName);
                if (tag == null) {
                    // No owning tag found. Remove item.
                    uploadView.Rows.RemoveAt(fileRow);
                    continue;
                }
                // Remote entries refresh the speed and progress of rows matched by full path.
                if (tag.Api.FilesInUpload.TryGetValue(itemFileName, out var progressFile)) {
                    var file = new KeyValuePair<string, FilesystemUtilities.FileProgress>(itemFileName, progressFile);
                    row_.SetValues(FileInfoItemFromUpOrDownload(file));
                }
                // The local queues decide whether a row stays: a file found in neither of them has
                // its row dropped.
                if (!tag.m_unversionedUploadQueue.ContainsKey(itemFileName) && !tag.m_versionedUploadQueue.ContainsKey(itemFileName)) {
                    uploadView.Rows.RemoveAt(fileRow);
                }
            }
            uploadView.CurrentCell = null;
            // The progress sort runs last, so the rows end up ordered by progress, descending.
            uploadView.Sort(uploadSpeedColumn, ListSortDirection.Descending);
            uploadView.Sort(uploadProgressColumn, ListSortDirection.Descending);
            uploadView.Refresh();
        }
        /// <summary>
        /// Timer-driven update of the download grid, like Refresh_uploadView but with failure
        /// states. A queued file at the attempt limit shows DownloadFailed. A row showing
        /// DownloadFailed whose file is below the limit again, as after RetryDownload_btn_Click,
        /// goes back to InActiveProgress. Rows leave once their file is no longer in its tag's
        /// download queue.
        /// </summary>
        private void Refresh_downloadView() {
            int row = 0;
            foreach (var tag in m_worker.Tags.Where(tag => tag.IsActive)) {
                // Locally queued downloads.
                foreach (var file in tag.m_downloadQueue) {
                    if (++row == 100) break;
                    var row_ = FindRowByKey(downloadView, file.Key);
                    if (row_ == null) {
                        // new row to view
                        var fileItem = FileInfoItemFromUpOrDownload(file);
                        downloadView.Rows.Add(fileItem);
                    } else if (CldTag.IsMaxDownloadAttempts(file.Value)) {
                        row_.Cells[cl_progress].Value = (int)DownloadProgress.DownloadFailed;
                    } else {
                        // Correct UI glitches where download is locally complete, but UI thinks it still proceeds.
                        int rowProgress = downloadView.GetIntValueFromCell(row_, cl_progress);
                        // A row between 0 and 99 whose file is gone from FilesInDownload is shown
                        // as complete with speed N/A.
                        if (rowProgress >= 0 && rowProgress != 100) {
                            if (!tag.Api.FilesInDownload.ContainsKey(file.Key)) {
                                row_.Cells[cl_progress].Value = 100;
                                row_.Cells[cl_speed].Value = "N/A";
                            }
                        } else if (rowProgress == (int)DownloadProgress.DownloadFailed) {
                            // Locally recovered, update table.
                            row_.Cells[cl_progress].Value = (int)DownloadProgress.InActiveProgress;
                        }
                    }
                }
            }
            // Remove finished downloads from previous sessions that were initiated by different UI instances.
            for (int fileRow = downloadView.Rows.Count - 1; 0 <= fileRow; --fileRow) {
                var row_ = downloadView.Rows[fileRow];
                string itemFileName = downloadView.GetStringValueFromCell(row_, cl_id);
                var tag = m_worker.GetTagFromFileName(itemFileName);
                if (tag == null) {
                    // No owning tag found. Remove item.
                    downloadView.Rows.RemoveAt(fileRow);
                    continue;
                }
                if (tag.Api.FilesInDownload.TryGetValue(itemFileName, out var progressFile)) {
                    var file = new KeyValuePair<string, FilesystemUtilities.FileProgress>(itemFileName, progressFile);
                    row_.SetValues(FileInfoItemFromUpOrDownload(file));
                }
                if (!tag.m_downloadQueue.ContainsKey(itemFileName)) {
                    downloadView.Rows.RemoveAt(fileRow);
                }
            }
            // The Retry button follows the refreshed queues on each tick.
            EnableDisableRetryDownloadButton();
            downloadView.CurrentCell = null;
            // The progress sort runs last, so the rows end up ordered by progress, descending.
            downloadView.Sort(downloadSpeedColumn, ListSortDirection.Descending);
            downloadView.Sort(downloadProgressColumn, ListSortDirection.Descending);
            downloadView.Refresh();
        }
        /// <summary>
        /// Formats a speed value: a negative value gives N/A, a value below 1,048,576 gives whole
        /// kB, and anything larger gives MB to one decimal. Examples: 512,000 gives "500 kB/s" and
        /// 1,572,864 gives "1.5 MB/s". The number is written with the current culture's decimal
        /// separator.
        /// </summary>
        private string DownOrUploadSpeedStringFromValue(long speed) {
            string ret;
            if (speed < 0) {
                ret = "N/A";
            } else if (speed < megaByteSize) {
                ret = Math.Round((double)speed / kiloByteSize, 0) + " kB/s";
            } else {
                ret = Math.Round((double)speed / megaByteSize, 1) + " MB/s";
            }
            return ret;
        }

        /// <summary>
        /// Location shown for a transfer row: the tag-relative folder with its first segment
        /// removed, or the file's own directory when there is no tag or the tag returns no relative
        /// path.
        /// </summary>
        private string GetRelativePath(string fullPath, CldTag tag) {
            string relativePath = tag?.GetRelativePath(fullPath);
            if (relativePath == null) {
                return Path.GetDirectoryName(fullPath);
            }
            return RemoveRootFolderFromString(relativePath);
        }

        /// <summary>
        /// Row for a queue entry with a byte value: empty speed and progress
        /// DataGridViewProgressCell.ProgressNotStarted. All three overloads return the same six
        /// cells, starting with the full path at cl_id, so FindRowByKey and SetValues work on any
        /// of them.
        /// </summary>
        private object[] FileInfoItemFromUpOrDownload(KeyValuePair<string, byte> file) {
            var tag = m_worker.GetTagFromFileName(file.Key);
            string name = Path.GetFileName(file.Key);
            string speed = "";
            int prog = DataGridViewProgressCell.ProgressNotStarted;
            string label = GetTagName(tag);
            string location = GetRelativePath(file.Key, tag);
            return new object[] { file.Key, name, speed, prog, label, location };
        }

        /// <summary>
        /// Row for a queue entry with an int value, as in the download queues: progress is
        /// DownloadFailed when CldTag.IsMaxDownloadAttempts flags the value, and InActiveProgress
        /// otherwise.
        /// </summary>
        private object[] FileInfoItemFromUpOrDownload(KeyValuePair<string, int> file) {
            var tag = m_worker.GetTagFromFileName(file.Key);
            string name = Path.GetFileName(file.Key);
            string speed = "";
            int prog = CldTag.IsMaxDownloadAttempts(file.Value) ? (int)DownloadProgress.DownloadFailed : (int)DownloadProgress.InActiveProgress;
            string label = GetTagName(tag);
            string location = GetRelativePath(file.Key, tag);
            return new object[] { file.Key, name, speed, prog, label, location };
        }

        /// <summary>
        /// Row for a remote entry, with speed text from DownOrUploadSpeedStringFromValue and
        /// progress taken straight from FileProgress.
        /// </summary>
        private object[] FileInfoItemFromUpOrDownload(KeyValuePair<string, FilesystemUtilities.FileProgress> file) {
            var tag = m_worker.GetTagFromFileName(file.Key);
            string name = Path.GetFileName(file.Key);
            string speed = DownOrUploadSpeedStringFromValue(file.Value.Speed);
            int prog = file.Value.Progress;
            string label = GetTagName(tag);
            string location = GetRelativePath(file.Key, tag);
            return new object[] { file.Key, name, speed, prog, label, location };
        }




        /// <summary>
        /// Combines the four type check boxes into flags; e.g. Applayer and SFI checked give 0x1 |
        /// 0x2 = 0x3. The result drives both the grid filter and the saved setting.
        /// </summary>
        private FileTypeFilter GetSelectedFileTypesFlags() {
            return FileTypeFilter.None
                | (checkBoxApplayer.Checked ? FileTypeFilter.Applayer : FileTypeFilter.None)
                | (checkBoxEFI.Checked ? FileTypeFilter.EFI : FileTypeFilter.None)
                | (checkBoxSFI.Checked ? FileTypeFilter.SFI : FileTypeFilter.None)
                | (checkBoxXFI.Checked ? FileTypeFilter.XFI : FileTypeFilter.None);
        }

        /// <summary>
        /// Rebuilds a row's full path from its name, type and path cells under the project
        /// partition root. Example: name "plan", type "SFI" and path "\sub" give root plus "\sub",
        /// combined with "plan.SFI"; Applayer rows get ".aly". The extension keeps the upper case
        /// of the type column.
        /// </summary>
        private string GetFullPathFromRecentFilesRow(DataGridViewRow row) {
            string filenamenoext = recentFilesView.GetStringValueFromCell(row, cl_name);
            string type = recentFilesView.GetStringValueFromCell(row, cl_type);
            string ext = type == Strings.FilesOverviewUi_Applayer ? ".aly" : "." + type;
            string filenamewext = filenamenoext + ext;
            string shortpath = recentFilesView.GetStringValueFromCell(row, cl_path);
            return Path.Combine(m_worker.ProjectFiles.ProjectPartitionRootPath + shortpath, filenamewext);
        }

        /// <summary>
        /// Shared handler for the type, folder and in-model options; it also refreshes the grid
        /// after Add Selected.
        /// </summary>
        private void recentFiles_checkBoxClick(object sender, EventArgs e) {
            Build_RecentFilesView();
        }

        /// <summary>
        /// Adds the full path of each checked recent-files row to FilesToImport, skipping paths
        /// already there regardless of case, then rebuilds the grid so the added files are filtered
        /// like files already in the model. Ok_btn_Click also calls it, so checked rows count
        /// without pressing Add Selected.
        /// </summary>
        private void AddSelected_btn_Click(object sender, EventArgs e) {
            foreach (DataGridViewRow row in recentFilesView.Rows) {
                if (recentFilesView.GetCellCheckState(row, cl_add)) {
                    string fullPath = GetFullPathFromRecentFilesRow(row);
                    if (!FilesToImport.Any((FileToImport fileToImport) =>
                        string.Equals(fileToImport.FileName, fullPath, StringComparison.CurrentCultureIgnoreCase))) {
                        FilesToImport.Add(new FileToImport { FileName = fullPath });
                    }
                }
            }
            recentFiles_checkBoxClick(sender, e);
        }

        /// <summary>
        /// Fills FilesToImport from the checked MC rows, but only once a target layer exists; e.g.
        /// a selected "C:\p\roads" sets ImportTargetLayer to "C:\p\roads.aly". Rows are read
        /// bottom-up, so entries come out in reverse grid order. The filter settings are saved
        /// whether or not anything was added.
        /// </summary>
        private void makeMCImportData() {
            if (MC_cmbBox_ImportTo.SelectedItem != null && MC_cmbBox_ImportTo.Items.Count > 0)
                ImportTargetLayer = MC_cmbBox_ImportTo.SelectedItem.ToString() + ".aly";
            if (!string.IsNullOrEmpty(ImportTargetLayer)) {
                for (int i = MC_GridView.Rows.Count - 1; i >= 0; i--) {
                    var row = MC_GridView.Rows[i];
                    if (MC_GridView.GetCellCheckState(row, cl_MC_Add)) {
                        FilesToImport.Add(new FileToImport {
                            FileName = MC_GridView.GetStringValueFromCell(row, cl_MC_FilePath),
                            FileId = MC_GridView.GetStringValueFromCell(row, cl_MC_FileId),
                            Vendor = MC_GridView.GetStringValueFromCell(row, cl_MC_Vendor)
                        });
                    }
                }
            }
            SaveMcProperties();
        }
        /// <summary>
        /// Same for the checked VT rows; no target layer is needed and ImportTargetLayer is not
        /// set.
        /// </summary>
        private void makeVTImportData() {
            for (int i = VT_GridView.Rows.Count - 1; i >= 0; i--) {
                var row = VT_GridView.Rows[i];
                if (VT_GridView.GetCellCheckState(row, cl_VT_Add)) {
                    FilesToImport.Add(new FileToImport {
                        FileName = VT_GridView.GetStringValueFromCell(row, cl_VT_FilePath),
                        FileId = VT_GridView.GetStringValueFromCell(row, cl_VT_FileId),
                        Vendor = VT_GridView.GetStringValueFromCell(row, cl_VT_Vendor)
                    });
                }
            }
            SaveVtProperties();
        }

        /// <summary>
        /// OK carries DialogResult.OK, so the dialog closes after this handler runs. Only the
        /// selection tabs add to FilesToImport; on the upload and download tabs OK just closes.
        /// </summary>
        private void Ok_btn_Click(object sender, EventArgs e) {
            if (tabControl.SelectedTab == recentFilesTab) {
                AddSelected_btn_Click(sender, e);
                SaveRecentFilesProperties();
            } else if (tabControl.SelectedTab == MC_TabControlPage) {
                makeMCImportData();
            } else if (tabControl.SelectedTab == VT_TabControlPage) {
                makeVTImportData();
            }
        }

        private void Cancel_btn_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Disposes the refresh timer when the dialog closes, which stops its ticks.
        /// </summary>
        protected override void OnClosed(EventArgs e) {
            timer1.Dispose();
            base.OnClosed(e);
        }

        /// <summary>
        /// Ticks every 1.2 seconds once enabled; only tabClick enables or disables it.
        /// </summary>
        private void InitializeTimer() {
            timer1.Interval = 1200;// 1.2 seconds
            timer1.Tick += new EventHandler(Timer1_Tick);
        }

        /// <summary>
        /// Refreshes whichever transfer grid is visible; on any other tab a tick does nothing.
        /// </summary>
        private void Timer1_Tick(Object Sender, EventArgs e) {
            if (tabControl.SelectedTab == uploadTab) {
                Refresh_uploadView();
            } else if (tabControl.SelectedTab == downloadTab) {
                Refresh_downloadView();
            }
        }

        /// <summary>
        /// Linear search of column cl_id for an exact, case-sensitive match of the full path;
        /// returns null when no row matches.
        /// </summary>
        private DataGridViewRow FindRowByKey(TerGridView gridView, string fullPathName) {
            foreach (DataGridViewRow r in gridView.Rows) {
                if (gridView.GetStringValueFromCell(r, cl_id) == fullPathName) {
                    return r;
                }
            }
            return null;
        }

        /// <summary>
        /// Opens the dialog's help topic through the callback given to the constructor, if one was
        /// given.
        /// </summary>
        private void Help_btn_Click(object sender, EventArgs e) {
            m_ha?.Invoke("/dlg/contents/TerCldFilesOverview");
        }

        private void MC_txtBoxShowFileTypes_TextChanged(object sender, EventArgs e) {
            if (!m_IsInitializing) {
                Build_MC_ImportView();
            }
        }

        /// <summary>
        /// Rebuilds the MC grid only after construction; during it, DataSource binding and restored
        /// text would otherwise set off builds with half-set filters.
        /// </summary>
        private void MC_comboBoxFilterTypes_SelectedIndexChanged(object sender, EventArgs e) {
            if (!m_IsInitializing) {
                Build_MC_ImportView();
            }
        }

        /// <summary>
        /// Same guarded rebuild for the MC unit filter.
        /// </summary>
        private void MC_comboBoxFilterUnit_SelectedIndexChanged(object sender, EventArgs e) {
            if (!m_IsInitializing) {
                Build_MC_ImportView();
            }
        }

        /// <summary>
        /// Same guarded rebuild for the MC vendor filter; Build_MC_VendorProjects also triggers it
        /// when it rebinds.
        /// </summary>
        private void MC_comboBoxFilterVendorProject_SelectedIndexChanged(object sender, EventArgs e) {
            if (!m_IsInitializing) {
                Build_MC_ImportView();
            }
        }

        /// <summary>
        /// Sets each row's Add box to match whether the row is selected. Each change raises
        /// CellValueChanged, which sets the selection back to the same value, so the two stay
        /// mirrored without further changes.
        /// </summary>
        private void recentFilesView_SelectionChanged(object sender, EventArgs e) {
            foreach (DataGridViewRow row in recentFilesView.Rows) {
                recentFilesView.SetCellCheckState(row, cl_add, row.Selected);
            }
        }
        /// <summary>
        /// MC counterpart of recentFilesView_SelectionChanged.
        /// </summary>
        private void MC_GridView_SelectionChanged(object sender, EventArgs e) {
            foreach (DataGridViewRow row in MC_GridView.Rows) {
                MC_GridView.SetCellCheckState(row, cl_MC_Add, row.Selected);
            }
        }

        /// <summary>
        /// When the form appears, a grid may select its first row, which the SelectionChanged
        /// handlers would turn into a checked box; clearing the selection keeps the recent-files
        /// and MC grids unchecked at start.
        /// </summary>
        private void FormShown(object sender, EventArgs e) {
            recentFilesView.ClearSelection();
            MC_GridView.ClearSelection();
        }

        /// <summary>
        /// Same guarded rebuild for the MC Imported filter.
        /// </summary>
        private void MC_comboBoxFilterImported_SelectedIndexChanged(object sender, EventArgs e) {
            if (!m_IsInitializing) {
                Build_MC_ImportView();
            }
        }

        private void VT_comboBoxFilterTypes_SelectedIndexChanged(object sender, EventArgs e) {
            if (!m_IsInitializing) {
                Build_VT_ImportView();
            }
        }

        /// <summary>
        /// Same guarded rebuild for the VT Imported filter.
        /// </summary>
        private void VT_comboBoxFilterImported_SelectedIndexChanged(object sender, EventArgs e) {
            if (!m_IsInitializing) {
                Build_VT_ImportView();
            }
        }

        /// <summary>
        /// Same guarded rebuild for the VT format filter; Build_VT_FileFormats also triggers it
        /// when it rebinds.
        /// </summary>
        private void VT_comboBoxFilterUnit_SelectedIndexChanged(object sender, EventArgs e) {
            if (!m_IsInitializing) {
                Build_VT_ImportView();
            }
        }

        /// <summary>
        /// Same guarded rebuild for the VT vendor filter.
        /// </summary>
        private void VT_comboBoxFilterVendorProject_SelectedIndexChanged(object sender, EventArgs e) {
            if (!m_IsInitializing) {
                Build_VT_ImportView();
            }
        }

        /// <summary>
        /// VT counterpart of recentFilesView_SelectionChanged.
        /// </summary>
        private void VT_GridView_SelectionChanged(object sender, EventArgs e) {
            foreach (DataGridViewRow row in VT_GridView.Rows) {
                VT_GridView.SetCellCheckState(row, cl_VT_Add, row.Selected);
            }
        }
        /// <summary>
        /// Disposing the designer container also disposes the components it owns, timer1 among
        /// them.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        

        /// <summary>
        /// Designer layout code. The order in which each grid's columns are added fixes the indexes
        /// used by the column constants, so reordering columns here requires updating them. It also
        /// sets the defaults: all four type boxes checked, All folders selected, the MC and VT
        /// filter combos as drop-down lists, and OK and Cancel bound to their DialogResult and to
        /// the form's accept and cancel keys.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilesOverviewUi));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            this.Cancel_btn = new System.Windows.Forms.Button();
            this.AddSelected_btn = new System.Windows.Forms.Button();
            this.groupBoxFiles = new System.Windows.Forms.GroupBox();
            this.checkBoxShowFilesInCurrentModel = new System.Windows.Forms.CheckBox();
            this.checkBoxEFI = new System.Windows.Forms.CheckBox();
            this.checkBoxXFI = new System.Windows.Forms.CheckBox();
            this.checkBoxSFI = new System.Windows.Forms.CheckBox();
            this.checkBoxApplayer = new System.Windows.Forms.CheckBox();
            this.groupBoxFrom = new System.Windows.Forms.GroupBox();
            this.radioButtonAllFolders = new System.Windows.Forms.RadioButton();
            this.radioButtonRootFolder = new System.Windows.Forms.RadioButton();
            this.Ok_btn = new System.Windows.Forms.Button();
            this.Help_btn = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.recentFilesTab = new System.Windows.Forms.TabPage();
            this.groupBoxDateFilter = new System.Windows.Forms.GroupBox();
            this.checkBoxModifiedBefore = new System.Windows.Forms.CheckBox();
            this.checkBoxModifiedAfter = new System.Windows.Forms.CheckBox();
            this.dateTimeModifiedAfter = new System.Windows.Forms.DateTimePicker();
            this.dateTimeModifiedBefore = new System.Windows.Forms.DateTimePicker();
            this.uploadTab = new System.Windows.Forms.TabPage();
            this.downloadTab = new System.Windows.Forms.TabPage();
            this.MC_TabControlPage = new System.Windows.Forms.TabPage();
            this.MC_cmbBox_ImportTo = new System.Windows.Forms.ComboBox();
            this.MC_lbl_ImportTo = new System.Windows.Forms.Label();
            this.groupBoxFilter = new System.Windows.Forms.GroupBox();
            this.MC_comboBoxFilterImported = new System.Windows.Forms.ComboBox();
            this.dateTimeMcModifiedBefore = new System.Windows.Forms.DateTimePicker();
            this.checkBoxMcModifiedBefore = new System.Windows.Forms.CheckBox();
            this.dateTimeMcModifiedAfter = new System.Windows.Forms.DateTimePicker();
            this.checkBoxMcModifiedAfter = new System.Windows.Forms.CheckBox();
            this.MC_lbl_VendorProjectName = new System.Windows.Forms.Label();
            this.MC_comboBoxFilterVendorProject = new System.Windows.Forms.ComboBox();
            this.MC_lbl_Unit = new System.Windows.Forms.Label();
            this.MC_comboBoxFilterUnit = new System.Windows.Forms.ComboBox();
            this.MC_lbl_UnitTypes = new System.Windows.Forms.Label();
            this.MC_lbl_ShowFileTypes = new System.Windows.Forms.Label();
            this.MC_comboBoxFilterTypes = new System.Windows.Forms.ComboBox();
            this.VT_TabControlPage = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.VT_comboBoxFilterImported = new System.Windows.Forms.ComboBox();
            this.dateTimeVtModifiedBefore = new System.Windows.Forms.DateTimePicker();
            this.checkBoxVtModifiedBefore = new System.Windows.Forms.CheckBox();
            this.dateTimeVtModifiedAfter = new System.Windows.Forms.DateTimePicker();
            this.checkBoxVtModifiedAfter = new System.Windows.Forms.CheckBox();
            this.VT_lbl_VendorProjectName = new System.Windows.Forms.Label();
            this.VT_comboBoxFilterVendorProject = new System.Windows.Forms.ComboBox();
            this.VT_lbl_Unit = new System.Windows.Forms.Label();
            this.VT_comboBoxFilterUnit = new System.Windows.Forms.ComboBox();
            this.VT_lbl_ShowFileTypes = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.RetryDownload_btn = new System.Windows.Forms.Button();
            this.Add = new TerCldapi.UI.DataGridViewColumnWithCheckBoxHeader();
            this.FileNameCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Filetype = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Time = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ModifiedBy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FilePath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewProgress1 = new TerCldapi.UI.DataGridViewProgressColumn();
            this.uploadLocationColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewProgress2 = new TerCldapi.UI.DataGridViewProgressColumn();
            this.downloadLocationColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MC_Add_ChkBox = new TerCldapi.UI.DataGridViewColumnWithCheckBoxHeader();
            this.MC_FileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MC_Vendor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MC_UnitType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MC_Unit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MC_DateCreated = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ImportedBy = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ImportedTo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ImportFilePath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FileId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewColumnWithCheckBoxHeader3 = new TerCldapi.UI.DataGridViewColumnWithCheckBoxHeader();
            this.dataGridViewTextBoxColumn24 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn25 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn27 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn28 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn29 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn30 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn31 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn32 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewColumnWithCheckBoxHeader1 = new TerCldapi.UI.DataGridViewColumnWithCheckBoxHeader();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewProgressColumn1 = new TerCldapi.UI.DataGridViewProgressColumn();
            this.dataGridViewTextBoxColumn11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn13 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewProgressColumn2 = new TerCldapi.UI.DataGridViewProgressColumn();
            this.dataGridViewTextBoxColumn14 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewColumnWithCheckBoxHeader2 = new TerCldapi.UI.DataGridViewColumnWithCheckBoxHeader();
            this.dataGridViewTextBoxColumn15 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn16 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn17 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn18 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn19 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn20 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn21 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn22 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn23 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.recentFilesView = new TerCldapi.UI.TerGridView();
            this.uploadView = new TerCldapi.UI.TerGridView();
            this.downloadView = new TerCldapi.UI.TerGridView();
            this.MC_GridView = new TerCldapi.UI.TerGridView();
            this.VT_GridView = new TerCldapi.UI.TerGridView();
            this.groupBoxFiles.SuspendLayout();
            this.groupBoxFrom.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.recentFilesTab.SuspendLayout();
            this.groupBoxDateFilter.SuspendLayout();
            this.uploadTab.SuspendLayout();
            this.downloadTab.SuspendLayout();
            this.MC_TabControlPage.SuspendLayout();
            this.groupBoxFilter.SuspendLayout();
            this.VT_TabControlPage.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.recentFilesView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uploadView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.downloadView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MC_GridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.VT_GridView)).BeginInit();
            this.SuspendLayout();
            // 
            // Cancel_btn
            // 
            resources.ApplyResources(this.Cancel_btn, "Cancel_btn");
            this.Cancel_btn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_btn.Name = "Cancel_btn";
            this.Cancel_btn.UseVisualStyleBackColor = true;
            this.Cancel_btn.Click += new System.EventHandler(this.Cancel_btn_Click);
            // 
            // AddSelected_btn
            // 
            resources.ApplyResources(this.AddSelected_btn, "AddSelected_btn");
            this.AddSelected_btn.Name = "AddSelected_btn";
            this.AddSelected_btn.UseVisualStyleBackColor = true;
            this.AddSelected_btn.Click += new System.EventHandler(this.AddSelected_btn_Click);
            // 
            // groupBoxFiles
            // 
            this.groupBoxFiles.Controls.Add(this.checkBoxShowFilesInCurrentModel);
            this.groupBoxFiles.Controls.Add(this.checkBoxEFI);
            this.groupBoxFiles.Controls.Add(this.checkBoxXFI);
            this.groupBoxFiles.Controls.Add(this.checkBoxSFI);
            this.groupBoxFiles.Controls.Add(this.checkBoxApplayer);
            resources.ApplyResources(this.groupBoxFiles, "groupBoxFiles");
            this.groupBoxFiles.Name = "groupBoxFiles";
            this.groupBoxFiles.TabStop = false;
            // 
            // checkBoxShowFilesInCurrentModel
            // 
            resources.ApplyResources(this.checkBoxShowFilesInCurrentModel, "checkBoxShowFilesInCurrentModel");
            this.checkBoxShowFilesInCurrentModel.Name = "checkBoxShowFilesInCurrentModel";
            this.checkBoxShowFilesInCurrentModel.UseVisualStyleBackColor = true;
            // 
            // checkBoxEFI
            // 
            resources.ApplyResources(this.checkBoxEFI, "checkBoxEFI");
            this.checkBoxEFI.Checked = true;
            this.checkBoxEFI.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEFI.Name = "checkBoxEFI";
            this.checkBoxEFI.UseVisualStyleBackColor = true;
            // 
            // checkBoxXFI
            // 
            resources.ApplyResources(this.checkBoxXFI, "checkBoxXFI");
            this.checkBoxXFI.Checked = true;
            this.checkBoxXFI.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxXFI.Name = "checkBoxXFI";
            this.checkBoxXFI.UseVisualStyleBackColor = true;
            // 
            // checkBoxSFI
            // 
            resources.ApplyResources(this.checkBoxSFI, "checkBoxSFI");
            this.checkBoxSFI.Checked = true;
            this.checkBoxSFI.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSFI.Name = "checkBoxSFI";
            this.checkBoxSFI.UseVisualStyleBackColor = true;
            // 
            // checkBoxApplayer
            // 
            resources.ApplyResources(this.checkBoxApplayer, "checkBoxApplayer");
            this.checkBoxApplayer.Checked = true;
            this.checkBoxApplayer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxApplayer.Name = "checkBoxApplayer";
            this.checkBoxApplayer.UseVisualStyleBackColor = true;
            // 
            // groupBoxFrom
            // 
            this.groupBoxFrom.Controls.Add(this.radioButtonAllFolders);
            this.groupBoxFrom.Controls.Add(this.radioButtonRootFolder);
            resources.ApplyResources(this.groupBoxFrom, "groupBoxFrom");
            this.groupBoxFrom.Name = "groupBoxFrom";
            this.groupBoxFrom.TabStop = false;
            // 
            // radioButtonAllFolders
            // 
            resources.ApplyResources(this.radioButtonAllFolders, "radioButtonAllFolders");
            this.radioButtonAllFolders.Checked = true;
            this.radioButtonAllFolders.Name = "radioButtonAllFolders";
            this.radioButtonAllFolders.TabStop = true;
            this.radioButtonAllFolders.UseVisualStyleBackColor = true;
            // 
            // radioButtonRootFolder
            // 
            resources.ApplyResources(this.radioButtonRootFolder, "radioButtonRootFolder");
            this.radioButtonRootFolder.Name = "radioButtonRootFolder";
            this.radioButtonRootFolder.UseVisualStyleBackColor = true;
            // 
            // Ok_btn
            // 
            resources.ApplyResources(this.Ok_btn, "Ok_btn");
            this.Ok_btn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Ok_btn.Name = "Ok_btn";
            this.Ok_btn.UseVisualStyleBackColor = true;
            this.Ok_btn.Click += new System.EventHandler(this.Ok_btn_Click);
            // 
            // Help_btn
            // 
            resources.ApplyResources(this.Help_btn, "Help_btn");
            this.Help_btn.Name = "Help_btn";
            this.Help_btn.UseVisualStyleBackColor = true;
            this.Help_btn.Click += new System.EventHandler(this.Help_btn_Click);
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.recentFilesTab);
            this.tabControl.Controls.Add(this.uploadTab);
            this.tabControl.Controls.Add(this.downloadTab);
            this.tabControl.Controls.Add(this.MC_TabControlPage);
            this.tabControl.Controls.Add(this.VT_TabControlPage);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // recentFilesTab
            // 
            this.recentFilesTab.Controls.Add(this.groupBoxDateFilter);
            this.recentFilesTab.Controls.Add(this.recentFilesView);
            this.recentFilesTab.Controls.Add(this.groupBoxFiles);
            this.recentFilesTab.Controls.Add(this.groupBoxFrom);
            resources.ApplyResources(this.recentFilesTab, "recentFilesTab");
            this.recentFilesTab.Name = "recentFilesTab";
            this.recentFilesTab.UseVisualStyleBackColor = true;
            // 
            // groupBoxDateFilter
            // 
            this.groupBoxDateFilter.Controls.Add(this.checkBoxModifiedBefore);
            this.groupBoxDateFilter.Controls.Add(this.checkBoxModifiedAfter);
            this.groupBoxDateFilter.Controls.Add(this.dateTimeModifiedAfter);
            this.groupBoxDateFilter.Controls.Add(this.dateTimeModifiedBefore);
            resources.ApplyResources(this.groupBoxDateFilter, "groupBoxDateFilter");
            this.groupBoxDateFilter.Name = "groupBoxDateFilter";
            this.groupBoxDateFilter.TabStop = false;
            // 
            // checkBoxModifiedBefore
            // 
            resources.ApplyResources(this.checkBoxModifiedBefore, "checkBoxModifiedBefore");
            this.checkBoxModifiedBefore.Name = "checkBoxModifiedBefore";
            this.checkBoxModifiedBefore.UseVisualStyleBackColor = true;
            // 
            // checkBoxModifiedAfter
            // 
            resources.ApplyResources(this.checkBoxModifiedAfter, "checkBoxModifiedAfter");
            this.checkBoxModifiedAfter.Name = "checkBoxModifiedAfter";
            this.checkBoxModifiedAfter.UseVisualStyleBackColor = true;
            // 
            // dateTimeModifiedAfter
            // 
            resources.ApplyResources(this.dateTimeModifiedAfter, "dateTimeModifiedAfter");
            this.dateTimeModifiedAfter.Name = "dateTimeModifiedAfter";
            // 
            // dateTimeModifiedBefore
            // 
            resources.ApplyResources(this.dateTimeModifiedBefore, "dateTimeModifiedBefore");
            this.dateTimeModifiedBefore.Name = "dateTimeModifiedBefore";
            // 
            // uploadTab
            // 
            this.uploadTab.Controls.Add(this.uploadView);
            resources.ApplyResources(this.uploadTab, "uploadTab");
            this.uploadTab.Name = "uploadTab";
            this.uploadTab.UseVisualStyleBackColor = true;
            // 
            // downloadTab
            // 
            this.downloadTab.Controls.Add(this.downloadView);
            resources.ApplyResources(this.downloadTab, "downloadTab");
            this.downloadTab.Name = "downloadTab";
            this.downloadTab.UseVisualStyleBackColor = true;
            // 
            // MC_TabControlPage
            // 
            this.MC_TabControlPage.Controls.Add(this.MC_cmbBox_ImportTo);
            this.MC_TabControlPage.Controls.Add(this.MC_lbl_ImportTo);
            this.MC_TabControlPage.Controls.Add(this.groupBoxFilter);
            this.MC_TabControlPage.Controls.Add(this.MC_GridView);
            resources.ApplyResources(this.MC_TabControlPage, "MC_TabControlPage");
            this.MC_TabControlPage.Name = "MC_TabControlPage";
            this.MC_TabControlPage.UseVisualStyleBackColor = true;
            // 
            // MC_cmbBox_ImportTo
            // 
            this.MC_cmbBox_ImportTo.FormattingEnabled = true;
            resources.ApplyResources(this.MC_cmbBox_ImportTo, "MC_cmbBox_ImportTo");
            this.MC_cmbBox_ImportTo.Name = "MC_cmbBox_ImportTo";
            // 
            // MC_lbl_ImportTo
            // 
            resources.ApplyResources(this.MC_lbl_ImportTo, "MC_lbl_ImportTo");
            this.MC_lbl_ImportTo.Name = "MC_lbl_ImportTo";
            // 
            // groupBoxFilter
            // 
            this.groupBoxFilter.Controls.Add(this.MC_comboBoxFilterImported);
            this.groupBoxFilter.Controls.Add(this.dateTimeMcModifiedBefore);
            this.groupBoxFilter.Controls.Add(this.checkBoxMcModifiedBefore);
            this.groupBoxFilter.Controls.Add(this.dateTimeMcModifiedAfter);
            this.groupBoxFilter.Controls.Add(this.checkBoxMcModifiedAfter);
            this.groupBoxFilter.Controls.Add(this.MC_lbl_VendorProjectName);
            this.groupBoxFilter.Controls.Add(this.MC_comboBoxFilterVendorProject);
            this.groupBoxFilter.Controls.Add(this.MC_lbl_Unit);
            this.groupBoxFilter.Controls.Add(this.MC_comboBoxFilterUnit);
            this.groupBoxFilter.Controls.Add(this.MC_lbl_UnitTypes);
            this.groupBoxFilter.Controls.Add(this.MC_lbl_ShowFileTypes);
            this.groupBoxFilter.Controls.Add(this.MC_comboBoxFilterTypes);
            resources.ApplyResources(this.groupBoxFilter, "groupBoxFilter");
            this.groupBoxFilter.Name = "groupBoxFilter";
            this.groupBoxFilter.TabStop = false;
            // 
            // MC_comboBoxFilterImported
            // 
            this.MC_comboBoxFilterImported.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MC_comboBoxFilterImported.FormattingEnabled = true;
            resources.ApplyResources(this.MC_comboBoxFilterImported, "MC_comboBoxFilterImported");
            this.MC_comboBoxFilterImported.Name = "MC_comboBoxFilterImported";
            this.MC_comboBoxFilterImported.SelectedIndexChanged += new System.EventHandler(this.MC_comboBoxFilterImported_SelectedIndexChanged);
            // 
            // dateTimeMcModifiedBefore
            // 
            resources.ApplyResources(this.dateTimeMcModifiedBefore, "dateTimeMcModifiedBefore");
            this.dateTimeMcModifiedBefore.Name = "dateTimeMcModifiedBefore";
            // 
            // checkBoxMcModifiedBefore
            // 
            resources.ApplyResources(this.checkBoxMcModifiedBefore, "checkBoxMcModifiedBefore");
            this.checkBoxMcModifiedBefore.Name = "checkBoxMcModifiedBefore";
            this.checkBoxMcModifiedBefore.UseVisualStyleBackColor = true;
            // 
            // dateTimeMcModifiedAfter
            // 
            resources.ApplyResources(this.dateTimeMcModifiedAfter, "dateTimeMcModifiedAfter");
            this.dateTimeMcModifiedAfter.Name = "dateTimeMcModifiedAfter";
            // 
            // checkBoxMcModifiedAfter
            // 
            resources.ApplyResources(this.checkBoxMcModifiedAfter, "checkBoxMcModifiedAfter");
            this.checkBoxMcModifiedAfter.Name = "checkBoxMcModifiedAfter";
            this.checkBoxMcModifiedAfter.UseVisualStyleBackColor = true;
            // 
            // MC_lbl_VendorProjectName
            // 
            resources.ApplyResources(this.MC_lbl_VendorProjectName, "MC_lbl_VendorProjectName");
            this.MC_lbl_VendorProjectName.Name = "MC_lbl_VendorProjectName";
            // 
            // MC_comboBoxFilterVendorProject
            // 
            this.MC_comboBoxFilterVendorProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MC_comboBoxFilterVendorProject.FormattingEnabled = true;
            resources.ApplyResources(this.MC_comboBoxFilterVendorProject, "MC_comboBoxFilterVendorProject");
            this.MC_comboBoxFilterVendorProject.Name = "MC_comboBoxFilterVendorProject";
            this.MC_comboBoxFilterVendorProject.SelectedIndexChanged += new System.EventHandler(this.MC_comboBoxFilterVendorProject_SelectedIndexChanged);
            // 
            // MC_lbl_Unit
            // 
            resources.ApplyResources(this.MC_lbl_Unit, "MC_lbl_Unit");
            this.MC_lbl_Unit.Name = "MC_lbl_Unit";
            // 
            // MC_comboBoxFilterUnit
            // 
            this.MC_comboBoxFilterUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MC_comboBoxFilterUnit.FormattingEnabled = true;
            resources.ApplyResources(this.MC_comboBoxFilterUnit, "MC_comboBoxFilterUnit");
            this.MC_comboBoxFilterUnit.Name = "MC_comboBoxFilterUnit";
            this.MC_comboBoxFilterUnit.SelectedIndexChanged += new System.EventHandler(this.MC_comboBoxFilterUnit_SelectedIndexChanged);
            // 
            // MC_lbl_UnitTypes
            // 
            resources.ApplyResources(this.MC_lbl_UnitTypes, "MC_lbl_UnitTypes");
            this.MC_lbl_UnitTypes.Name = "MC_lbl_UnitTypes";
            // 
            // MC_lbl_ShowFileTypes
            // 
            resources.ApplyResources(this.MC_lbl_ShowFileTypes, "MC_lbl_ShowFileTypes");
            this.MC_lbl_ShowFileTypes.Name = "MC_lbl_ShowFileTypes";
            // 
            // MC_comboBoxFilterTypes
            // 
            this.MC_comboBoxFilterTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MC_comboBoxFilterTypes.FormattingEnabled = true;
            resources.ApplyResources(this.MC_comboBoxFilterTypes, "MC_comboBoxFilterTypes");
            this.MC_comboBoxFilterTypes.Name = "MC_comboBoxFilterTypes";
            this.MC_comboBoxFilterTypes.SelectedIndexChanged += new System.EventHandler(this.MC_comboBoxFilterTypes_SelectedIndexChanged);
            // 
            // VT_TabControlPage
            // 
            this.VT_TabControlPage.Controls.Add(this.groupBox1);
            this.VT_TabControlPage.Controls.Add(this.VT_GridView);
            resources.ApplyResources(this.VT_TabControlPage, "VT_TabControlPage");
            this.VT_TabControlPage.Name = "VT_TabControlPage";
            this.VT_TabControlPage.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.VT_comboBoxFilterImported);
            this.groupBox1.Controls.Add(this.dateTimeVtModifiedBefore);
            this.groupBox1.Controls.Add(this.checkBoxVtModifiedBefore);
            this.groupBox1.Controls.Add(this.dateTimeVtModifiedAfter);
            this.groupBox1.Controls.Add(this.checkBoxVtModifiedAfter);
            this.groupBox1.Controls.Add(this.VT_lbl_VendorProjectName);
            this.groupBox1.Controls.Add(this.VT_comboBoxFilterVendorProject);
            this.groupBox1.Controls.Add(this.VT_lbl_Unit);
            this.groupBox1.Controls.Add(this.VT_comboBoxFilterUnit);
            this.groupBox1.Controls.Add(this.VT_lbl_ShowFileTypes);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // VT_comboBoxFilterImported
            // 
            this.VT_comboBoxFilterImported.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.VT_comboBoxFilterImported.FormattingEnabled = true;
            resources.ApplyResources(this.VT_comboBoxFilterImported, "VT_comboBoxFilterImported");
            this.VT_comboBoxFilterImported.Name = "VT_comboBoxFilterImported";
            this.VT_comboBoxFilterImported.SelectedIndexChanged += new System.EventHandler(this.VT_comboBoxFilterImported_SelectedIndexChanged);
            // 
            // dateTimeVtModifiedBefore
            // 
            resources.ApplyResources(this.dateTimeVtModifiedBefore, "dateTimeVtModifiedBefore");
            this.dateTimeVtModifiedBefore.Name = "dateTimeVtModifiedBefore";
            // 
            // checkBoxVtModifiedBefore
            // 
            resources.ApplyResources(this.checkBoxVtModifiedBefore, "checkBoxVtModifiedBefore");
            this.checkBoxVtModifiedBefore.Name = "checkBoxVtModifiedBefore";
            this.checkBoxVtModifiedBefore.UseVisualStyleBackColor = true;
            // 
            // dateTimeVtModifiedAfter
            // 
            resources.ApplyResources(this.dateTimeVtModifiedAfter, "dateTimeVtModifiedAfter");
            this.dateTimeVtModifiedAfter.Name = "dateTimeVtModifiedAfter";
            // 
            // checkBoxVtModifiedAfter
            // 
            resources.ApplyResources(this.checkBoxVtModifiedAfter, "checkBoxVtModifiedAfter");
            this.checkBoxVtModifiedAfter.Name = "checkBoxVtModifiedAfter";
            this.checkBoxVtModifiedAfter.UseVisualStyleBackColor = true;
            // 
            // VT_lbl_VendorProjectName
            // 
            resources.ApplyResources(this.VT_lbl_VendorProjectName, "VT_lbl_VendorProjectName");
            this.VT_lbl_VendorProjectName.Name = "VT_lbl_VendorProjectName";
            // 
            // VT_comboBoxFilterVendorProject
            // 
            this.VT_comboBoxFilterVendorProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.VT_comboBoxFilterVendorProject.FormattingEnabled = true;
            resources.ApplyResources(this.VT_comboBoxFilterVendorProject, "VT_comboBoxFilterVendorProject");
            this.VT_comboBoxFilterVendorProject.Name = "VT_comboBoxFilterVendorProject";
            this.VT_comboBoxFilterVendorProject.SelectedIndexChanged += new System.EventHandler(this.VT_comboBoxFilterVendorProject_SelectedIndexChanged);
            // 
            // VT_lbl_Unit
            // 
            resources.ApplyResources(this.VT_lbl_Unit, "VT_lbl_Unit");
            this.VT_lbl_Unit.Name = "VT_lbl_Unit";
            // 
            // VT_comboBoxFilterUnit
            // 
            this.VT_comboBoxFilterUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.VT_comboBoxFilterUnit.FormattingEnabled = true;
            resources.ApplyResources(this.VT_comboBoxFilterUnit, "VT_comboBoxFilterUnit");
            this.VT_comboBoxFilterUnit.Name = "VT_comboBoxFilterUnit";
            this.VT_comboBoxFilterUnit.SelectedIndexChanged += new System.EventHandler(this.VT_comboBoxFilterUnit_SelectedIndexChanged);
            // 
            // VT_lbl_ShowFileTypes
            // 
            resources.ApplyResources(this.VT_lbl_ShowFileTypes, "VT_lbl_ShowFileTypes");
            this.VT_lbl_ShowFileTypes.Name = "VT_lbl_ShowFileTypes";
            // 
            // RetryDownload_btn
            // 
            resources.ApplyResources(this.RetryDownload_btn, "RetryDownload_btn");
            this.RetryDownload_btn.Name = "RetryDownload_btn";
            this.RetryDownload_btn.UseVisualStyleBackColor = true;
            // 
            // Add
            // 
            this.Add.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.Add.FillWeight = 5F;
            resources.ApplyResources(this.Add, "Add");
            this.Add.Name = "Add";
            this.Add.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // FileNameCol
            // 
            this.FileNameCol.FillWeight = 47.88306F;
            resources.ApplyResources(this.FileNameCol, "FileNameCol");
            this.FileNameCol.Name = "FileNameCol";
            this.FileNameCol.ReadOnly = true;
            // 
            // Filetype
            // 
            this.Filetype.FillWeight = 47.88306F;
            resources.ApplyResources(this.Filetype, "Filetype");
            this.Filetype.Name = "Filetype";
            this.Filetype.ReadOnly = true;
            // 
            // Date
            // 
            dataGridViewCellStyle1.Format = "dd.MM.yyyy";
            dataGridViewCellStyle1.NullValue = null;
            this.Date.DefaultCellStyle = dataGridViewCellStyle1;
            this.Date.FillWeight = 64.01801F;
            resources.ApplyResources(this.Date, "Date");
            this.Date.Name = "Date";
            this.Date.ReadOnly = true;
            // 
            // Time
            // 
            dataGridViewCellStyle2.Format = "HH:mm";
            dataGridViewCellStyle2.NullValue = null;
            this.Time.DefaultCellStyle = dataGridViewCellStyle2;
            this.Time.FillWeight = 46.05991F;
            resources.ApplyResources(this.Time, "Time");
            this.Time.Name = "Time";
            this.Time.ReadOnly = true;
            // 
            // ModifiedBy
            // 
            this.ModifiedBy.FillWeight = 64.01801F;
            resources.ApplyResources(this.ModifiedBy, "ModifiedBy");
            this.ModifiedBy.Name = "ModifiedBy";
            this.ModifiedBy.ReadOnly = true;
            // 
            // FilePath
            // 
            this.FilePath.FillWeight = 47.88306F;
            resources.ApplyResources(this.FilePath, "FilePath");
            this.FilePath.Name = "FilePath";
            this.FilePath.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.FillWeight = 47.88306F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.FillWeight = 61.70608F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.FillWeight = 30F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // dataGridViewProgress1
            // 
            resources.ApplyResources(this.dataGridViewProgress1, "dataGridViewProgress1");
            this.dataGridViewProgress1.Name = "dataGridViewProgress1";
            this.dataGridViewProgress1.ReadOnly = true;
            this.dataGridViewProgress1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // uploadLocationColumn
            // 
            this.uploadLocationColumn.FillWeight = 30F;
            resources.ApplyResources(this.uploadLocationColumn, "uploadLocationColumn");
            this.uploadLocationColumn.Name = "uploadLocationColumn";
            this.uploadLocationColumn.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn7
            // 
            this.dataGridViewTextBoxColumn7.FillWeight = 80F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn7, "dataGridViewTextBoxColumn7");
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.ReadOnly = true;
            this.dataGridViewTextBoxColumn7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewCellStyle3.Format = "dd.MM.yyyy";
            dataGridViewCellStyle3.NullValue = null;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewTextBoxColumn3.FillWeight = 64.01801F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn4
            // 
            dataGridViewCellStyle4.Format = "HH:mm";
            dataGridViewCellStyle4.NullValue = null;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewTextBoxColumn4.FillWeight = 61.70608F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn8
            // 
            this.dataGridViewTextBoxColumn8.FillWeight = 30F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn8, "dataGridViewTextBoxColumn8");
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            this.dataGridViewTextBoxColumn8.ReadOnly = true;
            this.dataGridViewTextBoxColumn8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // dataGridViewProgress2
            // 
            resources.ApplyResources(this.dataGridViewProgress2, "dataGridViewProgress2");
            this.dataGridViewProgress2.Name = "dataGridViewProgress2";
            this.dataGridViewProgress2.ReadOnly = true;
            this.dataGridViewProgress2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // downloadLocationColumn
            // 
            this.downloadLocationColumn.FillWeight = 30F;
            resources.ApplyResources(this.downloadLocationColumn, "downloadLocationColumn");
            this.downloadLocationColumn.Name = "downloadLocationColumn";
            this.downloadLocationColumn.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn10
            // 
            this.dataGridViewTextBoxColumn10.FillWeight = 80F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn10, "dataGridViewTextBoxColumn10");
            this.dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
            this.dataGridViewTextBoxColumn10.ReadOnly = true;
            this.dataGridViewTextBoxColumn10.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // MC_Add_ChkBox
            // 
            this.MC_Add_ChkBox.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.MC_Add_ChkBox.FillWeight = 25F;
            resources.ApplyResources(this.MC_Add_ChkBox, "MC_Add_ChkBox");
            this.MC_Add_ChkBox.Name = "MC_Add_ChkBox";
            this.MC_Add_ChkBox.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // MC_FileName
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.MC_FileName.DefaultCellStyle = dataGridViewCellStyle5;
            this.MC_FileName.FillWeight = 25F;
            resources.ApplyResources(this.MC_FileName, "MC_FileName");
            this.MC_FileName.Name = "MC_FileName";
            this.MC_FileName.ReadOnly = true;
            // 
            // MC_Vendor
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.MC_Vendor.DefaultCellStyle = dataGridViewCellStyle6;
            this.MC_Vendor.FillWeight = 25F;
            resources.ApplyResources(this.MC_Vendor, "MC_Vendor");
            this.MC_Vendor.Name = "MC_Vendor";
            this.MC_Vendor.ReadOnly = true;
            // 
            // MC_UnitType
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.MC_UnitType.DefaultCellStyle = dataGridViewCellStyle7;
            this.MC_UnitType.FillWeight = 25F;
            resources.ApplyResources(this.MC_UnitType, "MC_UnitType");
            this.MC_UnitType.Name = "MC_UnitType";
            this.MC_UnitType.ReadOnly = true;
            // 
            // MC_Unit
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.MC_Unit.DefaultCellStyle = dataGridViewCellStyle8;
            this.MC_Unit.FillWeight = 25F;
            resources.ApplyResources(this.MC_Unit, "MC_Unit");
            this.MC_Unit.Name = "MC_Unit";
            this.MC_Unit.ReadOnly = true;
            // 
            // MC_DateCreated
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.Format = "dd.MM.yyyy";
            dataGridViewCellStyle9.NullValue = null;
            this.MC_DateCreated.DefaultCellStyle = dataGridViewCellStyle9;
            this.MC_DateCreated.FillWeight = 25F;
            resources.ApplyResources(this.MC_DateCreated, "MC_DateCreated");
            this.MC_DateCreated.Name = "MC_DateCreated";
            this.MC_DateCreated.ReadOnly = true;
            // 
            // ImportedBy
            // 
            this.ImportedBy.FillWeight = 25F;
            resources.ApplyResources(this.ImportedBy, "ImportedBy");
            this.ImportedBy.Name = "ImportedBy";
            this.ImportedBy.ReadOnly = true;
            // 
            // ImportedTo
            // 
            this.ImportedTo.FillWeight = 25F;
            resources.ApplyResources(this.ImportedTo, "ImportedTo");
            this.ImportedTo.Name = "ImportedTo";
            this.ImportedTo.ReadOnly = true;
            // 
            // ImportFilePath
            // 
            resources.ApplyResources(this.ImportFilePath, "ImportFilePath");
            this.ImportFilePath.Name = "ImportFilePath";
            this.ImportFilePath.ReadOnly = true;
            // 
            // FileId
            // 
            resources.ApplyResources(this.FileId, "FileId");
            this.FileId.Name = "FileId";
            this.FileId.ReadOnly = true;
            // 
            // dataGridViewColumnWithCheckBoxHeader3
            // 
            this.dataGridViewColumnWithCheckBoxHeader3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dataGridViewColumnWithCheckBoxHeader3.FillWeight = 25F;
            resources.ApplyResources(this.dataGridViewColumnWithCheckBoxHeader3, "dataGridViewColumnWithCheckBoxHeader3");
            this.dataGridViewColumnWithCheckBoxHeader3.Name = "dataGridViewColumnWithCheckBoxHeader3";
            this.dataGridViewColumnWithCheckBoxHeader3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewTextBoxColumn24
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn24.DefaultCellStyle = dataGridViewCellStyle10;
            this.dataGridViewTextBoxColumn24.FillWeight = 28.52081F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn24, "dataGridViewTextBoxColumn24");
            this.dataGridViewTextBoxColumn24.Name = "dataGridViewTextBoxColumn24";
            this.dataGridViewTextBoxColumn24.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn25
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn25.DefaultCellStyle = dataGridViewCellStyle11;
            this.dataGridViewTextBoxColumn25.FillWeight = 9.697075F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn25, "dataGridViewTextBoxColumn25");
            this.dataGridViewTextBoxColumn25.Name = "dataGridViewTextBoxColumn25";
            this.dataGridViewTextBoxColumn25.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn27
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn27.DefaultCellStyle = dataGridViewCellStyle12;
            this.dataGridViewTextBoxColumn27.FillWeight = 9.697075F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn27, "dataGridViewTextBoxColumn27");
            this.dataGridViewTextBoxColumn27.Name = "dataGridViewTextBoxColumn27";
            this.dataGridViewTextBoxColumn27.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn28
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle13.Format = "dd.MM.yyyy";
            dataGridViewCellStyle13.NullValue = null;
            this.dataGridViewTextBoxColumn28.DefaultCellStyle = dataGridViewCellStyle13;
            this.dataGridViewTextBoxColumn28.FillWeight = 9.697075F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn28, "dataGridViewTextBoxColumn28");
            this.dataGridViewTextBoxColumn28.Name = "dataGridViewTextBoxColumn28";
            this.dataGridViewTextBoxColumn28.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn29
            // 
            this.dataGridViewTextBoxColumn29.FillWeight = 9.697075F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn29, "dataGridViewTextBoxColumn29");
            this.dataGridViewTextBoxColumn29.Name = "dataGridViewTextBoxColumn29";
            this.dataGridViewTextBoxColumn29.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn30
            // 
            this.dataGridViewTextBoxColumn30.FillWeight = 9.697075F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn30, "dataGridViewTextBoxColumn30");
            this.dataGridViewTextBoxColumn30.Name = "dataGridViewTextBoxColumn30";
            this.dataGridViewTextBoxColumn30.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn31
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn31, "dataGridViewTextBoxColumn31");
            this.dataGridViewTextBoxColumn31.Name = "dataGridViewTextBoxColumn31";
            this.dataGridViewTextBoxColumn31.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn32
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn32, "dataGridViewTextBoxColumn32");
            this.dataGridViewTextBoxColumn32.Name = "dataGridViewTextBoxColumn32";
            this.dataGridViewTextBoxColumn32.ReadOnly = true;
            // 
            // dataGridViewColumnWithCheckBoxHeader1
            // 
            this.dataGridViewColumnWithCheckBoxHeader1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dataGridViewColumnWithCheckBoxHeader1.FillWeight = 5F;
            resources.ApplyResources(this.dataGridViewColumnWithCheckBoxHeader1, "dataGridViewColumnWithCheckBoxHeader1");
            this.dataGridViewColumnWithCheckBoxHeader1.Name = "dataGridViewColumnWithCheckBoxHeader1";
            this.dataGridViewColumnWithCheckBoxHeader1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.FillWeight = 47.88306F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn9
            // 
            this.dataGridViewTextBoxColumn9.FillWeight = 59.35661F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn9, "dataGridViewTextBoxColumn9");
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            this.dataGridViewTextBoxColumn9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // dataGridViewProgressColumn1
            // 
            resources.ApplyResources(this.dataGridViewProgressColumn1, "dataGridViewProgressColumn1");
            this.dataGridViewProgressColumn1.Name = "dataGridViewProgressColumn1";
            this.dataGridViewProgressColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // dataGridViewTextBoxColumn11
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn11, "dataGridViewTextBoxColumn11");
            this.dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
            this.dataGridViewTextBoxColumn11.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn12
            // 
            this.dataGridViewTextBoxColumn12.FillWeight = 61.70608F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn12, "dataGridViewTextBoxColumn12");
            this.dataGridViewTextBoxColumn12.Name = "dataGridViewTextBoxColumn12";
            this.dataGridViewTextBoxColumn12.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn13
            // 
            this.dataGridViewTextBoxColumn13.FillWeight = 59.35661F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn13, "dataGridViewTextBoxColumn13");
            this.dataGridViewTextBoxColumn13.Name = "dataGridViewTextBoxColumn13";
            this.dataGridViewTextBoxColumn13.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // dataGridViewProgressColumn2
            // 
            resources.ApplyResources(this.dataGridViewProgressColumn2, "dataGridViewProgressColumn2");
            this.dataGridViewProgressColumn2.Name = "dataGridViewProgressColumn2";
            this.dataGridViewProgressColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // dataGridViewTextBoxColumn14
            // 
            this.dataGridViewTextBoxColumn14.FillWeight = 61.70608F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn14, "dataGridViewTextBoxColumn14");
            this.dataGridViewTextBoxColumn14.Name = "dataGridViewTextBoxColumn14";
            this.dataGridViewTextBoxColumn14.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewColumnWithCheckBoxHeader2
            // 
            this.dataGridViewColumnWithCheckBoxHeader2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.dataGridViewColumnWithCheckBoxHeader2.FillWeight = 25F;
            resources.ApplyResources(this.dataGridViewColumnWithCheckBoxHeader2, "dataGridViewColumnWithCheckBoxHeader2");
            this.dataGridViewColumnWithCheckBoxHeader2.Name = "dataGridViewColumnWithCheckBoxHeader2";
            this.dataGridViewColumnWithCheckBoxHeader2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewTextBoxColumn15
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn15.DefaultCellStyle = dataGridViewCellStyle14;
            this.dataGridViewTextBoxColumn15.FillWeight = 25F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn15, "dataGridViewTextBoxColumn15");
            this.dataGridViewTextBoxColumn15.Name = "dataGridViewTextBoxColumn15";
            this.dataGridViewTextBoxColumn15.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn16
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn16.DefaultCellStyle = dataGridViewCellStyle15;
            this.dataGridViewTextBoxColumn16.FillWeight = 25F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn16, "dataGridViewTextBoxColumn16");
            this.dataGridViewTextBoxColumn16.Name = "dataGridViewTextBoxColumn16";
            this.dataGridViewTextBoxColumn16.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn17
            // 
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn17.DefaultCellStyle = dataGridViewCellStyle16;
            this.dataGridViewTextBoxColumn17.FillWeight = 25F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn17, "dataGridViewTextBoxColumn17");
            this.dataGridViewTextBoxColumn17.Name = "dataGridViewTextBoxColumn17";
            this.dataGridViewTextBoxColumn17.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn18
            // 
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn18.DefaultCellStyle = dataGridViewCellStyle17;
            this.dataGridViewTextBoxColumn18.FillWeight = 25F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn18, "dataGridViewTextBoxColumn18");
            this.dataGridViewTextBoxColumn18.Name = "dataGridViewTextBoxColumn18";
            this.dataGridViewTextBoxColumn18.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn19
            // 
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle18.Format = "dd.MM.yyyy";
            dataGridViewCellStyle18.NullValue = null;
            this.dataGridViewTextBoxColumn19.DefaultCellStyle = dataGridViewCellStyle18;
            this.dataGridViewTextBoxColumn19.FillWeight = 25F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn19, "dataGridViewTextBoxColumn19");
            this.dataGridViewTextBoxColumn19.Name = "dataGridViewTextBoxColumn19";
            this.dataGridViewTextBoxColumn19.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn20
            // 
            this.dataGridViewTextBoxColumn20.FillWeight = 25F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn20, "dataGridViewTextBoxColumn20");
            this.dataGridViewTextBoxColumn20.Name = "dataGridViewTextBoxColumn20";
            this.dataGridViewTextBoxColumn20.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn21
            // 
            this.dataGridViewTextBoxColumn21.FillWeight = 25F;
            resources.ApplyResources(this.dataGridViewTextBoxColumn21, "dataGridViewTextBoxColumn21");
            this.dataGridViewTextBoxColumn21.Name = "dataGridViewTextBoxColumn21";
            this.dataGridViewTextBoxColumn21.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn22
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn22, "dataGridViewTextBoxColumn22");
            this.dataGridViewTextBoxColumn22.Name = "dataGridViewTextBoxColumn22";
            this.dataGridViewTextBoxColumn22.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn23
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn23, "dataGridViewTextBoxColumn23");
            this.dataGridViewTextBoxColumn23.Name = "dataGridViewTextBoxColumn23";
            this.dataGridViewTextBoxColumn23.ReadOnly = true;
            // 
            // recentFilesView
            // 
            this.recentFilesView.AllowUserToAddRows = false;
            this.recentFilesView.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.recentFilesView, "recentFilesView");
            this.recentFilesView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.recentFilesView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.recentFilesView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.recentFilesView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Add,
            this.FileNameCol,
            this.Filetype,
            this.Date,
            this.Time,
            this.ModifiedBy,
            this.FilePath});
            this.recentFilesView.Name = "recentFilesView";
            this.recentFilesView.RowHeadersVisible = false;
            this.recentFilesView.RowTemplate.Height = 35;
            this.recentFilesView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.recentFilesView.SelectionChanged += new System.EventHandler(this.recentFilesView_SelectionChanged);
            // 
            // uploadView
            // 
            this.uploadView.AllowUserToAddRows = false;
            this.uploadView.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.uploadView, "uploadView");
            this.uploadView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.uploadView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.uploadView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.uploadView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn5,
            this.dataGridViewProgress1,
            this.uploadLocationColumn,
            this.dataGridViewTextBoxColumn7});
            this.uploadView.MultiSelect = false;
            this.uploadView.Name = "uploadView";
            this.uploadView.ReadOnly = true;
            this.uploadView.RowTemplate.Height = 35;
            this.uploadView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // downloadView
            // 
            this.downloadView.AllowUserToAddRows = false;
            this.downloadView.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.downloadView, "downloadView");
            this.downloadView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.downloadView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.downloadView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.downloadView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewTextBoxColumn8,
            this.dataGridViewProgress2,
            this.downloadLocationColumn,
            this.dataGridViewTextBoxColumn10});
            this.downloadView.MultiSelect = false;
            this.downloadView.Name = "downloadView";
            this.downloadView.ReadOnly = true;
            this.downloadView.RowTemplate.Height = 35;
            this.downloadView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // MC_GridView
            // 
            this.MC_GridView.AllowUserToAddRows = false;
            this.MC_GridView.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.MC_GridView, "MC_GridView");
            this.MC_GridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.MC_GridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.MC_GridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.MC_GridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.MC_Add_ChkBox,
            this.MC_FileName,
            this.MC_Vendor,
            this.MC_UnitType,
            this.MC_Unit,
            this.MC_DateCreated,
            this.ImportedBy,
            this.ImportedTo,
            this.ImportFilePath,
            this.FileId});
            this.MC_GridView.Name = "MC_GridView";
            this.MC_GridView.RowHeadersVisible = false;
            this.MC_GridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.MC_GridView.SelectionChanged += new System.EventHandler(this.MC_GridView_SelectionChanged);
            // 
            // VT_GridView
            // 
            this.VT_GridView.AllowUserToAddRows = false;
            this.VT_GridView.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.VT_GridView, "VT_GridView");
            this.VT_GridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.VT_GridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.VT_GridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.VT_GridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewColumnWithCheckBoxHeader3,
            this.dataGridViewTextBoxColumn24,
            this.dataGridViewTextBoxColumn25,
            this.dataGridViewTextBoxColumn27,
            this.dataGridViewTextBoxColumn28,
            this.dataGridViewTextBoxColumn29,
            this.dataGridViewTextBoxColumn30,
            this.dataGridViewTextBoxColumn31,
            this.dataGridViewTextBoxColumn32});
            this.VT_GridView.Name = "VT_GridView";
            this.VT_GridView.RowHeadersVisible = false;
            this.VT_GridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.VT_GridView.SelectionChanged += new System.EventHandler(this.VT_GridView_SelectionChanged);
            // 
            // FilesOverviewUi
            // 
            this.AcceptButton = this.Ok_btn;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.Cancel_btn;
            this.Controls.Add(this.RetryDownload_btn);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.Help_btn);
            this.Controls.Add(this.Ok_btn);
            this.Controls.Add(this.AddSelected_btn);
            this.Controls.Add(this.Cancel_btn);
            this.Name = "FilesOverviewUi";
            this.ShowIcon = false;
            this.Shown += new System.EventHandler(this.FormShown);
            this.groupBoxFiles.ResumeLayout(false);
            this.groupBoxFiles.PerformLayout();
            this.groupBoxFrom.ResumeLayout(false);
            this.groupBoxFrom.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.recentFilesTab.ResumeLayout(false);
            this.groupBoxDateFilter.ResumeLayout(false);
            this.groupBoxDateFilter.PerformLayout();
            this.uploadTab.ResumeLayout(false);
            this.downloadTab.ResumeLayout(false);
            this.MC_TabControlPage.ResumeLayout(false);
            this.groupBoxFilter.ResumeLayout(false);
            this.groupBoxFilter.PerformLayout();
            this.VT_TabControlPage.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.recentFilesView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uploadView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.downloadView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MC_GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.VT_GridView)).EndInit();
            this.ResumeLayout(false);

        }

        #region Controls

        /// <summary>
        /// Container that owns timer1; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Recent-files grid; its first column holds the Add checkboxes that mirror row selection.
        /// </summary>
        private TerGridView recentFilesView;
        private Button Cancel_btn;
        private Button AddSelected_btn;
        private GroupBox groupBoxFiles;
        private CheckBox checkBoxShowFilesInCurrentModel;
        private CheckBox checkBoxEFI;
        private CheckBox checkBoxXFI;
        private CheckBox checkBoxSFI;
        private CheckBox checkBoxApplayer;
        private GroupBox groupBoxFrom;
        private RadioButton radioButtonAllFolders;
        private RadioButton radioButtonRootFolder;
        private Button Ok_btn;
        private Button Help_btn;
        private TabControl tabControl;
        private TabPage recentFilesTab;
        private TabPage uploadTab;
        private TabPage downloadTab;
        private TerGridView uploadView;
        private TerGridView downloadView;
        /// <summary>
        /// Drives Timer1_Tick; enabled only while the upload or download tab is selected.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Set in the constructor to the upload grid's speed and progress columns and used as sort
        /// keys in Refresh_uploadView.
        /// </summary>
        private DataGridViewTextBoxColumn uploadSpeedColumn;
        private DataGridViewProgressColumn uploadProgressColumn;
        /// <summary>
        /// Set in the constructor to the download grid's speed and progress columns and used as
        /// sort keys in Refresh_downloadView.
        /// </summary>
        private DataGridViewTextBoxColumn downloadSpeedColumn;
        private DataGridViewProgressColumn downloadProgressColumn;
        private TabPage MC_TabControlPage;
        /// <summary>
        /// Import targets from resultApplayers, shown without extension; when it is empty, OK stays
        /// disabled on the MC tab.
        /// </summary>
        private ComboBox MC_cmbBox_ImportTo;
        private Label MC_lbl_ImportTo;
        private TerGridView MC_GridView;
        private GroupBox groupBoxFilter;
        private Label MC_lbl_ShowFileTypes;
        /// <summary>
        /// Unit types from the data API, with All at index 0.
        /// </summary>
        private ComboBox MC_comboBoxFilterTypes;
        private Label MC_lbl_UnitTypes;
        private Label MC_lbl_Unit;
        /// <summary>
        /// Unit names found in shown MC rows, with All at index 0.
        /// </summary>
        private ComboBox MC_comboBoxFilterUnit;
        private Label MC_lbl_VendorProjectName;
        /// <summary>
        /// Vendors of all files of the import tag, with All added first.
        /// </summary>
        private ComboBox MC_comboBoxFilterVendorProject;
        private CheckBox checkBoxMcModifiedAfter;
        private DateTimePicker dateTimeMcModifiedAfter;
        private DateTimePicker dateTimeMcModifiedBefore;
        private CheckBox checkBoxMcModifiedBefore;
        private GroupBox groupBoxDateFilter;
        private CheckBox checkBoxModifiedBefore;
        private CheckBox checkBoxModifiedAfter;
        private DateTimePicker dateTimeModifiedAfter;
        private DateTimePicker dateTimeModifiedBefore;

        /// <summary>
        /// Column cl_add of recentFilesView; RefreshSelectAllBtn sets the checkbox in its header.
        /// </summary>
        private UI.DataGridViewColumnWithCheckBoxHeader Add;
        private DataGridViewTextBoxColumn FileNameCol;
        private DataGridViewTextBoxColumn Filetype;
        private DataGridViewTextBoxColumn Date;
        private DataGridViewTextBoxColumn Time;
        private DataGridViewTextBoxColumn ModifiedBy;
        private DataGridViewTextBoxColumn FilePath;

        #endregion

        /// <summary>
        /// Items All, Yes and No in that order, added by the constructor.
        /// </summary>
        private ComboBox MC_comboBoxFilterImported;
        private DataGridViewColumnWithCheckBoxHeader dataGridViewColumnWithCheckBoxHeader1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private DataGridViewProgressColumn dataGridViewProgressColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn13;
        private DataGridViewProgressColumn dataGridViewProgressColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn14;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewProgressColumn dataGridViewProgress1;
        private DataGridViewTextBoxColumn uploadLocationColumn;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private DataGridViewProgressColumn dataGridViewProgress2;
        private DataGridViewTextBoxColumn downloadLocationColumn;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
        private DataGridViewColumnWithCheckBoxHeader dataGridViewColumnWithCheckBoxHeader2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn15;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn16;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn17;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn18;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn19;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn20;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn21;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn22;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn23;
        private TabPage VT_TabControlPage;
        private GroupBox groupBox1;
        /// <summary>
        /// Items All, Yes and No in that order, read by IsValidVTImportFileByImported.
        /// </summary>
        private ComboBox VT_comboBoxFilterImported;
        private DateTimePicker dateTimeVtModifiedBefore;
        private CheckBox checkBoxVtModifiedBefore;
        private DateTimePicker dateTimeVtModifiedAfter;
        private CheckBox checkBoxVtModifiedAfter;
        private Label VT_lbl_VendorProjectName;
        /// <summary>
        /// Vendors of all files of the visualization tag, with All added first.
        /// </summary>
        private ComboBox VT_comboBoxFilterVendorProject;
        private Label VT_lbl_Unit;
        /// <summary>
        /// Lists VT file formats with All at index 0; IsValidVTImportFileByFileFormat compares
        /// against its selection.
        /// </summary>
        private ComboBox VT_comboBoxFilterUnit;
        private Label VT_lbl_ShowFileTypes;
        /// <summary>
        /// VT grid; its column order must match the cl_VT constants.
        /// </summary>
        private TerGridView VT_GridView;
        private DataGridViewColumnWithCheckBoxHeader dataGridViewColumnWithCheckBoxHeader3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn24;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn25;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn27;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn28;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn29;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn30;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn31;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn32;
        /// <summary>
        /// Column cl_MC_Add of MC_GridView; the MC column fields that follow are in the order of
        /// the cl_MC constants.
        /// </summary>
        private DataGridViewColumnWithCheckBoxHeader MC_Add_ChkBox;
        private DataGridViewTextBoxColumn MC_FileName;
        private DataGridViewTextBoxColumn MC_Vendor;
        private DataGridViewTextBoxColumn MC_UnitType;
        private DataGridViewTextBoxColumn MC_Unit;
        private DataGridViewTextBoxColumn MC_DateCreated;
        private DataGridViewTextBoxColumn ImportedBy;
        private DataGridViewTextBoxColumn ImportedTo;
        private DataGridViewTextBoxColumn ImportFilePath;
        private DataGridViewTextBoxColumn FileId;
        /// <summary>
        /// Shown only on the download tab; enabled while a queued download has reached its attempt
        /// limit.
        /// </summary>
        private Button RetryDownload_btn;
    }
}
