/*
 * Asks for a save path, given a file filter and a dialog title.
 */
namespace ReportViewerUI.UI {
    public interface IFileSelector {
        string GetFileSavePath(string filter, string dialogTitle);
    }
}
