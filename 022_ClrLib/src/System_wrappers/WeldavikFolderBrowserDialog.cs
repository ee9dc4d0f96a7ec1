using ClrLib.Interfaces;
using System;
using System.Windows.Forms;

namespace ClrLib.System_wrappers
{
    /// <summary>
    /// Thin pass-through over the Windows Forms folder dialog, so callers can depend on
    /// IWeldavikFolderBrowserDialog instead.
    /// </summary>
    public sealed class WeldavikFolderBrowserDialog : IWeldavikFolderBrowserDialog, IDisposable
    {
        private FolderBrowserDialog m_FolderBrowserDialog;

        /// <summary>
        /// Initializes a new instance of the <see cref="WeldavikFolderBrowserDialog"/> class.
        /// </summary>
        public WeldavikFolderBrowserDialog()
        {
            m_FolderBrowserDialog = new FolderBrowserDialog();
        }

        /// <summary>
        /// Gets or sets the selected path.
        /// </summary>
        /// <value>
        /// The selected path.
        /// </value>
        public string SelectedPath
        {
            // Set this before ShowDialog to preselect a folder. Read it after an OK result to get
            // the chosen one.
            get => m_FolderBrowserDialog.SelectedPath;
            set => m_FolderBrowserDialog.SelectedPath = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show new folder button].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show new folder button]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowNewFolderButton
        {
            get => m_FolderBrowserDialog.ShowNewFolderButton;
            set => m_FolderBrowserDialog.ShowNewFolderButton = value;
        }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        public DialogResult ShowDialog()
        {
            return m_FolderBrowserDialog.ShowDialog();
        }

        /// <summary>
        /// Releases the resources.
        /// </summary>
        public void Dispose()
        {
            // Dispose does not clear the field, so the wrapper must not be used after disposal.
            if (m_FolderBrowserDialog != null)
            {
                m_FolderBrowserDialog.Dispose();
            }
        }
    }
}
