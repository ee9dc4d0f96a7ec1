using System;
using System.Drawing;
using System.Windows.Forms;

namespace TerCldapi.UI
{
    /// <summary>
    /// The module's grid: typed reads of cell values, check box columns read and set by row, rows
    /// made read-only (grayed), and columns shaded white and gray in turn.
    /// </summary>
    public class TerGridView : DataGridView
    {
        private static readonly Color GrayColumn = Color.FromArgb(242, 242, 242);

        public string GetStringValueFromCell(DataGridViewRow row, int columnIndex)
        {
            return row.Cells[columnIndex].Value?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// The cell's value as an int; 0 when it holds none.
        /// </summary>
        public int GetIntValueFromCell(DataGridViewRow row, int columnIndex)
        {
            object value = row.Cells[columnIndex].Value;
            return value == null ? 0 : Convert.ToInt32(value);
        }

        public bool GetCellCheckState(int rowIndex, int columnIndex)
        {
            return GetCellCheckState(Rows[rowIndex], columnIndex);
        }

        /// <summary>
        /// True when the check box cell is checked, also while it is being edited.
        /// </summary>
        public bool GetCellCheckState(DataGridViewRow row, int columnIndex)
        {
            var cell = row.Cells[columnIndex];
            object value = cell.IsInEditMode ? cell.EditedFormattedValue : cell.Value;
            return value is bool b ? b : value is CheckState state && state == CheckState.Checked;
        }

        public void SetCellCheckState(DataGridViewRow row, int columnIndex, bool state)
        {
            if (!row.ReadOnly)
            {
                row.Cells[columnIndex].Value = state;
            }
        }

        public DataGridViewColumnHeaderCell GetColumnHeaderCell(int columnIndex)
        {
            return Columns[columnIndex].HeaderCell;
        }

        /// <summary>
        /// A read-only row can't be checked and shows gray text.
        /// </summary>
        public void SetRowReadOrWrite(int rowIndex, bool readOnly)
        {
            var row = Rows[rowIndex];
            row.ReadOnly = readOnly;
            row.DefaultCellStyle.ForeColor = readOnly ? SystemColors.GrayText : Color.Empty;
        }

        /// <summary>
        /// Every other visible column gets a light gray background.
        /// </summary>
        public void SetColumnsWhiteAndGray()
        {
            int visible = 0;
            foreach (DataGridViewColumn column in Columns)
            {
                if (column.Visible)
                {
                    column.DefaultCellStyle.BackColor = visible++ % 2 == 0 ? Color.White : GrayColumn;
                }
            }
        }
    }
}
