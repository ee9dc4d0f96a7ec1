/*
 * Lets a viewer window receive the controller that drives it.
 */
namespace ReportViewer.Interfaces {
    public interface IReportViewerUi {
        IReportViewerController m_controller { get; set; }
    }
}
