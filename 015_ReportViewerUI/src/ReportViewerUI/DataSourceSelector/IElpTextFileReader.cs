/*
 * Lists distribution-board records and exports the boards whose ids are given.
 */
namespace ReportViewerUI.DataSourceSelector {
    public interface IElpTextFileReader {
        DistributionBoardDTO[] GetDistributionBoardInfos();

        void ExportSelectedDistributionBoards(string[] ids);
    }
}
