/*
 * Grid cell that keeps a ColourValue's Guid id in Value and edits it through a
 * DataGridViewAlphaControl list. InitializeEditingControl marks the list item that matches the
 * current id. DetachEditingControl copies the chosen item's id back into Value. vPaint resolves
 * the id against the value table on each paint and draws the alpha as a percentage beside a colour
 * swatch.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using weldavik.bridge.attr;

namespace PenTableAdmin
{
    internal class DataGridViewAlphaCell : DataGridViewPenValueCell<ColourValue, DataGridViewAlphaControl>
    {
        public DataGridViewAlphaCell()
        { }

        public DataGridViewAlphaCell( System.Collections.Generic.List<ColourValue> table ):base( table )
        {  }
        public   override  void InitializeEditingControl(
              Int32 rowIndex, 
		      Object initialFormattedValue, 
	  	      DataGridViewCellStyle  dataGridViewCellStyle)
        {
            base.InitializeEditingControl( rowIndex, initialFormattedValue, dataGridViewCellStyle);

            // Runs only when the base has supplied a control and a value is already selected.
            // Value must then hold a boxed Guid, because the cast below throws otherwise. The
            // first item whose tagged value has the same id becomes m_control.m_item.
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
        
        public override void DetachEditingControl()
        {
            base.DetachEditingControl();

            DataGridViewAlphaControl control =  DataGridView.EditingControl as DataGridViewAlphaControl;
            if( control != null) 
            {
                if( control.m_item != null )
                {
                    // The item's Tag is the ColourValue. A Tag of any other type yields null here,
                    // and the cell's Value then becomes the empty Guid.
                    m_selected = control.m_item.Tag as ColourValue;

                      if( m_selected != default( ColourValue))  Value = m_selected.id();
                       else                                     Value = default( System.Guid);
                }
                control.EditingControlFormattedValue = string.Empty;
            }
         }
        
        override protected  void vPaint( Graphics graphics, Rectangle cellBounds, DataGridViewCellStyle cellStyle)
        {
            // When Value or the table is null, the lookup is skipped and m_selected keeps its
            // earlier value. An id with no match makes Find return null, which sends painting to
            // the base vPaint.
            if( Value != null && m_valueTable != null)  m_selected = m_valueTable.Find( colour => colour.id() == ( System.Guid) Value);

            if( m_selected != default( ColourValue))
            {
                // Integer arithmetic truncates here. An alpha of 128 gives 12800 / 255 = 50, so
                // the text reads 50%; 255 gives 100 and 0 gives 0.
                int    percent = m_selected.iAlpha() * 100 / 255;
                string str     = percent.ToString();

                str    += "%";

                Rectangle  rect;
  
                rect = cellBounds;

                StringFormat format = new StringFormat();
                format.LineAlignment= StringAlignment.Center;

                graphics.DrawString( str, cellStyle.Font, Brushes.Black, rect, format);

                // The swatch starts 40 pixels right of the cell edge, which leaves that strip for
                // the percentage text drawn above.
                cellBounds.X += 40;
                cellBounds.Width -= 40;

                // The brush carries the alpha as well, so a low alpha lets the cell background
                // show through the swatch.
                SolidBrush brush  = new SolidBrush( Color.FromArgb( m_selected.iAlpha(), m_selected.iRed(), m_selected.iGreen(), m_selected.iBlue()));

                rect = cellBounds;
                // The swatch is inset by a tenth of the height at the top, and its height is cut
                // to 80%. A 22-pixel cell gives Y + 2 and a height of 17.
                rect.Y +=( int)( rect.Height * 0.1);
                rect.Height = ( int)( rect.Height * 0.8);

                graphics.FillRectangle( brush, rect);
            }
            else   base.vPaint(  graphics,  cellBounds,  cellStyle);
        }
    }
}
