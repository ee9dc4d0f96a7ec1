/*
 * Lists line widths as rows whose preview cell shows the width in millimetres as text, followed by
 * a black line drawn with a pen ten pixels wide per millimetre. BuildList adds one row per
 * m_valueTable entry after the base's DEFAULT row and keeps each value in the row's Tag. The
 * sorter orders rows by that width, with rows that have no value first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Bricscad.ApplicationServices;
using Teigha.DatabaseServices;
using Teigha.Runtime;
using weldavik.CAD.Graphics;
using HostMgd.EditorInput;

using WELDAVIK.Lib;
using bdefAdmin = weldavik.bridge.definition.Admin;
using battrValue = weldavik.bridge.attr.LineWidthValue;


namespace PenTableAdmin.ListViews
{
    class LineWidthListView : PenValueListView<battrValue>
    {
        #region Construction

        public LineWidthListView()
            : base()
        {
            // Orders rows numerically by width rather than by text, so 2 comes before 10 even
            // though "10" would sort first as a string.
            this.ListViewItemSorter = new LineWidthListViewSorter();
        }

        /// <summary>
        /// re-implement Override to populate view with appropriate selections from valueTable
        /// </summary>
        public override void BuildList(weldavik.bridge.ILocalization localization)
        {
            base.BuildList(localization);
            foreach (battrValue value in m_valueTable)
            {
                // each line width has a name, preview item, width
                ListViewItem item = new ListViewItem();
                item.Tag = value;
                // As in the line-type view, column 0 is the preview column, so this text shows
                // only on rows drawn by the system; vDrawPreview writes its own formatted width.
                item.Text = value.dLineWidth().ToString();
                item.SubItems.Add(""); // update this in vDrawPreview
                Items.Add(item);
            }

            Sorting = SortOrder.Ascending;
        }

        #endregion

        #region Overrides

        protected override void vDrawPreview(DrawListViewSubItemEventArgs e)
        {
            battrValue value = e.Item.Tag as battrValue;
            if (value != null)
            {
                Pen p = new Pen(Brushes.Black);
                // line width specified in mm, multiply value by 10 to get fake pixel values
                p.Width = (float)(value.dLineWidth() * 10);

                // draw number text and then line
                string str = value.dLineWidth().ToString("F3");
                // With "F3", 0.25 is shown as "0.250 mm", always with three decimals.
                str += " mm";
                Rectangle rect = e.Bounds;
                e.Graphics.DrawString(str, Font, Brushes.Black, rect);
                // The line starts 60 pixels in, past the label, and fills the rest of the cell.
                rect.X += 60;
                rect.Width -= 60;
                Point pnt1 = new Point(rect.X, rect.Y + rect.Height / 2);
                Point pnt2 = new Point(rect.X + rect.Width, rect.Y + rect.Height / 2);
                e.Graphics.DrawLine(p, pnt1, pnt2);

            }
            else
                e.DrawDefault = true;
        }

        #endregion

        #region Inner classes

        private class LineWidthListViewSorter : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                ListViewItem itemX = x as ListViewItem;
                ListViewItem itemY = y as ListViewItem;
                battrValue xValue = itemX.Tag as battrValue;
                battrValue yValue = itemY.Tag as battrValue;

                // Rows without a value, such as the DEFAULT row, come first.
                if (xValue == null) return -1;
                if (yValue == null) return 1;

                double r = xValue.dLineWidth() - yValue.dLineWidth();
                // Only the sign of the difference is returned, so close widths such as 0.25 and
                // 0.35 give -1 rather than a truncated 0.
                return r < 0 ? -1 : r > 0 ? 1 : 0;
            }

        }
        #endregion

    }
}
