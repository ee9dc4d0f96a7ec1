/*
 * Shows a grid with one row per project member where the office and field sync modes of one
 * include folder are picked from localized combo texts. On OK it turns those texts back into modes
 * and stores only the rows that override the folder. The constructor fills each row from the
 * user's existing entry on the folder. Save pairs grid row i with user i of m_Users, so the rows
 * must stay in that order. ModeText and ModeFromText must stay inverse for values to round-trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TerCldapi.FilesystemUtilities;
using TerProAdmModule;
using TerProAdmModule.ApiModels;

namespace TerCldapi
{
    /// <summary>
    /// Per-user office and field modes of one include folder: one row per project member, where
    /// Default keeps the folder's own mode. OK writes the rows that are not Default into the
    /// folder's UserMode list of the given model.
    /// </summary>
    public class IncludeFolderFormAdvanced : Form
    {
        private static readonly DirSyncMode[] OfficeModes = { DirSyncMode.Default, DirSyncMode.Download, DirSyncMode.Upload, DirSyncMode.UpAndDown, DirSyncMode.None };
        /// <summary>
        /// The field column offers a subset of the office modes; each value put in a column's cells
        /// has to be one of that column's texts.
        /// </summary>
        private static readonly DirSyncMode[] FieldModes = { DirSyncMode.Default, DirSyncMode.Download, DirSyncMode.None };

        private readonly IncludeDirectory m_IncludeDirectory;
        private readonly List<User> m_Users;
        private readonly HelpAction m_ha;
        private readonly DataGridView m_Grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
        };

        public IncludeFolderFormAdvanced(string includeFolderPath, List<User> usersInProject, DirectoryModel directoryModel, HelpAction ha)
        {
            // May be null: the title then falls back to the path and OK stays disabled, so Save
            // has a directory to write to.
            m_IncludeDirectory = directoryModel.GetIncDir(includeFolderPath, true);
            m_Users = usersInProject ?? new List<User>();
            m_ha = ha;

            Text = m_IncludeDirectory?.Name ?? includeFolderPath;
            Width = 560;
            Height = 360;
            StartPosition = FormStartPosition.CenterParent;

            m_Grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "User", ReadOnly = true });
            m_Grid.Columns.Add(ModeColumn("Office", OfficeModes));
            m_Grid.Columns.Add(ModeColumn("Field", FieldModes));
            foreach (var user in m_Users)
            {
                // A user with no entry in UserMode gets a fresh UserSpecificMode, so the row shows
                // whatever modes its constructor sets.
                var mode = m_IncludeDirectory?.UserMode?.Find(m => m.UserId == user.userUniqueId) ?? new UserSpecificMode(user.userUniqueId);
                m_Grid.Rows.Add(user.displayName ?? user.userPrincipalName, ModeText(mode.OfficeMode), ModeText(mode.FieldMode));
            }

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", Enabled = m_IncludeDirectory != null };
            var help = new Button { Text = "Help" };
            ok.Click += (s, e) =>
            {
                Save();
                DialogResult = DialogResult.OK;
            };
            help.Click += (s, e) => m_ha?.Invoke("/dlg/contents/TerCldManageIncludeFolders");
            buttons.Controls.AddRange(new Control[] { cancel, ok, help });
            AcceptButton = ok;
            CancelButton = cancel;
            // The grid is added before the panel, so the bottom panel is docked first and the grid
            // fills the space left over.
            Controls.Add(m_Grid);
            Controls.Add(buttons);
        }

        private void Save()
        {
            // Commits a combo box still being edited; without it the last choice would not yet be
            // in the cell's Value.
            m_Grid.EndEdit();
            // Replaces the whole list, dropping users whose two columns both read Default. For
            // example, Office Download with Field Default is kept, while Default with Default is
            // not.
            m_IncludeDirectory.UserMode = m_Users.Select((user, i) => new UserSpecificMode(user.userUniqueId)
            {
                OfficeMode = ModeFromText(m_Grid.Rows[i].Cells[1].Value),
                FieldMode = ModeFromText(m_Grid.Rows[i].Cells[2].Value),
            }).Where(m => m.OfficeMode != DirSyncMode.Default || m.FieldMode != DirSyncMode.Default).ToList();
        }

        private static DataGridViewComboBoxColumn ModeColumn(string header, DirSyncMode[] modes)
        {
            var column = new DataGridViewComboBoxColumn { HeaderText = header, FlatStyle = FlatStyle.Popup };
            column.Items.AddRange(modes.Select(ModeText).ToArray());
            return column;
        }

        private static string ModeText(DirSyncMode mode)
        {
            // The key is the prefix plus the enum member name, so Upload gives DirSyncMode_Upload.
            // GetString without a culture uses the thread's UI culture, not Strings.Culture.
            return Resources.Strings.ResourceManager.GetString("DirSyncMode_" + mode);
        }

        private static DirSyncMode ModeFromText(object text)
        {
            // Searches OfficeModes, which holds every field mode too, so one lookup serves both
            // columns; text that matches no mode gives default(DirSyncMode).
            return OfficeModes.FirstOrDefault(mode => ModeText(mode) == (string)text);
        }
    }
}
