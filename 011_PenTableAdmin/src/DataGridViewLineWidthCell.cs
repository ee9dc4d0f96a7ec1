/*
 * Grid cell that stores a LineWidthValue's Guid id in Value and paints the width as millimetre
 * text followed by a sample line drawn at a scaled pen width. InitializeEditingControl marks the
 * list item matching the id. DetachEditingControl copies the chosen item's id back into Value
 * before the base detach runs. vPaint finds the value in the shared table on every paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using dbtAttrLib = weldavik.bridge.attr;

namespace PenTableAdmin
{
    /// <summary>
    /// this is the overridden grid cell that will look for the entrie corresponding to the 
    /// selected cell value
    /// </summary>
    internal class DataGridViewLineWidthCell : DataGridViewPenValueCell<dbtAttrLib.LineWidthValue, DataGridViewLineWidthControl>
    {
        public DataGridViewLineWidthCell() : base()
        { }

        public DataGridViewLineWidthCell( System.Collections.Generic.List<dbtAttrLib.LineWidthValue> table ) : base( table )
        {  }
        public   override  void InitializeEditingControl(
              Int32 rowIndex, 
		      Object initialFormattedValue, 
	  	      DataGridViewCellStyle  dataGridViewCellStyle)
        {
            base.InitializeEditingControl( rowIndex, initialFormattedValue, dataGridViewCellStyle);

            // Needs both a control and a selected value. Value has to be a boxed Guid for the
            // cast, and the first item with that id becomes m_control.m_item.
            if( m_control  != null              && 
                m_selected != null              && 
                m_selected != default(  dbtAttrLib.LineWidthValue))
            {
                foreach( ListViewItem item in m_control.Items)
                {
                    if( item.Tag != null && ( ( dbtAttrLib.LineWidthValue) item.Tag).id() == ( System.Guid) Value)
                    {
                        m_control.m_item = item;
                        break;
                    }
                }
            }
        }
        
        public override void DetachEditingControl()
        {
            DataGridView view = DataGridView;
            // Detaching requires the cell to belong to a grid that still has an editing control.
            // Otherwise InvalidOperationException is thrown before Value or the base state
            // changes.
            if( view == null || view.EditingControl == null) 
            {
                throw new InvalidOperationException("Cell is detached or its grid has no editing control.");
            }

            DataGridViewLineWidthControl control =  DataGridView.EditingControl as DataGridViewLineWidthControl;
            if( control != null )  
            {
                if( control.m_item != null )
                {
                    // A Tag that is not a LineWidthValue gives null here and resets Value to the
                    // empty Guid.
                    m_selected = control.m_item.Tag as dbtAttrLib.LineWidthValue;

                     if( m_selected != default(  dbtAttrLib.LineWidthValue))  Value = m_selected.id();
                      else                                                    Value = default( System.Guid);
               }  

                control.EditingControlFormattedValue = string.Empty;
            }

            // The base detach runs last, after the selection has been read from the grid's
            // EditingControl.
            base.DetachEditingControl();
        }

        override protected  void vPaint( Graphics graphics, Rectangle cellBounds, DataGridViewCellStyle cellStyle)
        {
            // An id with no match makes Find return null, and the base vPaint is used. A null
            // Value or table keeps m_selected from the previous paint.
            if( Value != null && m_valueTable != null)  
                m_selected = m_valueTable.Find( lineWidth => lineWidth.id() == ( System.Guid) Value);

            if( m_selected != default( dbtAttrLib.LineWidthValue))
            {
                Pen       pen;
                string    txt;
                Rectangle rect;
                Point     p1, p2;
              
                pen = new Pen( Brushes.Black); 
                // The pen is ten times dLineWidth in pixels, and the text divides by ten again. A
                // width of 0.35 gives a 3.5-pixel pen and the text 0.350 mm.
                pen.Width = ( float) ( m_selected.dLineWidth() * 10);
  
                txt   = ( pen.Width/10).ToString( "F3");
                txt   = txt + " mm";

                rect  = cellBounds;

                StringFormat format = new StringFormat();
                format.LineAlignment= StringAlignment.Center;

                graphics.DrawString( txt, cellStyle.Font, Brushes.Black, rect, format);

                // The sample line starts 60 pixels in, past the text, and ends two pixels before
                // the right edge, since X + 60 + (Width - 62) = X + Width - 2.
                rect.X += 60;
                rect.Width -= 62;


                // Both points sit on the vertical middle of the cell, so the line's thickness
                // spreads evenly above and below it.
                p1 = new Point( rect.X, rect.Y + rect.Height  / 2);
                p2 = new Point( rect.X + rect.Width, rect.Y + rect.Height  / 2);

                graphics.DrawLine( pen, p1, p2);
            }
            else   
                   base.vPaint(  graphics,  cellBounds,  cellStyle);
        }
    }
}
