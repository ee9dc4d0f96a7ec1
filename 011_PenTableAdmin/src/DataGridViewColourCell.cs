/*
 * Grid cell that keeps a ColourValue's Guid id as its Value and paints the colour as a filled
 * swatch. InitializeEditingControl points the DataGridViewColourControl list at the item whose id
 * matches Value. DetachEditingControl writes the picked item's id back into Value. vPaint looks
 * the id up in the shared value table on each paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using weldavik.bridge.attr;

namespace PenTableAdmin
{
    internal class DataGridViewColourCell: DataGridViewPenValueCell<ColourValue, DataGridViewColourControl>
    {
        public DataGridViewColourCell()
        { }

        public DataGridViewColourCell( System.Collections.Generic.List<ColourValue> table ) : base( table )
        { }
        public   override  void InitializeEditingControl(
              Int32 rowIndex, 
		      Object initialFormattedValue, 
	  	      DataGridViewCellStyle  dataGridViewCellStyle)
        {
            base.InitializeEditingControl(  rowIndex,  initialFormattedValue,  dataGridViewCellStyle);

            // Skipped unless a control exists and a value is selected. Value must be a boxed Guid
            // for the cast below, and the first matching item wins.
            if( m_control  != null         && 
                m_selected != null         && 
                m_selected != default( ColourValue)) 
            {
                foreach( ListViewItem item in m_control.Items)
                {
                    if( item.Tag != null && ( ( ColourValue) item.Tag).id() == ( System.Guid) Value)
                    {
                        m_control.m_item = item;
                        break;
                    }
                }
            }
        }
        
        public override void  DetachEditingControl()
        {
            base.DetachEditingControl();

            DataGridViewColourControl control =  DataGridView.EditingControl as DataGridViewColourControl;

            if( control != null) 
            {
                if( control.m_item != null )
                {
                    // A missing Tag, or one that is not a ColourValue, makes m_selected null, so
                    // Value is reset to the empty Guid.
                    m_selected = control.m_item.Tag as ColourValue;

                      if( m_selected != default( ColourValue))  Value = m_selected.id();
                       else                                     Value = default( System.Guid);
                }
                control.EditingControlFormattedValue = string.Empty;
            }
         }
        
        override protected  void  vPaint( Graphics graphics, Rectangle cellBounds, DataGridViewCellStyle cellStyle)
        {
            // Find returns null for an unknown id, which leads to the base painting. A null Value
            // or table leaves m_selected as it was after the previous paint.
            if( Value != null && m_valueTable != null)  m_selected = m_valueTable.Find( colour => colour.id() == ( System.Guid) Value);

            if( m_selected != default( ColourValue))
            {
                Rectangle  rect;

                rect = cellBounds;

                // The swatch starts 10% of the height down, takes 80% of the height and stops one
                // pixel short of the right edge. A 100 by 20 cell gives a 99 by 16 fill starting 2
                // pixels down.
                rect.Y +=( int)( rect.Height *  0.1);
                rect.Height = ( int)( rect.Height * 0.8);
                rect.Width = rect.Width -1 ;

                SolidBrush brush  = new SolidBrush( Color.FromArgb( m_selected.iAlpha(), m_selected.iRed(), m_selected.iGreen(), m_selected.iBlue()));

                graphics.FillRectangle( brush, rect);
            }
            else   base.vPaint(  graphics,  cellBounds,  cellStyle);
        }
    }
}
