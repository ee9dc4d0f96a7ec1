using System.Windows.Forms;

namespace TerCldapi.UI
{
    /// <summary>
    /// A check box column whose header holds a check box too: clicking it checks or unchecks every
    /// row that is not read-only.
    /// </summary>
    public class DataGridViewColumnWithCheckBoxHeader : DataGridViewCheckBoxColumn
    {
        public DataGridViewColumnWithCheckBoxHeader()
        {
            var header = new DataGridViewCheckBoxHeaderCell();
            header.OnCheckBoxClicked += CheckAll;
            HeaderCell = header;
        }

        private void CheckAll(int columnIndex, bool state)
        {
            if (DataGridView == null)
            {
                return;
            }
            DataGridView.EndEdit();
            foreach (DataGridViewRow row in DataGridView.Rows)
            {
                if (!row.ReadOnly)
                {
                    row.Cells[columnIndex].Value = state;
                }
            }
        }
    }
}
