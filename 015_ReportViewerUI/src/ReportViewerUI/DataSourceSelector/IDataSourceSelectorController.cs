/*
 * Feeds the data-source picker dialog its title, column headers and distribution-board rows, and
 * runs the step after OK.
 */
using ReportViewerUI.UI;

namespace ReportViewerUI.DataSourceSelector {
    public interface IDataSourceSelectorController {
        IDataSourceSelectorUi UI { get; set; }

        string GetFormText();

        string[] GetColumnHeaders();

        DistributionBoardDTO[] GetListViewContent();

        void DoAfterOkClick();
    }
}
