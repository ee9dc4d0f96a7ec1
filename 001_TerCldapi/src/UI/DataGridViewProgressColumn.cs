using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using TerCldapi.Resources;
using ValroLor;

namespace TerCldapi.UI
{
    /// <summary>
    /// Classes for a progress bar cell in winforms datagridview.
    /// Inherits DataGridViewImageColumn and DataGridViewImageCell for convenience.
    /// </summary> 
    public class DataGridViewProgressColumn : DataGridViewImageColumn
    {
        public DataGridViewProgressColumn()
        {
            CellTemplate = new DataGridViewProgressCell();
        }
    }

    /// <summary>
    /// Cell whose value is an int: 0 or more is a percentage, and -1 and -2 are the not-started and
    /// failed markers. The base image cell only draws the grid; the bar and the text are drawn
    /// here.
    /// </summary>
    class DataGridViewProgressCell : DataGridViewImageCell
    {
        public const int ProgressNotStarted = -1;
        public const int ProgressFailed = -2;

        // Used to make custom cell consistent with a DataGridViewImageCell
        static Image emptyImage;
        static DataGridViewProgressCell()
        {
            emptyImage = new Bitmap(1, 1, PixelFormat.Format32bppArgb);
        }
        public DataGridViewProgressCell()
        {
            // Cells are created from CellTemplate, so every cell in the column expects Int32
            // values.
            ValueType = typeof(Int32);
        }

        // Method required to make the Progress Cell consistent with the default Image Cell. 
        // The default Image Cell assumes an Image as a value, although the value of the Progress Cell is an int.
        protected override object GetFormattedValue(object value,
                    int rowIndex, ref DataGridViewCellStyle cellStyle,
                    System.ComponentModel.TypeConverter valueTypeConverter,
                    System.ComponentModel.TypeConverter formattedValueTypeConverter,
                    DataGridViewDataErrorContexts context)
        {
            // The same 1x1 bitmap is returned whatever the value, so the base image painting has
            // an Image but draws nothing visible.
            return emptyImage;
        }

        private string ProgressValToString(int progressVal)
        {
            if (progressVal >= 0)
            {
                return progressVal.ToString() + "%";
            }

            if (progressVal == ProgressNotStarted)
            {
                return Strings.ProgressNotStarted;
            }

            if (progressVal == ProgressFailed)
            {
                return Strings.ProgressFailed;
            }

            // Negative values other than the two markers draw no text and no bar.
            Logger.Warn(string.Format("Unexpected progress value: {0}",progressVal));
            return string.Empty;

        }

        protected override void Paint(Graphics g,
                                      Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
                                      DataGridViewElementStates cellState, object value,
                                      object formattedValue, string errorText,
                                      DataGridViewCellStyle cellStyle,
                                      DataGridViewAdvancedBorderStyle advancedBorderStyle,
                                      DataGridViewPaintParts paintParts)
        {
            try
            {
                // A null or non-int value throws here, and the catch below logs it, so the cell
                // draws nothing for that paint.
                int progressVal = (int)value;
                float percentage = ((float)progressVal / 100.0f);
                string text = ProgressValToString(progressVal);

                SolidBrush foreColorBrush = new SolidBrush(cellStyle.ForeColor);
                SolidBrush backColorBrush = new SolidBrush(Color.LightBlue);

                SizeF textSize = g.MeasureString(text, cellStyle.Font);

                PointF locationToDraw = new PointF();
                locationToDraw.X = cellBounds.X + (cellBounds.Width - textSize.Width) / 2;
                locationToDraw.Y = cellBounds.Y + (cellBounds.Height - textSize.Height) / 2;

                // Draws a rectangle in a partially darker color.
                Rectangle rect = new Rectangle();
                // Rectangle padding
                rect.X = cellBounds.X + 2;
                rect.Y = cellBounds.Y + 2;

                // At 50% in a 100 px cell the bar is 50 - 4 = 46 px wide, inset 2 px from the
                // left. Values above 100 are not clamped and draw past the cell.
                rect.Width = Convert.ToInt32((percentage * cellBounds.Width)) - 4;

                // Calculate the height of the rectangle (either based on the cell boundary and padding or percentage)
                rect.Height = cellBounds.Height - 4;


                // Draws the cell grid
                base.Paint(g, clipBounds, cellBounds,
                 rowIndex, cellState, value, formattedValue, errorText,
                 cellStyle, advancedBorderStyle, paintParts);

                //Only write the box if we have progress to write
                if (progressVal >= 0)
                {
                    // Draws the progress against a backcolor rectangle
                    g.FillRectangle(backColorBrush, rect);
                }
      
                // Draw the progress in % over the rectangle, aligned to the middle of the cell
                g.DrawString(text, cellStyle.Font, foreColorBrush, locationToDraw);
            }
            catch (Exception e)
            {
                // Paint errors are swallowed so that one bad value does not break painting of the
                // whole grid.
                Logger.Error(e.Message,e);
            }
        }
    }
}
