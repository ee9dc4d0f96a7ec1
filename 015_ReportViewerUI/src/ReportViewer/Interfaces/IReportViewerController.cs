/*
 * Drives the viewer window. It holds the loaded reports and the selected one, and fills a WinForms
 * tree with the report structure for the current purpose. It maps tree nodes back to reports and
 * subreport entries, and tracks which subreports are enabled. It also loads a clicked report and
 * handles its data sources.
 */
using ReportViewerUI.Configuration;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ReportViewer.Interfaces {
    public interface IReportViewerController {
        List<ICrystalReportDocument> Reports { get; set; }

        ICrystalReportDocument SelectedReport { get; set; }

        bool ShowReportViewerUi { get; set; }

        void OpenBoardSelectorIfSwitchboardReport();

        void SetReportStructure(TreeNodeCollection treeNodes);

        ICrystalReportDocument GetReport(TreeNode selectedTreeNode);

        List<ReportConfigInfos> GetSubReportsFromTreeNode(TreeNode selectedTreeNode);

        bool IsNodeReportEnabled(TreeNode treeNode);

        void UpdateEnabledSubreports(Dictionary<ReportConfigInfos, bool> dic);

        Dictionary<ReportConfigInfos, bool> GetEnabledSubreportNames();

        string GetDescriptionOfSelectedReportOrSubReport();

        string Purpose { get; set; }

        void LoadReport(ICrystalReportDocument clickedReport);

        void HandleDataSourcesOfCurrentReport();

        void Dispose();
    }
}
