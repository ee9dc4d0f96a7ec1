/*
 * Starts the viewer from start parameters and shows the reports, returning a flag.
 */
using ReportViewer;

namespace ReportViewerUI {
    public interface IReportViewerModule {
        void Initialize(IStartParameters parameter);

        bool ShowReports();
    }
}
