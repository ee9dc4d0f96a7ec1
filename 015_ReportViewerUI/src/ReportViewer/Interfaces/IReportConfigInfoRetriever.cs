/*
 * Returns the configuration entry of one report for a given purpose.
 */
using ReportViewerUI.Configuration;

namespace ReportViewer.Interfaces {
    public interface IReportConfigInfoRetriever {
        ReportConfigInfos GetReportConfigInfoOfReport(string configFile, string reportName, string purpose);
    }
}
