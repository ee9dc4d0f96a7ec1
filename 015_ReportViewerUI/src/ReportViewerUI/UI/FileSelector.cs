/*
 * Shows a save file dialog that opens in the project directory when one is set, and returns the
 * chosen path.
 */
using System.Windows.Forms;
using ReportViewerUI.Services.Interfaces;

namespace ReportViewerUI.UI
{
    public class FileSelector : IFileSelector
    {
        private IDirectoriesService m_directories;

        public FileSelector(IDirectoriesService directories)
        {
            m_directories = directories;
        }

        public string GetFileSavePath(string filter, string dialogTitle)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Filter = filter,
                Title = dialogTitle
            };

            // When the project directory is null or blank, no start folder is set and the dialog
            // uses its default location.
            if (!string.IsNullOrWhiteSpace(m_directories.ProjectDirectory))
            {
                saveFileDialog.InitialDirectory = m_directories.ProjectDirectory;
            }

            // The result of ShowDialog is not checked, so the method returns FileName as it stands
            // after the dialog closes.
            saveFileDialog.ShowDialog();

            return saveFileDialog.FileName;
        }
    }
}
