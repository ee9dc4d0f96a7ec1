/*
 * Provides the owner-drawn, single-selection details list that the colour, line-type and
 * line-width views derive from. A subclass picks its preview column through iPreviewColumn and
 * fills rows in BuildList after this class adds the untagged DEFAULT row. It paints each preview
 * cell in vDrawPreview, which the DrawSubItem handler calls only for that column. m_valueTable
 * must be set before a subclass's BuildList runs, since the subclasses iterate it directly. Column
 * widths follow the control's width on every resize.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace PenTableAdmin.ListViews
{
    public class PenValueListView<ValueType>
    : ListView
    {
        /// <summary>
        /// Row to reselect when the control is entered; this class never assigns it, so it stays
        /// null until set from outside.
        /// </summary>
        public ListViewItem m_item;
        public List<ValueType> m_valueTable { get; set; }

        #region Construction

        public PenValueListView()
            : base()
        {
            this.Name = "PenValueListView";
            this.TabIndex = 0;
            this.View = View.Details;
            // Wiring the handlers here gives every subclass focus restoration and owner drawing
            // without handlers of its own.
            this.DrawSubItem += new DrawListViewSubItemEventHandler(PenValueListView_DrawSubItem);
            this.Enter += new EventHandler(PenValueListView_Enter);
            this.GridLines = true;
            this.HeaderStyle = ColumnHeaderStyle.None;
            this.MultiSelect = false;
            this.FullRowSelect = true;
            // draw preview is owner drawn
            this.OwnerDraw = true;
            this.BringToFront();
            Columns.Add("Preview");
            // iPreviewColumn is virtual and called during construction, so a subclass override
            // answers before that subclass's constructor body runs; the shown overrides return
            // constants, so this is unaffected. A result of 1 inserts Name before Preview.
            if (iPreviewColumn() > 0)
                Columns.Insert(0, "Name");
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (Columns.Count > 0)
            {
                // With one column it takes the width less 21 pixels; with two, a width of 300
                // gives Name 100 and Preview 300 / 3 * 2 - 20 = 180, using integer division.
                if (iPreviewColumn() == 0)
                    Columns[0].Width = this.Width - 21;
                else
                {
                    Columns[0].Width = this.Width / 3;
                    Columns[1].Width = this.Width / 3 * 2 - 20;
                }
            }

        }

        private void PenValueListView_Enter(object sender, EventArgs e)
        {
            if (m_item != null)
            {
                // Focus and selection are both set and the row is scrolled into view, so keyboard
                // input continues from the remembered row.
                m_item.Focused = true;
                m_item.Selected = true;
                m_item.EnsureVisible();
            }
        }

        void PenValueListView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (e.ColumnIndex == iPreviewColumn())
            {
                // highlight selected item with system highlight colour
                if ((e.ItemState & ListViewItemStates.Selected) != 0)
                    e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Highlight, e.Bounds);

                // The highlight is filled before the preview, so the preview paints over it and
                // the highlight stays visible only where the preview leaves the cell unpainted.
                vDrawPreview(e);
            }
            else
                e.DrawDefault = true;

            // The constructor sets FullRowSelect to true, so the focus rectangle is drawn over the
            // whole row for every sub-item.
            if (e.Item.ListView.FullRowSelect)
            {
                e.DrawFocusRectangle(e.Item.Bounds);
            }
        }

        /// <summary>
        /// Override to populate view with appropriate selections from valueTable
        /// </summary>
        public virtual void BuildList(weldavik.bridge.ILocalization localization)
        {
            // add item for 'DEFAULT' option
            // item.tag will be null cause there is no value
            ListViewItem item = new ListViewItem();
            // Without a localization object, the DEFAULT row has empty text.
            if (localization != null)
                item.Text = localization.localize("PenTableAdmin", "DEFAULT");
            Items.Add(item);
        }
        #endregion

        #region Overrides

        /// <summary>
        /// By default, column 0 holds the preview and no Name column is added.
        /// </summary>
        protected virtual int iPreviewColumn() { return 0; }

        protected virtual void vDrawPreview(DrawListViewSubItemEventArgs e)
        {

            // A swatch is filled only when the entry at the row's index is a ColourValue; for
            // other entry types the cast yields null and nothing is drawn.
            if (m_valueTable != null)
            {
                weldavik.bridge.attr.ColourValue value = m_valueTable[e.ItemIndex] as weldavik.bridge.attr.ColourValue;
                if (value != null)
                {
                    SolidBrush brush = new SolidBrush(
                        Color.FromArgb(value.iAlpha(), value.iRed(), value.iGreen(), value.iBlue()));

                    // make preview 90% height of list view column
                    Rectangle rect = e.Bounds;
                    rect.Y += (int)(rect.Height * 0.1);
                    rect.Height = (int)(rect.Height * 0.9);

                    e.Graphics.FillRectangle(brush, rect);

                }
            }
        }
        #endregion

    }
}
