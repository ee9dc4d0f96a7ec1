/*
 * List-view editor for line widths, used when a DataGridViewLineWidthCell is edited. The grid
 * drives it through IDataGridViewEditingControl. A choice confirmed by Return or double click
 * stores the single selected item in m_item and ends the edit, so the cell can take that item's
 * id. On creation it moves from the grid into the enclosing PenTablePanel. On leaving, it ends a
 * still-open edit and takes itself out of that panel.
 */
using System.Windows.Forms;
using dbtAttrLib = weldavik.bridge.attr;

namespace PenTableAdmin
{
    /// <summary>
    /// this is the overridden control that is used by the DataGridViewLineWidthColumn 
    /// </summary>
    internal class DataGridViewLineWidthControl : ListViews.LineWidthListView, IDataGridViewEditingControl
    {
        #region Properties
        /// <summary>
        /// Row the grid is editing, written through EditingControlRowIndex.
        /// </summary>
        public int m_iRowIndex { get; private set;}
        private DataGridView m_dataGridView;
        /// <summary>
        /// Becomes true when a choice is confirmed; the grid reads and resets it through
        /// EditingControlValueChanged.
        /// </summary>
        private bool         m_boValueChanged = false;
        /// <summary>
        /// Records that vSelectedElementSet has already called EndEdit, so OnLeave does not repeat
        /// it. Each new edit clears it in PrepareEditingControlForEdit.
        /// </summary>
        private bool         m_boEnded        = false;
        #endregion

        //****************************************************************
        #region IDataGridViewEditingControl Members
        public DataGridViewLineWidthControl() : base()
        {
        }

        public object GetEditingControlFormattedValue( DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public object EditingControlFormattedValue
        {
            // The grid receives the control's Tag as the formatted value, and anything assigned is
            // dropped. The selection reaches the cell through m_item.
            get { return Tag; }
            set  {}
        }

        public void ApplyCellStyleToEditingControl( DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            ForeColor = dataGridViewCellStyle.ForeColor;
            BackColor = dataGridViewCellStyle.BackColor;
        }

        public int EditingControlRowIndex
        {
            get { return m_iRowIndex;  }
            set { m_iRowIndex = value; }
        }

        public bool EditingControlWantsInputKey( Keys key, bool dataGridViewWantsInputKey)
        {
            // KeyCode strips the modifier bits before matching. Return and the navigation keys
            // always stay with the list, while Space and all other keys stay with it only when the
            // grid does not want them.
            switch (key & Keys. KeyCode)
            {
                case Keys.Return: return true;

                case Keys.Space: return !dataGridViewWantsInputKey;

                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.Home:
                case Keys.End:
                case Keys.PageDown:
                case Keys.PageUp: return true;
            }
            return !dataGridViewWantsInputKey;
        }

        public void PrepareEditingControlForEdit( bool selectAll)
        {
            m_boEnded = false;
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public DataGridView EditingControlDataGridView
        {
            get  { return m_dataGridView; }
            set  { m_dataGridView = value;  }
        }

        public bool EditingControlValueChanged
        {
            get {  return m_boValueChanged;  }
            set { m_boValueChanged = value;   }
        }

        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }
        #endregion
        //***************************************************************
        #region Overridden Methods

        protected override bool ProcessDialogKey( Keys keyData)
        {
            // Return confirms the current selection, and the key then continues through the base
            // handling.
            if( keyData == Keys.Return) vSelectedElementSet();

            return base.ProcessDialogKey( keyData);
        }

        protected override void OnDoubleClick(System.EventArgs e)
        {
            base.OnDoubleClick(e);
            vSelectedElementSet();
        }

        protected override void OnLeave( System.EventArgs e)
        {
            base.OnLeave(e);

            // Ends the edit only if the grid is still editing and no confirmed choice has already
            // ended it.
            if( m_dataGridView.IsCurrentCellInEditMode == true && !m_boEnded) m_dataGridView.EndEdit();

            PenTablePanel panel = Parent as PenTablePanel;
            if( panel != null)
            {
                panel.Controls.Remove( this);
           }
        }

        protected override void OnCreateControl()
        {
            // The list is moved out of the grid's own Controls into the PenTablePanel, so it is
            // not clipped to the grid, and brought to the front of that panel. Without a panel or
            // a grid, nothing moves.
            PenTablePanel panel = TopLevelControl as PenTablePanel;

            if( panel != null && m_dataGridView != null)
            {
                panel.Controls.Add( this);
                m_dataGridView.Controls.Remove( this);

                BringToFront();
            }
            base.OnCreateControl();
        }
        #endregion
        //******************************************************************
        #region Private Methods

        private void vSelectedElementSet()
        {
            m_boValueChanged = true;
            // With zero or several selected items, m_item keeps its previous value.
            if( SelectedItems.Count == 1) m_item = SelectedItems[ 0];

            m_boEnded = true;
            // EndEdit leads the grid to call the cell's DetachEditingControl, which reads m_item.
            // m_boEnded is already set, so OnLeave will not end the edit again.
            m_dataGridView.EndEdit();
        }
        #endregion
    }
}
