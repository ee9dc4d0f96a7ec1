/*
 * Gives a report text file's path and its fields as a jagged string array.
 */
namespace ReportViewerUI.DataSourceSelector {
    public interface IReportTxtFile {
        string Path { get; }

        string[][] GetAllFields();
    }
}
