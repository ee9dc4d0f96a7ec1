/*
 * Answers configuration questions for each purpose. It builds the report tree, checks the purpose
 * filter, and returns a report's own entry or its subreport entries, all looked up by report name.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ReportViewerUI.Configuration {
    public interface IConfigService {
        TreeNodeCollection GetTreeNodeCollectionOfPurpose(string purposeName, TreeNodeCollection treeNodeCollection);

        bool isReportInFilterOfPurpose(string purpose, string reportName);

        IEnumerable<ReportConfigInfos> GetSubReportsOfReport(string purpose, string reportName);

        ReportConfigInfos GetSelectedReportConfigInfo(string purpose, string reportName);
    }
}
