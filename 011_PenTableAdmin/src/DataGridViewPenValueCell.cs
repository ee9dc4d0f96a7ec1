using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace PenTableAdmin
{
    /* ------------------------------------------------------------------------ */
    /** Generic DataGridView cell for pen value control.
     * 
     * DataGridView is a table using cells for each element.
     * DataGridViewCell is a base class for the these cells, this class is implementing
     * a cell with a pen value feature.
     * 
     * The cell is used with a custom pen value control. */

    class DataGridViewPenValueCell<PenValue, PenValueControl> : DataGridViewCell
        where PenValueControl : ListViews.PenValueListView<PenValue>, new()
    {
        /* -------------------------------------------------------------------- */
        /** Custom pen value control if the cell is edited */
        protected PenValueControl m_control;
        /** Pen value table */
        public List<PenValue> m_valueTable { get; set; }
        /** Selected pen value from control */
        protected PenValue m_selected;

        /* -------------------------------------------------------------------- */
        /** General cell constructor */
        public DataGridViewPenValueCell()
        {
        }

        /** Construct cell with a pen value list */
        public DataGridViewPenValueCell(List<PenValue> table)
        {
            m_valueTable = table;
        }

        /* -------------------------------------------------------------------- */
        /** Clone cell */
        public override object Clone()
        {
            // base.Clone copies only the base cell state, so the editing control, value table and
            // selection are copied by hand here; the clone shares the same table and control
            // instances.
            var result = base.Clone() as DataGridViewPenValueCell<PenValue, PenValueControl>;
            if (result != null)
            {
                result.m_control = m_control;
                result.m_valueTable = m_valueTable;
                result.m_selected = m_selected;
            }
            
            return result;
        }

        /* -------------------------------------------------------------------- */
        /** Initialize the editing control for this cell */
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            // The grid keeps one editing control per edit type and reuses it across cells, so
            // state left from the previous cell is cleared before use.
            m_control = DataGridView.EditingControl as PenValueControl;
            if (m_control != null)
            {
                m_control.m_item = null;
                m_control.SelectedItems.Clear();
                // The control hands its Tag back as the formatted value when the grid commits.
                m_control.Tag = initialFormattedValue;

                try
                {
                    // The list is filled only the first time the shared control is used; later
                    // cells of the same column reuse that list and ignore their own m_valueTable.
                    if (m_control.m_valueTable == null)
                    {
                        m_control.m_valueTable = m_valueTable;
                        // Localization is only reachable through the parent PenTableDataGridView;
                        // hosted anywhere else, the list keeps its table but is never built.
                        if (DataGridView.Parent is PenTableDataGridView)
                            m_control.BuildList(((PenTableDataGridView)DataGridView.Parent).Localization);
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("Runtime exception" + e.ToString());
                }
            }

            // Runs even when the cast failed, so an editing control of another type makes
            // m_control null here and this throws.
            m_control.BringToFront();
        }

        /* -------------------------------------------------------------------- */
        /** Set position and size of edit control 
         * 
         * The edit control used is the <PenValue>ListView with list of already
         * created pen values or a "new" option. */

        public override void PositionEditingControl(bool setLocation, bool setSize, Rectangle cellBounds, Rectangle cellClip, DataGridViewCellStyle cellStyle, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded, bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
        {
            // The drop-down is 100 pixels wider than the cell and 250 high, e.g. a 120 wide cell
            // gives a 220 x 250 list.
            var size = new System.Drawing.Size(cellBounds.Width + 100, 250);
            // Adjust cellbounds to ListView size.
            var location = new System.Drawing.Point(cellBounds.Location.X, cellBounds.Location.Y + cellBounds.Height);

            // Relocate, if the list does not fit on the visible area.
            if (location.Y + size.Height > DataGridView.TopLevelControl.ClientSize.Height)
                location.Y -= size.Height + cellBounds.Height;
            // Without this check the widened list would extend past the right edge of the form's
            // client area.
            if (location.X + size.Width > DataGridView.TopLevelControl.ClientSize.Width)
                location.X -= 100;

            var bounds = new Rectangle(location, size);

            // The computed rectangle is passed as both bounds and clip so the base class sizes the
            // control to the full list rather than the cell.
            base.PositionEditingControl(setLocation, setSize, bounds, bounds, cellStyle, singleVerticalBorderAdded, singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow);

            // Slightly adjust control location inside DataGridView (under Mono the control stays
            // in the grid, where the base position is already right).
            if (m_control != null && m_control.Parent != DataGridView)
            {
                // The location is relative to the grid, so the offsets of the grid and its
                // grandparent are added because the control is hosted on the top level form.
                location.Offset(DataGridView.Parent.Parent.Location);
                location.Offset(DataGridView.Location);
                m_control.Location = location;
            }
        }

        /* -------------------------------------------------------------------- */
        /** See DataGridViewCell documentation */
        public override Type EditType
        {
            get
            {
                return typeof(PenValueControl);
            }
        }

        /** See DataGridViewCell documentation */
        public override Type ValueType
        {
            get
            {
                // Cell values are stored as Guids identifying a pen value, not as the value
                // itself.
                return typeof(Guid);
            }
        }

        /** See DataGridViewCell documentation */
        public override Type FormattedValueType
        {
            get
            {
                return typeof(Guid);
            }
        }

        /* -------------------------------------------------------------------- */
        /** Detach the editing control from this cell */
        public override void DetachEditingControl()
        {
            DataGridView dataGridView = this.DataGridView;
            if (dataGridView == null || dataGridView.EditingControl == null)
            {
                // Detaching without a grid or an editing control is treated as a usage error
                // instead of being passed to the base class.
                throw new InvalidOperationException("Cell is detached or its grid has no editing control.");
            }
            base.DetachEditingControl();
            // Mono's grid leaves the editing control shown after the edit; it shows it again on the next.
            if (m_control != null && m_control.Parent == dataGridView)
                m_control.Visible = false;
        }

        /* -------------------------------------------------------------------- */
        /** Event for clicked cell */
        protected override void OnClick(DataGridViewCellEventArgs e)
        {
            /* Start edit mode on click */
            DataGridView.BeginEdit(false);

            base.OnClick(e);
        }

        /* -------------------------------------------------------------------- */
        /** Method for painting the cell */
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // The formatted value is cleared and the content foreground left out so the base paint
            // draws no text (Mono's would read the cell's unset Style there); the cell content
            // comes only from vPaint.
            formattedValue = null;

            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);

            /* Paint background */
            if ((paintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
            {
                SolidBrush brush;
                if ((elementState & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
                    brush = new SolidBrush(cellStyle.SelectionBackColor);
                else
                    brush = new SolidBrush(cellStyle.BackColor);

                graphics.FillRectangle(brush, cellBounds);
                // Brushes are created per paint call, so each one is disposed here to avoid
                // leaking GDI handles.
                brush.Dispose();
            }

            if ((paintParts & DataGridViewPaintParts.Border) == DataGridViewPaintParts.Border)
                PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);

            // Drawn on every paint regardless of paintParts, so the content shows even when only
            // the border is repainted.
            vPaint(graphics, cellBounds, cellStyle);
        }


        /* -------------------------------------------------------------------- */
        /** Method for painting the edit value */
        protected virtual void vPaint(Graphics graphics, Rectangle cellBounds, DataGridViewCellStyle cellStyle)
        {
            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Center;

            // Always shows the localized DEFAULT text; derived cells override this to draw the
            // actual value.
            if (DataGridView.Parent is PenTableDataGridView)
                graphics.DrawString(((PenTableDataGridView)DataGridView.Parent).Localization.localize("PenTableAdmin", "DEFAULT"), cellStyle.Font, Brushes.Black, cellBounds, format);
        }
    };
}
