/*
 * Shows colour values in a two-column owner-drawn list: the first column holds a name looked up
 * from the panel's definition admin and the second a filled swatch painted in vDrawPreview.
 * BuildList first lets the base add the untagged DEFAULT row, then adds one row per entry of
 * m_valueTable and keeps the value in the row's Tag. Both the preview painter and the sorter read
 * that Tag back. The sorter orders colours by hue, then saturation, then brightness, and places
 * rows without a value first.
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
using battrValue = weldavik.bridge.attr.ColourValue;


namespace PenTableAdmin.ListViews
{
    public class ColourListView : PenValueListView<battrValue>
    {
        #region Construction

        public ColourListView()
            : base()
        {
            // Installs the hue-based comparer so the ListView orders rows with it rather than by
            // their text.
            this.ListViewItemSorter = new ColourListViewSorter();
        }

        /// <summary>
        /// re-implement Override to populate view with appropriate selections from valueTable
        /// </summary>
        public override void BuildList(weldavik.bridge.ILocalization localization)
        {
            base.BuildList(localization);
            // Expects the view to sit inside a PenTablePanel when the list is built, because admin
            // is used without a null check to reach its definition admin.
            PenTablePanel admin = this.TopLevelControl as PenTablePanel;
            bdefAdmin dAdmin = admin.m_definitionAdmin;
            foreach (battrValue value in this.m_valueTable)
            {
                // each colour has a name and preview item
                ListViewItem item = new ListViewItem();
                item.Tag = value;
                if (dAdmin != null)
                {
                    // find name through values table
                    weldavik.bridge.definition.Item dItem = dAdmin.itemGet("colour", value.id().ToString("D"));
                    if (dItem != null)
                        item.Text = dItem.Name;
                }
                item.SubItems.Add(""); // update this in vDrawPreview
                Items.Add(item);
            }

            Sorting = SortOrder.None;
        }
        #endregion
        #region Overrides

        /// <summary>
        /// Returning 1 makes the base constructor insert a Name column ahead of Preview, and makes
        /// the base draw handler pass only column 1 to vDrawPreview.
        /// </summary>
        protected override int iPreviewColumn()
        {
            return 1;
        }

        protected override void vDrawPreview(DrawListViewSubItemEventArgs e)
        {
            battrValue value = e.Item.Tag as battrValue;
            // Rows without a colour value, such as the DEFAULT row whose Tag is null, fall back to
            // system drawing.
            if (value != null)
            {
                SolidBrush brush = new SolidBrush(
                    Color.FromArgb(value.iAlpha(), value.iRed(), value.iGreen(), value.iBlue()));
                // make preview 80% height of list view column and centre vertically
                Rectangle rect = e.Bounds;
                // Example: a 20-pixel-high cell gives a 16-pixel swatch starting 2 pixels down,
                // leaving 2 pixels free at top and bottom.
                rect.Y += (int)(rect.Height * 0.1);
                rect.Height = (int)(rect.Height * 0.8);

                e.Graphics.FillRectangle(brush, rect);

            }
            else
                e.DrawDefault = true;
        }

        #endregion

        #region Inner classes

        private class ColourListViewSorter : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                ListViewItem itemX = x as ListViewItem;
                ListViewItem itemY = y as ListViewItem;
                battrValue xValue = itemX.Tag as battrValue;
                battrValue yValue = itemY.Tag as battrValue;


                // A row without a colour value, which is what the DEFAULT row carries, sorts
                // before any colour.
                if (xValue == null) return -1;
                if (yValue == null) return 1;

                Color colX = Color.FromArgb(xValue.iAlpha(), xValue.iRed(), xValue.iGreen(), xValue.iBlue());
                Color colY = Color.FromArgb(yValue.iAlpha(), yValue.iRed(), yValue.iGreen(), yValue.iBlue());

                // Ties on hue are broken by saturation and then brightness, all taken from
                // System.Drawing.Color's HSL accessors; e.g. pure red (hue 0) precedes pure green
                // (hue 120), and two colours differing only in brightness put the darker first.
                if (colX.GetHue() < colY.GetHue() || 
                    (colX.GetHue() == colY.GetHue() && colX.GetSaturation() < colY.GetSaturation()) ||
                    (colX.GetHue() == colY.GetHue() && colX.GetSaturation() == colY.GetSaturation() && 
                    colX.GetBrightness() < colY.GetBrightness()))
                    return -1;
                else if (colX.GetHue() == colY.GetHue() && colX.GetSaturation() == colY.GetSaturation() && 
                    colX.GetBrightness() == colY.GetBrightness())
                    return 0;
                else
                    return 1;

            }

        }
        #endregion

    }
}
