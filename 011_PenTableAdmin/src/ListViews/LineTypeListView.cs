/*
 * Lists line types with the value's id as row text and, as the preview, a one-pixel black line
 * dashed by the value's pattern. BuildList adds one row per m_valueTable entry after the base's
 * DEFAULT row and keeps each value in the row's Tag for the painter and the sorter. The sorter
 * puts rows without a value first and orders the rest by the number of pattern entries, then by
 * the total of those entries.
 */
using System;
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
using battrValue = weldavik.bridge.attr.LineTypeValue;

namespace PenTableAdmin.ListViews
{
    class LineTypeListView : PenValueListView<battrValue>
    {
        #region Construction

        public LineTypeListView()
            : base()
        {
            // Rows are ordered by dash pattern rather than by their id text.
            this.ListViewItemSorter = new LineTypeListViewSorter();
        }

        /// <summary>
        /// re-implement Override to populate view with appropriate selections from valueTable
        /// </summary>
        public override void BuildList(weldavik.bridge.ILocalization localization)
        {
            base.BuildList(localization);
            foreach (battrValue value in this.m_valueTable)
            {
                // each lineType has a name, preview item, pattern
                ListViewItem item = new ListViewItem();
                item.Tag = value;
                // Column 0 is the preview column in this view, so this text is not drawn for rows
                // that hold a value; vDrawPreview paints the line there instead.
                item.Text = value.id().ToString();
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
                // draw line
                Pen p = new Pen(Brushes.Black);
                // Only a non-empty pattern is assigned to DashPattern, so a value without one
                // previews as a solid line.
                if (value.iPatternLength() > 0)
                {
                    List<float> pat = value.pattern();
                    p.DashPattern = pat.ToArray();
                }
                Rectangle rect = e.Bounds;
                // The line runs the full cell width through its vertical middle; e.g. a cell at
                // Y=40 that is 17 high gives y=48 by integer division.
                Point pnt1 = new Point(rect.X, rect.Y + rect.Height / 2);
                Point pnt2 = new Point(rect.X + rect.Width, rect.Y + rect.Height / 2);
                e.Graphics.DrawLine(p, pnt1, pnt2);

            }
            else
                e.DrawDefault = true;
        }

        #endregion

        #region Inner classes

        private class LineTypeListViewSorter : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                ListViewItem itemX = x as ListViewItem;
                ListViewItem itemY = y as ListViewItem;
                battrValue xValue = itemX.Tag as battrValue;
                battrValue yValue = itemY.Tag as battrValue;

                // The DEFAULT row, which carries no value, sorts first.
                if (xValue == null) return -1;
                if (yValue == null) return 1;

                List<float> xPattern = xValue.pattern();
                List<float> yPattern = yValue.pattern();

                // An empty pattern, or one with fewer entries or (for equal entries) a smaller total
                // length, is placed first.
                int countCompare = xPattern.Count().CompareTo(yPattern.Count());
                // Example: [5,2] precedes [1,1,1,1] on count (2 < 4), while [5,2] follows [3,3] on
                // sum (7 > 6).
                if (countCompare != 0)
                    return countCompare;
                else
                    return xPattern.Sum().CompareTo(yPattern.Sum());

            }

        }
        #endregion

    }
}
