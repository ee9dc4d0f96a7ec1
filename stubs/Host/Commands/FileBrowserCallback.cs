// The field program's side of 001's file browser (IFileBrowserUICallback), for the cloudfiles
// command's file-browser step. The stand-in host opens no documents, so there is nothing to save or
// close and no related files; lock details are shown in a message box.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TerCldapi;
using TerCldapi.UI;

namespace Host
{
    class FileBrowserCallback : IFileBrowserUICallback
    {
        public IntPtr HWND => IntPtr.Zero;

        public void ShowLockInfoPanelNearUi(string fileName)
        {
            var status = Cld_Integration.GetLockStatus(fileName, out _, out string lockedBy, out _, out string time);
            MessageBox.Show($"{fileName}\n{status} {lockedBy} {time}", "Lock");
        }

        public bool PromptSave(string fileName) => true;

        public bool PromptCloseDb(string fileName) => true;

        public List<string> CollectRelatedFiles(string fileName) => new List<string>();

        public bool IsFileOperationsAllowed(string file) => true;

        public bool IsUsingContractPosts() => false;

        public void Dispose()
        {
        }
    }
}
