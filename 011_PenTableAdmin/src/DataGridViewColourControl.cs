/*
 * List-view editor for DataGridViewColourCell. The grid configures it through the
 * IDataGridViewEditingControl members. The user confirms a colour with Return or a double click,
 * which stores the single selected item in m_item and calls EndEdit so the cell can copy its id.
 * While it exists, it is moved from the grid into the enclosing PenTablePanel, and it is removed
 * from that panel again when focus leaves.
 */
using System.Windows.Forms;
using weldavik.bridge.attr;

namespace PenTableAdmin
{
    /// <summary>
    /// this is the overridden control that is used by the DataGridViewColourCell, searching for
    /// the current cell value in the dropdown lis and making it the selected value
    /// </summary>
    internal class DataGridViewColourControl : ListViews.ColourListView, IDataGridViewEditingControl
    {
        #region Properties
        /// <summary>
        /// Row being edited, set by the grid through EditingControlRowIndex.
        /// </summary>
        public int        m_iRowIndex { get; private set;}
        private DataGridView m_dataGridView;
        /// <summary>
        /// Reported to the grid through EditingControlValueChanged. This class sets it to true only
        /// when a choice is confirmed.
        /// </summary>
        private bool         m_boValueChanged = false;
        /// <summary>
        /// Marks an edit already ended by vSelectedElementSet, so OnLeave skips its own EndEdit. It
        /// is reset at the start of every edit.
        /// </summary>
        private bool         m_boEnded        = false;
        #endregion

        //********************************************************************
        #region IDataGridViewEditingControl Members

        public DataGridViewColourControl() 
        {
        }

        public object GetEditingControlFormattedValue( DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public object EditingControlFormattedValue
        {
            // Returns the control's Tag and discards assignments. The picked value is passed to
            // the cell through m_item instead.
            get { return Tag; }
            set {}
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
            // Masking with KeyCode drops the Shift, Ctrl and Alt bits, so Shift+Down is treated
            // like Down. Return and the navigation keys always go to the list, while other keys go
            // to it only when the grid does not want them.
            switch (key & Keys.KeyCode)
            {
                case Keys.Return:   return true;

                case Keys.Space:    return !dataGridViewWantsInputKey;

                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.Home:
                case Keys.End:
                case Keys.PageDown:
                case Keys.PageUp:   return true;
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
            get { return m_dataGridView; }
            set { m_dataGridView = value;  }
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
        //********************************************************************
        #region Overridden Methods

        protected override bool ProcessDialogKey( Keys keyData)
        {
            // Return confirms the highlighted item before normal dialog-key processing continues.
            if( keyData == Keys.Return) vSelectedElementSet();
            return base.ProcessDialogKey(keyData);
        }

        protected override void OnDoubleClick( System.EventArgs e)
        {
            base.OnDoubleClick(e);
            vSelectedElementSet();
        }

        protected override void OnLeave( System.EventArgs e)
        {
            base.OnLeave(e);

            // An edit that a confirmed choice has not already ended is ended here, for example
            // when focus moves elsewhere.
            if( !m_boEnded) m_dataGridView.EndEdit();

            PenTablePanel panel = Parent as PenTablePanel;
            if( panel != null)
            {
                panel.Controls.Remove(this);
           }
        }

        protected override void OnCreateControl()
        {
            // Moving the list out of the grid's Controls into the PenTablePanel lets it draw
            // outside the grid's bounds. Nothing moves unless both the panel and the grid are
            // known.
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
            
            // Only a single selected item is taken; otherwise m_item keeps its earlier value.
            if( SelectedItems.Count == 1) m_item = SelectedItems[ 0];

            m_boEnded = true;

            // The flag is set before EndEdit so that OnLeave, when it runs later, does not end the
            // edit again.
            m_dataGridView.EndEdit();
        }
        #endregion
    }
}
