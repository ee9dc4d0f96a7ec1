/*
 * List-view editor used by DataGridViewLineTypeCell. The grid reaches it through
 * IDataGridViewEditingControl. Return or a double click puts the single selected item into m_item,
 * flags the edit as ended and calls EndEdit, after which the cell reads m_item.Tag. It moves
 * itself into the enclosing PenTablePanel when created. When focus leaves, it first ends the edit
 * if the grid is still editing, then removes itself from the panel.
 */
using System.Windows.Forms;
using weldavik.bridge.attr;

namespace PenTableAdmin
{
    /// <summary>
    /// This is the overridden control for the LineTypeGridViewCell editor that is used to display the values
    /// </summary>
    internal class DataGridViewLineTypeControl: ListViews.LineTypeListView, IDataGridViewEditingControl
    {
        #region Properties
        /// <summary>
        /// Row index the grid assigns through EditingControlRowIndex. Only this class, including
        /// that property, writes it.
        /// </summary>
        public int m_iRowIndex { get; private set;}
        private DataGridView m_dataGridView;
        private bool         m_boValueChanged = false;
        /// <summary>
        /// Set by vSelectedElementSet and cleared by PrepareEditingControlForEdit, so each edit
        /// session starts unconfirmed and OnLeave knows whether EndEdit has already been called.
        /// </summary>
        private bool         m_boEnded        = false;
        #endregion
        //**********************************************************
        #region IDataGridViewEditingControl Members

        public DataGridViewLineTypeControl() 
        {
        }

        public object GetEditingControlFormattedValue( DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public object EditingControlFormattedValue
        {
            // Tag is handed to the grid as the formatted value, and the setter keeps nothing. The
            // chosen line type reaches the cell through m_item.
            get { return Tag; }
            set  {  }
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
            // Return and the arrow, Home, End and page keys are always kept by the list for moving
            // and confirming. Space and any other key are kept only when the grid does not claim
            // them.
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
            get {  return m_boValueChanged;  }
            set { m_boValueChanged = value;   }
        }

        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }
        #endregion
        //**********************************************************
        #region Overridden methods

        protected override bool ProcessDialogKey( Keys keyData)
        {
            // Return is treated as a confirmed choice before the base class handles the key.
            if( keyData == Keys.Return) vSelectedElementSet();

            return base.ProcessDialogKey( keyData);
        }

        protected override  void OnDoubleClick(System.EventArgs e)
        {
            base.OnDoubleClick(e);
            vSelectedElementSet();
        }

        protected override void OnLeave( System.EventArgs e)
        {
            base.OnLeave(e);

            // EndEdit is called only while the grid is still in edit mode and no confirmed choice
            // has ended the edit. So leaving after the edit closed elsewhere does nothing here.
            if( m_dataGridView.IsCurrentCellInEditMode == true && !m_boEnded) m_dataGridView.EndEdit();
             
            // Undoes the re-parenting done in OnCreateControl.
            PenTablePanel panel = Parent as PenTablePanel;
            if( panel != null)
            {
                panel.Controls.Remove( this);
            }
          }

        protected override void OnCreateControl()
        {
            // Placing the list in the top-level PenTablePanel rather than inside the grid keeps it
            // from being clipped to the grid. BringToFront lifts it over the panel's other
            // children.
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
        //**********************************************************
        #region Private Methods

        private void vSelectedElementSet()
        {
            m_boValueChanged = true;

            // Several selected items, or none, leave m_item as it was.
            if( SelectedItems.Count == 1) m_item = SelectedItems[0];
            m_boEnded = true;

            // EndEdit takes the grid out of edit mode, which leads to the cell's
            // DetachEditingControl reading m_item.
            m_dataGridView.EndEdit();
        }
        #endregion
    }
}
