// Stand-in for WindowsAPICodePack's CommonOpenFileDialog (not served): picks a folder with
// WinForms' FolderBrowserDialog (a file with OpenFileDialog when IsFolderPicker is off). Only the
// members 001 calls.
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None,
        Ok,
        Cancel,
    }

    public class CommonOpenFileDialog
    {
        public bool IsFolderPicker { get; set; }
        public string InitialDirectory { get; set; }
        public string Title { get; set; }

        /// <summary>
        /// The chosen folder or file, after ShowDialog gave Ok.
        /// </summary>
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            if (IsFolderPicker)
            {
                using (var dialog = new FolderBrowserDialog { Description = Title, SelectedPath = InitialDirectory ?? "" })
                {
                    return Result(dialog.ShowDialog(), dialog.SelectedPath);
                }
            }
            using (var dialog = new OpenFileDialog { Title = Title, InitialDirectory = InitialDirectory })
            {
                return Result(dialog.ShowDialog(), dialog.FileName);
            }
        }

        private CommonFileDialogResult Result(DialogResult result, string chosen)
        {
            if (result != DialogResult.OK)
            {
                return CommonFileDialogResult.Cancel;
            }
            FileName = chosen;
            return CommonFileDialogResult.Ok;
        }
    }
}
