/*
 * Shows one grid row per pen of a TableAdmin: a name text column, then colour, alpha, line width
 * and line type columns whose cells hold value ids. Cell edits are written back to the pens, and
 * names go through the TableAdmin. SetLocalization has to be called before vFillList, because
 * vFillList localizes the column headers through it. Each row keeps its Pen in Tag, and editing,
 * deletion and the context menu's new entry all rely on that tag and on the fixed column
 * positions. Edits flag a hosting PenTablePanel for repaint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using weldavik.bridge.attr;
using Pen = weldavik.bridge.attr.Pen;

namespace PenTableAdmin
{
    public partial class PenTableDataGridView : UserControl
    {
        /// <summary>
        /// Set only through SetLocalization, and null until then.
        /// </summary>
        internal weldavik.bridge.ILocalization Localization { get; private set; }
        /// <summary>
        /// Kept from the last vFillList call that had a non-null admin; the edit handler and the
        /// menu handlers use it, so a list must have been filled first.
        /// </summary>
        private TableAdmin m_admin;

        public PenTableDataGridView()
        {
            InitializeComponent();

            // Edits are written back cell by cell once editing ends, and data errors go to the
            // handler below instead of the grid's own error dialog.
            m_dataGridView.CellEndEdit += m_dataGridView_CellEndEdit;
            m_dataGridView.DataError += m_dataGridView_DataError;
        }

        public void SetLocalization(weldavik.bridge.ILocalization localization)
        {
            Localization = localization;
            // Overwrites the NEW and DELETE texts set in InitializeComponent.
            newToolStripMenuItem.Text = Localization.localize("PenTableAdmin", "NEW");
            m_deleteToolStripMenuItem.Text = Localization.localize("PenTableAdmin", "DELETE");
        }

        public void vFillList(TableAdmin admin)
        {
            // A null admin, or one whose tables are not all loaded according to boIsValid, leaves
            // the grid as it was.
            if (admin != null)
            {
                m_admin = admin;
                DataGridViewColumn column;
                if (m_admin.boIsValid())
                {
                    m_dataGridView.Columns.Clear();
                    m_dataGridView.Rows.Clear();
                    // Column order matters: vFillRow reads cells by index 0 to 4, and CellEndEdit
                    // treats column 0 as the name.
                    column = new DataGridViewTextBoxColumn();
                    column.HeaderText = Localization.localize("PenTableAdmin", "TITLE");
                    column.ReadOnly = false;
                    m_dataGridView.Columns.Add(column);
                    DataGridViewColourColumn columnColor = new DataGridViewColourColumn(m_admin.colourTable);
                    columnColor.HeaderText = Localization.localize("PenTableAdmin", "COLOUR");
                    m_dataGridView.Columns.Add(columnColor);
                    DataGridViewAlphaColumn columnAlpha = new DataGridViewAlphaColumn(m_admin.alphaTable);
                    columnAlpha.HeaderText = Localization.localize("PenTableAdmin", "ALPHA");
                    m_dataGridView.Columns.Add(columnAlpha);
                    DataGridViewLineWidthColumn columnWidth = new DataGridViewLineWidthColumn(m_admin.lineWidthTable);
                    columnWidth.HeaderText = Localization.localize("PenTableAdmin", "LINE_WIDTH");
                    m_dataGridView.Columns.Add(columnWidth);
                    DataGridViewLineTypeColumn columnLine = new DataGridViewLineTypeColumn(m_admin.lineTypeTable);
                    columnLine.HeaderText = Localization.localize("PenTableAdmin", "LINE_TYPE");
                    m_dataGridView.Columns.Add(columnLine);

                    if (m_admin.penTable.Count != 0)
                    {
                        // Setting RowCount creates all rows at once; they are then filled in table
                        // order, so row i holds pen i until the sort below. A null pen leaves its
                        // row without a Tag, so edits and deletion skip that row.
                        m_dataGridView.RowCount = m_admin.penTable.Count;
                        int rowIndex = 0;
                        foreach (Pen pen in m_admin.penTable)
                        {
                            DataGridViewRow row = m_dataGridView.Rows[rowIndex];
                            if (row != null && pen != null)
                                vFillRow(pen, row);
                            else
                                MessageBox.Show("Pen is null");
                            rowIndex++;
                        }

                        // Sorting by the name column happens only after every row has its values.
                        m_dataGridView.Sort(m_dataGridView.Columns[0], ListSortDirection.Ascending);
                    }
                }
            }
        }

        private void m_dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void m_dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // The written value comes from CurrentCell, the cell just edited, and that cell's type
            // decides which pen property changes.
            DataGridViewRow row = m_dataGridView.Rows[e.RowIndex];
            if(row != null)
            {
                Pen penRef = row.Tag as Pen;
                if(penRef != null)
                {
                    DataGridViewCell cell = m_dataGridView.CurrentCell;
                    // Names go through TableAdmin into the definition store, keyed by the pen id,
                    // while the colour, alpha, width and type ids are set on the Pen itself from
                    // the cell value as a Guid.
                    if (e.ColumnIndex == 0 && cell is DataGridViewTextBoxCell)
                        m_admin.vPenNameSet(penRef, (string)cell.Value);
                    else if (cell is DataGridViewAlphaCell)
                        penRef.vAlphaIdSet((Guid)cell.Value);
                    else if (cell is DataGridViewColourCell)
                        penRef.vColIdSet((Guid)cell.Value);
                    else if (cell is DataGridViewLineWidthCell)
                        penRef.vLwIdSet((Guid)cell.Value);
                    else if (cell is DataGridViewLineTypeCell)
                        penRef.vLtIdSet((Guid)cell.Value);
                }
                // The repaint flag is set even when the row carries no Pen.
                if (Parent is PenTablePanel)
                    ((PenTablePanel)Parent).m_boNeedRepaint = true;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Masking keeps only the key code, so Delete pressed with any modifier also deletes
            // the selected rows.
            switch(e.KeyCode & Keys.KeyCode)
            {
                case Keys.Delete:
                    vDeleteEntries();
                    break;
            }
        }

        private void m_contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Deletion works on SelectedRows, so selecting the whole row of each selected cell
            // lets the DELETE item act on rows the user only partly selected.
            if (m_dataGridView.SelectedCells.Count > 0)
            {
                foreach (DataGridViewCell cell in m_dataGridView.SelectedCells)
                    m_dataGridView.Rows[cell.RowIndex].Selected = true;
            }
        }

        private void m_newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The new pen goes in as the last row without re-sorting, and is then selected and
            // scrolled into view.
            Pen penNew = m_admin.penAddNew();
            vAddNewPenEntry(penNew);
        }

        private void m_deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            vDeleteEntries();
        }

        private void vFillRow(Pen pen, DataGridViewRow row)
        {
            // The Tag links the row to its pen for later edits and deletion.
            row.Tag = pen;
            DataGridViewTextBoxCell nameCell = row.Cells[0] as DataGridViewTextBoxCell;
            if(nameCell != null)
            {
                nameCell.Value = m_admin.sPenNameGet(pen);
                // sPenNameGet returns an empty string rather than null when there is no name, so
                // this fallback applies only when a stored item has a null name.
                if(nameCell.Value == null)
                    nameCell.Value = pen.sName();
            }
            DataGridViewColourCell colourCell = row.Cells[1] as DataGridViewColourCell;
            if (colourCell != null)
            {
                // Each value cell gets the matching admin table along with the pen's id for that
                // property.
                colourCell.m_valueTable = m_admin.colourTable;
                colourCell.Value = pen.colId();
            }
            DataGridViewAlphaCell alphaCell = row.Cells[2] as DataGridViewAlphaCell;
            if (alphaCell != null)
            {
                alphaCell.m_valueTable = m_admin.alphaTable;
                alphaCell.Value = pen.alphaId();
            }
            DataGridViewLineWidthCell widthCell = row.Cells[3] as DataGridViewLineWidthCell;
            if (widthCell != null)
            {
                widthCell.m_valueTable = m_admin.lineWidthTable;
                widthCell.Value = pen.lwId();
            }
            DataGridViewLineTypeCell typeCell = row.Cells[4] as DataGridViewLineTypeCell;
            if (typeCell != null)
            {
                typeCell.m_valueTable = m_admin.lineTypeTable;
                typeCell.Value = pen.ltId();
            }
        }

        private void vDeleteEntries()
        {
            foreach ( DataGridViewRow row in m_dataGridView.SelectedRows)
            {
                if(row.Tag is Pen)
                {
                    // The pen leaves penTable and the grid only when the admin reports it deleted
                    // from the store; otherwise the row stays.
                    if (m_admin.boPenDelete(((Pen)row.Tag).id()))
                    {
                        m_admin.penTable.Remove((Pen)row.Tag);
                        m_dataGridView.Rows.RemoveAt(row.Index);
                    }
                }
            }
            m_dataGridView.ClearSelection();
        }

        private void vAddNewPenEntry(Pen pen)
        {
            // Rows.Add returns the index of the appended row.
            int index = m_dataGridView.Rows.Add();
            DataGridViewRow row = m_dataGridView.Rows[index];
            vFillRow(pen, row);
            // Only the new row ends up selected.
            m_dataGridView.ClearSelection();
            row.Selected = true;
            m_dataGridView.FirstDisplayedScrollingRowIndex = row.Index;
        }

        private void m_dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // These formatting and parsing context combinations return with no message, and with a
            // DataError handler attached the grid neither throws nor shows its own dialog for
            // them.
            if (e.Context == (DataGridViewDataErrorContexts.Formatting | DataGridViewDataErrorContexts.Display))
                return;
            if (e.Context == (DataGridViewDataErrorContexts.Formatting | DataGridViewDataErrorContexts.PreferredSize))
                return;
            if (e.Context == DataGridViewDataErrorContexts.Formatting)
                return;
            if (e.Context == (DataGridViewDataErrorContexts.Parsing | DataGridViewDataErrorContexts.Commit))
                return;
            if (e.Context == (DataGridViewDataErrorContexts.Parsing | DataGridViewDataErrorContexts.Commit | DataGridViewDataErrorContexts.CurrentCellChange))
                return;
            if (e.Context == (DataGridViewDataErrorContexts.Parsing | DataGridViewDataErrorContexts.Commit | DataGridViewDataErrorContexts.LeaveControl))
                return;
            // Any other context shows a message box; flag combinations not matched above reach the
            // last branch, which prints the context text.
            if (e.Context == DataGridViewDataErrorContexts.Display)
                MessageBox.Show("Display error");
            else if (e.Context == DataGridViewDataErrorContexts.Commit)
                MessageBox.Show("Commit error");
            else if (e.Context == DataGridViewDataErrorContexts.CurrentCellChange)
                MessageBox.Show("Cell change");
            else if (e.Context == DataGridViewDataErrorContexts.Parsing)
                MessageBox.Show("parsing error");
            else if (e.Context == DataGridViewDataErrorContexts.LeaveControl)
                MessageBox.Show("leave control error");
            else
                MessageBox.Show("Error happened " + e.Context.ToString());

            // Only a ConstraintException marks the row and the cell with error text and explicitly
            // clears ThrowException.
            if (e.Exception is ConstraintException)
            {
                DataGridView view = (DataGridView)sender;
                view.Rows[e.RowIndex].ErrorText = "an error";
                view.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = "an error";
                e.ThrowException = false;
            }
        }
    }
}
