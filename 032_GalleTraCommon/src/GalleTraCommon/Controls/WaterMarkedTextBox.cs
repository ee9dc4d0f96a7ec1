/*
 * Shows the hint as a child Label laid over the text box's client area, one pixel in from its
 * edges. The label's text and colour are the hint's text and colour. Size changes resize the
 * label, and text and focus changes call UpdateWaterMark to show or hide it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalleTraCommon
{
    /// <summary>
    /// A text box that shows a hint in its own colour while it is empty and not focused.
    /// </summary>
    public class WaterMarkedTextBox : TextBox
    {
        /// <summary>
        /// The Window back colour covers the empty text box behind the label; Location (1,1) and
        /// the size set in OnResize leave a one-pixel margin.
        /// </summary>
        private readonly Label waterMark = new Label { AutoSize = false, Location = new Point(1, 1), BackColor = SystemColors.Window };

        public WaterMarkedTextBox()
        {
            Controls.Add(waterMark);
            // The label takes clicks meant for the box, so it passes the focus on; OnGotFocus then
            // hides it.
            waterMark.Click += (s, e) => Focus();
        }

        public string WaterMarkText
        {
            get { return waterMark.Text; }
            set { waterMark.Text = value; }
        }

        public Color WaterMarkColor
        {
            get { return waterMark.ForeColor; }
            set { waterMark.ForeColor = value; }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Two pixels smaller than the client area, floored at 0 so a tiny box never gets a
            // negative size; a 120×20 client gives 118×18.
            waterMark.Size = new Size(Math.Max(ClientSize.Width - 2, 0), Math.Max(ClientSize.Height - 2, 0));
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            UpdateWaterMark();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            UpdateWaterMark();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            UpdateWaterMark();
        }

        private void UpdateWaterMark()
        {
            waterMark.Visible = TextLength == 0 && !Focused;
        }
    }
}
