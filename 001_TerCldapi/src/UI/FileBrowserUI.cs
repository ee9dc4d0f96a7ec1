using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using TerCldapi.Resources;

namespace TerCldapi.UI
{
    /// <summary>
    /// The field program's file browser pane: the cloud files of the open project partition and
    /// user directory with their lock state, and check out (lock), check in (upload and unlock),
    /// download and lock details for the selected files. The host's callback decides which files
    /// may be worked on, adds related files, and asks the user to save or close a file first.
    /// The worker's status events are queued and applied when the host calls HandleEvents from its
    /// UI thread. The callback is disposed when the pane closes.
    /// </summary>
    public class FileBrowserUI : Form
    {
        private const int cl_path = 0;

        private readonly Cld_WorkerClass m_worker;
        private readonly IFileBrowserUICallback m_callback;
        private readonly ConcurrentQueue<StatusEvent> m_events = new ConcurrentQueue<StatusEvent>();
        private readonly TerGridView m_grid = new TerGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
        };
        private bool m_paneIsActive;

        public FileBrowserUI(Cld_WorkerClass worker, IFileBrowserUICallback callback)
        {
            m_worker = worker;
            m_callback = callback;
            Text = "Cloud files";
            Width = 760;
            Height = 480;

            m_grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Path", Visible = false });
            foreach (string header in new[] { "Name", "Folder", "Area", "Status", "Modified", "Rev" })
            {
                m_grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = header, Name = header });
            }
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            AddButton(buttons, "Check out", CheckOut);
            AddButton(buttons, "Check in", CheckIn);
            AddButton(buttons, "Download", Download);
            AddButton(buttons, "Lock info", () => SelectedPaths().ForEach(m_callback.ShowLockInfoPanelNearUi));
            AddButton(buttons, "Refresh", Reload);
            Controls.Add(m_grid);
            Controls.Add(buttons);

            m_worker.OnStatusEvent += QueueStatusEvent;
            FormClosed += (s, e) =>
            {
                m_worker.OnStatusEvent -= QueueStatusEvent;
                m_callback.Dispose();
            };
            Load += (s, e) => Reload();
        }

        /// <summary>
        /// The pane's window, for the host's docking.
        /// </summary>
        public IntPtr HWND => Handle;

        /// <summary>
        /// The host shows the pane; becoming active reloads the list.
        /// </summary>
        public bool PaneIsActive
        {
            get => m_paneIsActive;
            set
            {
                if (value && !m_paneIsActive)
                {
                    Reload();
                }
                m_paneIsActive = value;
            }
        }

        /// <summary>
        /// Applies the status events queued since the last call: the list is loaded again when any
        /// arrived. Called by the host on its UI thread.
        /// </summary>
        public void HandleEvents()
        {
            bool any = false;
            while (m_events.TryDequeue(out _))
            {
                any = true;
            }
            if (any)
            {
                Reload();
            }
        }

        private void QueueStatusEvent(StatusEventType type, int status, string responseid)
        {
            m_events.Enqueue(new StatusEvent(type, status, responseid));
        }

        /// <summary>
        /// One row per cloud file of each open read-write tag (partition, user directory).
        /// </summary>
        private void Reload()
        {
            var selected = SelectedPaths();
            m_grid.Rows.Clear();
            foreach (var tag in m_worker.ReadWriteTags.Where(tag => tag.IsActive))
            {
                string area = tag == m_worker.UserDirFiles ? Strings.CldTag_UserDir : Strings.CldTag_Project;
                foreach (var file in tag.GetRemoteProject().Clone().files.OrderBy(f => f.metadata.path).ThenBy(f => f.metadata.name))
                {
                    string path = tag.GetFullPathInsideProjectLocalRootPath(file);
                    var status = m_worker.GetLockStatus(path, out _, out string lockedBy, out _, out _);
                    int row = m_grid.Rows.Add(path, file.metadata.name, file.metadata.path, area, StatusText(status, lockedBy),
                        file.lastModifiedTimestamp.ToLocalTime().ToString("g"), file.metadata.rev);
                    m_grid.Rows[row].Selected = selected.Contains(path);
                }
            }
            m_grid.SetColumnsWhiteAndGray();
        }

        private static string StatusText(LockStatus status, string lockedBy)
        {
            switch (status)
            {
                case LockStatus.LockedByMe: return "Checked out";
                case LockStatus.LockedByOther: return "Locked by " + lockedBy;
                case LockStatus.NotInProject: return "Not downloaded";
                default: return "";
            }
        }

        private List<string> SelectedPaths()
        {
            return m_grid.SelectedRows.Cast<DataGridViewRow>().Select(row => m_grid.GetStringValueFromCell(row, cl_path)).ToList();
        }

        /// <summary>
        /// The selected files the host allows, each with its related files.
        /// </summary>
        private List<string> SelectedWithRelated()
        {
            return SelectedPaths().Where(m_callback.IsFileOperationsAllowed)
                .SelectMany(path => new[] { path }.Concat(m_callback.CollectRelatedFiles(path) ?? new List<string>()))
                .Distinct(StringComparer.CurrentCultureIgnoreCase).ToList();
        }

        private void CheckOut()
        {
            var paths = SelectedWithRelated();
            RunInBackground(() => m_worker.LockFiles(paths, out _));
        }

        /// <summary>
        /// Files the user does not agree to save are left checked out.
        /// </summary>
        private void CheckIn()
        {
            var paths = SelectedWithRelated().Where(m_callback.PromptSave).ToList();
            RunInBackground(() => m_worker.UnlockFiles(paths, true, out _));
        }

        /// <summary>
        /// A file open in the host is closed first; one the user keeps open is not downloaded.
        /// </summary>
        private void Download()
        {
            var paths = SelectedPaths().Where(m_callback.IsFileOperationsAllowed).Where(m_callback.PromptCloseDb).ToList();
            RunInBackground(() => paths.ForEach(path => m_worker.DownloadFileIfCloudIsNewer(path, out _)));
        }

        private void RunInBackground(Action action)
        {
            Task.Run(action).ContinueWith(task =>
            {
                if (task.Exception != null)
                {
                    ValroLor.Logger.Error("FileBrowserUI", task.Exception.InnerException);
                }
                QueueStatusEvent(StatusEventType.HandlePendingTasks, task.Exception == null ? 200 : 500, "");
            });
        }

        private static void AddButton(FlowLayoutPanel panel, string text, Action onClick)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += (s, e) => onClick();
            panel.Controls.Add(button);
        }
    }
}
