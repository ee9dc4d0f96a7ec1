/*
 * List-view editor hosted by DataGridViewAlphaCell for picking a ColourValue. The grid drives it
 * through the IDataGridViewEditingControl members. Return or a double click copies the single
 * selected item into m_item, flags the edit as ended and calls EndEdit, after which the cell reads
 * m_item. On creation it moves itself from the grid's controls into an enclosing PenTablePanel. On
 * leaving, it ends any unfinished edit and removes itself from that panel.
 */
using System.Windows.Forms;
using weldavik.bridge.attr;

namespace PenTableAdmin
{
    /// <summary>
    /// this is the overridden control that is used by the DataGridViewAlphaCell, searching for
    /// the current cell value in the dropdown lis and making it the selected value
    /// </summary>
    internal class DataGridViewAlphaControl : ListViews.AlphaListView, IDataGridViewEditingControl
    {
        #region Properties
        public int        m_iRowIndex { get; private set; }
        private DataGridView m_dataGridView;
        /// <summary>
        /// Set when a choice is confirmed, and read or reset by the grid through
        /// EditingControlValueChanged.
        /// </summary>
        private bool         m_boValueChanged = false;
        /// <summary>
        /// True once vSelectedElementSet has ended the edit, so OnLeave does not call EndEdit a
        /// second time. PrepareEditingControlForEdit clears it for each new edit.
        /// </summary>
        private bool         m_boEnded        = false;
        #endregion

        //********************************************************************
        #region IDataGridViewEditingControl Members

        public DataGridViewAlphaControl() 
        {
        }

        public object GetEditingControlFormattedValue( DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public object EditingControlFormattedValue
        {
            // The formatted value is the control's Tag, and assignments are ignored. The chosen
            // value travels to the cell through m_item rather than through this property.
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

        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // Return and the navigation keys always stay with the list so it can move and confirm
            // a selection. Space and every other key go to the list only when the grid does not
            // want them.
            switch (key & Keys.KeyCode)
            {
                case Keys.Return:  return true;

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
            get  {  return m_boValueChanged;  }
            set { m_boValueChanged = value;   }
        }

        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }
        #endregion
        //********************************************************************
        #region Overridden Methods

        protected override bool ProcessDialogKey( Keys keyData)
        {
            if( keyData == Keys.Return) vSelectedElementSet();
            return base.ProcessDialogKey( keyData);
        }
        protected override void OnDoubleClick( System.EventArgs e)
        {
            base.OnDoubleClick(e);
            vSelectedElementSet();
        }

        protected override void OnLeave( System.EventArgs e)
        {
            base.OnLeave(e);

            // Leaving without a confirmed choice still ends the edit, and the cell then sees
            // m_item as it was before.
            if( !m_boEnded) m_dataGridView.EndEdit();

            // Undoes the move made in OnCreateControl when the list sits in a PenTablePanel.
            PenTablePanel panel = Parent as PenTablePanel;
            if( panel != null)
                panel.Controls.Remove(this);
        }

        protected override void OnCreateControl()
        {
            // Hosting the list in the top-level PenTablePanel instead of the grid keeps it from
            // being clipped to the grid's area, and BringToFront puts it above the panel's other
            // children. Without a panel or a grid, the list stays where the grid placed it.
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
        //********************************************************************
        #region Private Methods
        private void vSelectedElementSet()
        {
            m_boValueChanged = true;
            // With no selection or several selected items, m_item is left unchanged.
            if( SelectedItems.Count == 1) m_item = SelectedItems[0];

            m_boEnded = true;

            // EndEdit makes the grid leave edit mode, which leads to the cell's
            // DetachEditingControl reading m_item.
            m_dataGridView.EndEdit();
        }
        #endregion
    }
}
