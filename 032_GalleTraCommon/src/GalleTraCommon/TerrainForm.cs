using System.Drawing;
using System.Windows.Forms;

namespace GalleTraCommon
{
    /// <summary>
    /// Base of the field program's dialogs: a window that sits at the right edge of the host's
    /// window, over its full height.
    /// </summary>
    public class TerrainForm : Form
    {
        /// <summary>
        /// Places the form inside the parent window given by its corners, as wide as the given
        /// percentage of the parent's width, and shows it.
        /// </summary>
        public void AttachToParentWindow(Point parentUpperLeft, Point parentBottomRight, int formWidthPercentage)
        {
            int parentWidth = parentBottomRight.X - parentUpperLeft.X;
            int width = parentWidth * formWidthPercentage / 100;
            StartPosition = FormStartPosition.Manual;
            Bounds = new Rectangle(parentBottomRight.X - width, parentUpperLeft.Y, width, parentBottomRight.Y - parentUpperLeft.Y);
            Show();
        }

        /// <summary>
        /// Dots per inch of the screen the form is on.
        /// </summary>
        public float Dpi
        {
            get
            {
                using (var graphics = CreateGraphics())
                {
                    return graphics.DpiX;
                }
            }
        }
    }
}
