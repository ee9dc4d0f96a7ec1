/*
 * Grid cell that holds a LineTypeValue's Guid id as its Value and draws that line type as a sample
 * line across the cell. InitializeEditingControl selects the list item whose tagged value matches
 * the id. DetachEditingControl turns the list's chosen item back into an id. vPaint resolves the
 * id through the shared table every time the cell paints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using weldavik.bridge.attr;
using Pen = System.Drawing.Pen;

namespace PenTableAdmin
{
    /// <summary>
    /// This is the overridden grid view , set to findthe dropdown item item from the value field
    /// </summary>
    internal class DataGridViewLineTypeCell : DataGridViewPenValueCell<LineTypeValue, DataGridViewLineTypeControl>
    {
        public DataGridViewLineTypeCell() : base()
        { }

        public DataGridViewLineTypeCell( System.Collections.Generic.List<LineTypeValue> table ) : base( table )
        {  }
        #region Cell Overrides
        public   override  void InitializeEditingControl(
              Int32 rowIndex, 
		      Object initialFormattedValue, 
	  	      DataGridViewCellStyle  dataGridViewCellStyle)
        {
            base.InitializeEditingControl(  rowIndex,  initialFormattedValue,  dataGridViewCellStyle);

            // Runs only when both the control and a selected value exist. Value must be a boxed
            // Guid for the comparison, and the search stops at the first matching item.
            if( m_control  != null     && 
                m_selected != null     && 
                m_selected != default( LineTypeValue))
            {
                foreach( ListViewItem item in m_control.Items)
                {
                    if( item.Tag != null && ( ( LineTypeValue) item.Tag).id() == ( System.Guid) Value)
                    {
                        m_control.m_item = item;
                        break;
                    }
                }
            }
        }
        
        public override void DetachEditingControl()
        {
            base.DetachEditingControl();

            DataGridViewLineTypeControl control =  DataGridView.EditingControl as DataGridViewLineTypeControl;
            if( control != null) 
            {
                if( control.m_item != null)
                {
                    // If the chosen item's Tag is not a LineTypeValue, m_selected is null and
                    // Value falls back to the empty Guid.
                    m_selected = control.m_item.Tag as LineTypeValue;

                      if( m_selected != default( LineTypeValue))  Value = m_selected.id();
                       else                                     Value = default( System.Guid);
                } 
                control.EditingControlFormattedValue = string.Empty;
            }
        }
        #endregion
        //************************************************************
        #region Overridden methods
    
        override protected  void  vPaint( Graphics graphics, Rectangle cellBounds, DataGridViewCellStyle cellStyle)
        {
            // An unknown id makes Find return null, so the base vPaint draws the cell. With a null
            // Value or table, the lookup is skipped and the last m_selected is reused.
            if( Value != null && m_valueTable != null)  m_selected = m_valueTable.Find( lineType => lineType.id() == ( System.Guid) Value);

            if( m_selected != default( LineTypeValue))
            {
                Pen  pen = new Pen( Brushes.Black);

                // A zero pattern length keeps the pen solid. Otherwise the pattern's entries
                // become the GDI+ dash pattern, whose lengths are multiples of the pen width,
                // which is 1 pixel here.
                if( m_selected.iPatternLength() != 0)
                {
                     var pattern = m_selected.pattern();

                    pen.DashPattern = pattern.ToArray();
                }
  
                Rectangle rectangle = cellBounds;

                // The line runs along the vertical middle and stops two pixels short of the right
                // edge. For a cell at (0, 0) sized 100 by 21, it runs from (0, 10) to (98, 10).
                Point p1 = new Point( rectangle.X, rectangle.Y + rectangle.Height  / 2);
                Point p2 = new Point( rectangle.X + rectangle.Width -2, rectangle.Y + rectangle.Height  / 2);

                graphics.DrawLine( pen, p1, p2);
            }
            else   base.vPaint(  graphics,  cellBounds,  cellStyle);
        }
        #endregion
    }
}
