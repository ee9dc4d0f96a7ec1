using System;
using System.Linq;
using System.Windows.Forms;
using ReportViewerUI.DataSourceSelector;
using ReportViewerUI.Services;

namespace ReportViewerUI.UI
{
    /// <summary>
    /// Lists the distribution boards with the controller's columns; OK hands the selected boards' ids
    /// (the first column) to the controller before the dialog closes.
    /// </summary>
    public partial class DataSourceSelectorUi : Form, IDataSourceSelectorUi
    {
        private readonly DataSourceSelectorController m_controller;
        private readonly ListViewColumnSorter m_columnSorter = new ListViewColumnSorter();

        public DataSourceSelectorUi(DataSourceSelectorController controller, ILocalizationService resourceManager)
        {
            InitializeComponent();
            m_controller = controller;
            Text = m_controller.GetFormText();
            foreach (var header in m_controller.GetColumnHeaders())
            {
                m_lvBoards.Columns.Add(header, 150);
            }
            m_lvBoards.ListViewItemSorter = m_columnSorter;
            resourceManager.PopulateControlTexts(this);
        }

        public string[] GetSelectedItemText()
        {
            return m_lvBoards.SelectedItems.Cast<ListViewItem>().Select(item => item.Text).ToArray();
        }

        /// <summary>
        /// The boards are read each time the dialog is shown, so a module that never shows it reads no files.
        /// </summary>
        private void DataSourceSelectorUi_Load(object sender, EventArgs e)
        {
            m_lvBoards.Items.Clear();
            m_lvBoards.Items.AddRange(m_controller.GetListViewContent().Select(board => new ListViewItem(board.ToArray())).ToArray());
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            m_controller.DoAfterOkClick();
            DialogResult = DialogResult.OK;
        }

        private void LvBoards_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // A click on the sorted column reverses the order; another column sorts ascending.
            if (e.Column == m_columnSorter.SortColumn && m_columnSorter.Order == SortOrder.Ascending)
            {
                m_columnSorter.Order = SortOrder.Descending;
            }
            else
            {
                m_columnSorter.SortColumn = e.Column;
                m_columnSorter.Order = SortOrder.Ascending;
            }
            m_lvBoards.Sort();
        }
    }
}
