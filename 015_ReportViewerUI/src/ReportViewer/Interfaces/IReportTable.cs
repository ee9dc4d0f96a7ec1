/*
 * Describes a data table a report reads, and whether its source is text or XML.
 */
namespace ReportViewer.Interfaces {
    public interface IReportTable {
        string Name { get; }
        string FileName { get; }
        bool IsRessourceTable { get; }
        ReportTableDataSourceType Type { get; }
        string ReportFileToLoad { get; }
    }

    public enum ReportTableDataSourceType { txt, xml }
}
