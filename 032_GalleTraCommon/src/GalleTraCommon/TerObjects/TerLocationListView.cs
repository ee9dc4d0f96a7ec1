/*
 * Shows the locate tab as a headerless, two-column ListView of label and value rows, with labels
 * looked up through DrcResources. ShowDistances rebuilds the rows from an object's Distances.
 * ShowRoadObject does the same, then puts the road's model name on top. Each call replaces the
 * rows of the call before.
 */
using System.Windows.Forms;

namespace GalleTraCommon.TerObjects
{
    /// <summary>
    /// The locate tab: where the user stands relative to the selected object.
    /// </summary>
    public class TerLocationListView : UserControl
    {
        private readonly DrcResources drcResources;
        private readonly ListView listView;

        public TerLocationListView(DrcResources drcResources)
        {
            this.drcResources = drcResources;
            listView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.None, Name = "rows" };
            listView.Columns.Add("", 200);
            listView.Columns.Add("", 280);
            Controls.Add(listView);
        }

        public void ShowRoadObject(Road road)
        {
            ShowDistances(road);
            // Inserted at index 0 after ShowDistances has cleared and refilled the list, so the
            // model row comes first. It is added even when the road has no distances, and a null
            // ModelName gives an empty value.
            listView.Items.Insert(0, new ListViewItem(new[] { drcResources.GetString((uint)ResourceLabels.ModelLabel), road.ModelName ?? "" }));
        }

        /// <summary>
        /// Rows only for the distances the host sent.
        /// </summary>
        public void ShowDistances(TerObject terObject)
        {
            // Clearing first means an object without distances leaves an empty list, not the
            // previous object's rows.
            listView.Items.Clear();
            var distances = terObject.Distances;
            if (distances == null)
                return;
            Add(ResourceLabels.HorizontalDistanceLabel, distances.horizontal);
            Add(ResourceLabels.VerticalDistanceLabel, distances.vertical);
            Add(ResourceLabels.StationLabel, distances.station);
            Add(ResourceLabels.OffsetLabel, distances.offset);
        }

        private void Add(ResourceLabels label, string value)
        {
            // A null distance adds no row, so the number of rows ranges from 0 to 4.
            if (value != null)
                listView.Items.Add(new ListViewItem(new[] { drcResources.GetString((uint)label), value }));
        }
    }
}
