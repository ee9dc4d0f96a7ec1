using System;
using System.Collections.Generic;

namespace TerCldapi.UI
{
    /// <summary>
    /// Defines the delegate for the CheckBoxClicked event
    /// </summary>
    /// <param name="columnIndex">Number of column in the lv where checkbox clicked</param>
    /// <param name="state">state of the check box which we clicked on</param>
    public delegate void CheckBoxClickedHandler(int columnIndex, bool state);
    /// <summary>
    /// An interface for UI operations that the hosting application implements for the file browser.
    /// </summary>
    public interface IFileBrowserUICallback : IDisposable
    {
        /// <summary>
        /// Window handle of the host, for use as the owner of dialogs.
        /// </summary>
        IntPtr HWND { get; }

        /// <summary>
        /// Shows lock details for the given file near the host's UI.
        /// </summary>
        void ShowLockInfoPanelNearUi(string fileName);

        /// <summary>
        /// Prompts the user to save a file with unsaved changes.
        /// </summary>
        /// <param name="fileName">Filename that has not been saved</param>
        bool PromptSave(string fileName);
        
        /// <summary>
        /// Prompts the user to close a database with unsaved changes.
        /// </summary>
        /// <param name="fileName">Filename that has not been saved</param>
        bool PromptCloseDb(string fileName);

        /// <summary>
        /// Collects related extra files which need to be uploaded together with the given file.
        /// </summary>
        /// <param name="fileName">Filename used to determine the list of files to collect</param>
        List<string> CollectRelatedFiles(string fileName);

        /// <summary>
        /// Tells whether file operations may run on the given file.
        /// </summary>
        bool IsFileOperationsAllowed(string file);

        /// <summary>
        /// Tells whether the host is using contract posts.
        /// </summary>
        bool IsUsingContractPosts();
    }
}
