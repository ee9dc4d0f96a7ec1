/*
 * Lists each ColourValue of the inherited value table as one row, with the alpha as a number in
 * the first column and an empty second sub-item. The drawing step fills that sub-item with a
 * percentage label and a coloured swatch. Each row keeps its ColourValue in Tag, and both the
 * drawing step and the nested comparer read it back from there.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using weldavik.bridge.attr;
using System.Drawing;
using System.Collections;

namespace PenTableAdmin.ListViews
{
    class AlphaListView : PenValueListView<ColourValue>
    {
        public AlphaListView()
        {
            // The comparer is set before any items exist, so every later sort of the list goes
            // through it.
            ListViewItemSorter = new AlphaListViewSorter();
        }

        public override void BuildList(weldavik.bridge.ILocalization localization)
        {
            base.BuildList(localization);
            foreach(ColourValue alpha in m_valueTable)
            {
                ListViewItem item = new ListViewItem();
                item.Tag = alpha;
                item.Text = alpha.iAlpha().ToString();
                item.SubItems.Add("");
                Items.Add(item);
            }

            // This is set only after all items are added, so the items are ordered once by the
            // comparer.
            Sorting = SortOrder.Ascending;
        }

        protected override void vDrawPreview(DrawListViewSubItemEventArgs e)
        {
            ColourValue alpha = e.Item.Tag as ColourValue;
            if (alpha != null)
            {
                // Integer arithmetic truncates, so alpha 128 gives 12800 / 255 = 50, and 255 gives
                // 100.
                int iAlphaPercent = alpha.iAlpha() * 100 / 255;
                string sAlpha = iAlphaPercent.ToString();
                sAlpha += "%";
                Rectangle rectBounds = e.Bounds;
                e.Graphics.DrawString(sAlpha, this.Font, Brushes.Black, rectBounds);
                // The swatch starts 60 pixels right of the label and is 80% of the row height,
                // inset by 10% from the top; for a 20-pixel row that is Y+2 and 16 high.
                rectBounds.X += 60;
                rectBounds.Width -= 60;
                SolidBrush color = new SolidBrush(Color.FromArgb(alpha.iAlpha(), alpha.iRed(), alpha.iGreen(), alpha.iBlue()));
                Rectangle rectBounds2 = rectBounds;
                rectBounds2.Y += (int)(rectBounds2.Height * 0.1);
                rectBounds2.Height = (int)(rectBounds2.Height * 0.8);
                e.Graphics.FillRectangle(color, rectBounds2);
            }
            else
            {
                // Rows whose Tag is not a ColourValue are left to the list's own drawing.
                e.DrawDefault = true;
            }
        }

        class AlphaListViewSorter : IComparer
        {
            public int Compare(object x, object y)
            {
                ListViewItem itemX = x as ListViewItem;
                ListViewItem itemY = y as ListViewItem;
                ColourValue alphaX = itemX.Tag as ColourValue;
                ColourValue alphaY = itemY.Tag as ColourValue;
                // Higher alpha sorts first, and an item without a ColourValue tag sorts before any
                // other.
                if (alphaX == null)
                    return -1;
                if (alphaY == null)
                    return 1;

                return alphaY.iAlpha() - alphaX.iAlpha();
            }
        }
    }
}
