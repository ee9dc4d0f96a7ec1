/*
 * Feeds a selection dialog with its title text, three column headers and one row per distribution
 * board found by the text-file reader. After OK, it hands the selected item texts to the reader,
 * which treats them as board ids for export. UI must be assigned before DoAfterOkClick runs.
 */
using System.Windows.Forms;
using ReportViewerUI.UI;


namespace ReportViewerUI.DataSourceSelector
{
    public class DataSourceSelectorController : IDataSourceSelectorController
    {
        private IElpTextFileReader m_elpTextFileReader;


        public IDataSourceSelectorUi UI { get; set; }

        public DataSourceSelectorController(IElpTextFileReader elpTextFileReader)
        {
            m_elpTextFileReader = elpTextFileReader;
        }

        public string GetFormText()
        {
            return "DATASOURCESELECTORUITEXT";
        }

        public string[] GetColumnHeaders()
        {
            // The header order matches DistributionBoardDTO.ToArray: Id, Name, Description.
            return new string[]
            {
                "NUMBER",
                "NAME",
                "DESCRIPTION"
            };
        }

        public DistributionBoardDTO[] GetListViewContent()
        {
            return m_elpTextFileReader.GetDistributionBoardInfos();
        }

        public void DoAfterOkClick()
        {
            // Throws NullReferenceException if UI was never assigned.
            m_elpTextFileReader.ExportSelectedDistributionBoards(UI.GetSelectedItemText());
        }
    }
}
