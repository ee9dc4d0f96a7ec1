using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PenTableAdmin
{
    /* ------------------------------------------------------------------------ */
    /** Generic control widget for editing cells in pen value list */

    class DataGridViewPenValueControl<ValueTableListView> : Panel, IDataGridViewEditingControl
        where ValueTableListView : ListView, new()
    {
        /* -------------------------------------------------------------------- */
        private DataGridView m_dataGridView;
        private bool m_boValueChanged = false;

        /** List with pen values */
        public ValueTableListView m_listView;

        /** Row index in DataGridView */
        public int m_iRowIndex { get; private set; }

        /** Ugly solution to handle "Selected" value */
        private bool m_boEnded = false;

        /* -------------------------------------------------------------------- */
        /** Initialize pen value widget */
        public DataGridViewPenValueControl()
        {
            m_listView = new ValueTableListView();
            m_listView.MouseDoubleClick += m_listView_MouseDoubleClick;
            
            this.Controls.Add(m_listView);
            this.LostFocus += DataGridViewPenValueControl_LostFocus;
            this.GotFocus += DataGridViewPenValueControl_GotFocus;
            this.ControlRemoved += DataGridViewPenValueControl_ControlRemoved;
        }

        /* -------------------------------------------------------------------- */
        /* Functions for IDataGridViewEditingControl interface */

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        /**  Value for interface */
        public object EditingControlFormattedValue
        {
            // The formatted value is carried in Tag, which the list view code is expected to set;
            // the setter ignores writes so the grid cannot overwrite it.
            get { return Tag; }
            set  {  }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            // The cast cannot yield null here and keeps the style applied to the inner list, not
            // to the hosting panel.
            var listView = (ListView)m_listView;
            if (listView != null)
            {
                listView.Font = dataGridViewCellStyle.Font;
                listView.ForeColor = dataGridViewCellStyle.ForeColor;
                listView.BackColor = dataGridViewCellStyle.BackColor;
            }
        }

        public int EditingControlRowIndex
        {
            get { return m_iRowIndex; }
            set { m_iRowIndex = value; }
        }

        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            switch (key & Keys.KeyCode)
            {
                // Navigation keys are handled by the list.
                case Keys.Return:
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageDown:
                case Keys.PageUp:
                    // Consume the key.
                    return true;
            }

            // Any other key goes to the grid only if the grid asks for it; the list receives the
            // rest.
            return !dataGridViewWantsInputKey;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            m_boEnded = false;
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public DataGridView EditingControlDataGridView
        {
            get {  return m_dataGridView; }
            set  {  m_dataGridView = value;  }
        }

        public bool EditingControlValueChanged
        {
            get {  return m_boValueChanged; }
            set {  m_boValueChanged = value; }
        }
        
        public Cursor EditingPanelCursor
        {
            get { return Cursor; }
        }

        /* -------------------------------------------------------------------- */
        /** LOST_FOCUS UNUSED */
        private void DataGridViewPenValueControl_LostFocus(object sender, EventArgs e)
        { }

        private void DataGridViewPenValueControl_GotFocus(object sender, EventArgs e)
        { }

        private void DataGridViewPenValueControl_ControlRemoved(object sender, EventArgs e)
        { }

        /** Custom event when value is changed by double click on list */
        private void m_listView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            /* Use member selected value and set the edit control value */
            vSelectedElementSet();
        }

        /* -------------------------------------------------------------------- */
        /** Size of cell changed, resize edit control */
        protected override void OnSizeChanged(EventArgs e)
        {
            if (m_listView != null)
                m_listView.Size = new System.Drawing.Size(Size.Width, Size.Height);
        }

        /* -------------------------------------------------------------------- */
        /** Key pressed, perform action */
        protected override bool ProcessDialogKey(Keys keyData)
        {
            /* On return, use member selected value and set the edit control value */
            if (keyData == Keys.Return)
                vSelectedElementSet();

            /* Pass events from DataGridView to control */
            return base.ProcessDialogKey(keyData);
        }

        /* -------------------------------------------------------------------- */
        /** Cursor out of cell, revert to parent layer */
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

            // m_boEnded stops a second EndEdit when a selection has already ended the edit through
            // vSelectedElementSet.
            if (m_dataGridView.IsCurrentCellInEditMode && m_boEnded == false)
                m_dataGridView.EndEdit();

            var penValuePanel = Parent as PenTablePanel;
            if (penValuePanel != null)
            {
                // Selection is cleared only while the control is hosted on the pen table form, so
                // no stale highlight remains after leaving.
                m_dataGridView.ClearSelection();
            }

            m_dataGridView.BringToFront();
        }

        /* -------------------------------------------------------------------- */
        /** Register control for event when loaded */
        protected override void OnCreateControl()
        {
            /* Find top level control, this will be the app+panel, and give a handle
             * for the edit control */

            var tpp = TopLevelControl as PenTablePanel;
            if (tpp != null)
            {
                // The control is moved onto the top level form so the drop-down can draw outside
                // the grid's bounds; PositionEditingControl relies on this when it offsets the
                // location.
                tpp.Controls.Add(this);
                this.BringToFront();
            }

            base.OnCreateControl();
        }

        /* -------------------------------------------------------------------- */
        /** Perform action when user selecting a list item.
         * Use member selected value and set the edit control value */
        private void vSelectedElementSet()
        {
            // The value is flagged as changed before EndEdit so the grid commits the new value
            // instead of discarding it.
            m_boValueChanged = true;
            m_boEnded = true;
            /* Changing the cell value -> was written to control return row->
             * do nothing because this will change the selected values! */
            m_dataGridView.EndEdit();
        }
    }
}
