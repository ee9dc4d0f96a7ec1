/*
 * Fills one headerless two-column ListView with label and value rows for different kinds of
 * object. Each Show method joins fixed rows with GeometryRows and AttributeRows into one sequence
 * and passes it to Show, which replaces all earlier rows. Geometry ids become texts through
 * DrcResources, while attribute labels pass through unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace GalleTraCommon.TerObjects
{
    /// <summary>
    /// Lists an object's data as label and value rows: geometry labels are resource ids, attribute
    /// labels are shown as they come.
    /// </summary>
    public class TerObjectListView : UserControl
    {
        private readonly DrcResources drcResources;
        private readonly ListView listView;

        public TerObjectListView(DrcResources drcResources)
        {
            this.drcResources = drcResources;
            listView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.None, Name = "rows" };
            listView.Columns.Add("", 200);
            listView.Columns.Add("", 280);
            Controls.Add(listView);
        }

        /// <summary>
        /// An applayer object: its applayer, geometry and attributes.
        /// </summary>
        public void ShowTerObject(TerObject terObject)
        {
            // The applayer row comes first, then geometry, then attributes; one geometry and two
            // attribute properties give four rows.
            Show(new[] { Row(ResourceLabels.ApplayerLabel, terObject.Applayer) }.Concat(GeometryRows(terObject)).Concat(AttributeRows(terObject)));
        }

        /// <summary>
        /// The geometry of a registration before it is stored.
        /// </summary>
        public void ShowSummaryTerObject(TerObject terObject)
        {
            Show(GeometryRows(terObject));
        }

        public void ShowRoadObject(Road road)
        {
            // The model row comes before geometry; roads get no attribute rows.
            Show(new[] { Row(ResourceLabels.ModelLabel, road.ModelName) }.Concat(GeometryRows(road)));
        }

        /// <summary>
        /// Any other object: the kind's title with the description, then what geometry and
        /// attributes it has.
        /// </summary>
        public void ShowGenericObject(TerObject terObject, string title)
        {
            // The title is used as the label as it is given, without a resource lookup.
            Show(new[] { new KeyValuePair<string, string>(title, terObject.Description) }.Concat(GeometryRows(terObject)).Concat(AttributeRows(terObject)));
        }

        public void ShowDxfGeoObject(DxfGeoObject terObject)
        {
            ShowDescribedAttributes(terObject);
        }

        public void ShowIfcProductObject(IfcProductObject terObject)
        {
            ShowDescribedAttributes(terObject);
        }

        /// <summary>
        /// The description row comes first, then the attributes; these objects get no geometry
        /// rows.
        /// </summary>
        private void ShowDescribedAttributes(TerObject terObject)
        {
            Show(new[] { Row(ResourceLabels.DescriptionLabel, terObject.Description) }.Concat(AttributeRows(terObject)));
        }

        private KeyValuePair<string, string> Row(ResourceLabels label, string value)
        {
            return new KeyValuePair<string, string>(drcResources.GetString((uint)label), value);
        }

        private IEnumerable<KeyValuePair<string, string>> GeometryRows(TerObject terObject)
        {
            // A null Geometry list gives no rows instead of an exception; an id with no text shows
            // as "#" and the id.
            return (terObject.Geometry ?? new List<TerObject.Property<uint, string>>())
                .Select(p => new KeyValuePair<string, string>(drcResources.GetString(p.Label), p.Value));
        }

        private static IEnumerable<KeyValuePair<string, string>> AttributeRows(TerObject terObject)
        {
            // Static because it needs no resource lookup; a null Attributes list gives no rows.
            return (terObject.Attributes ?? new List<TerObject.Property<string, string>>())
                .Select(p => new KeyValuePair<string, string>(p.Label, p.Value));
        }

        private void Show(IEnumerable<KeyValuePair<string, string>> rows)
        {
            // The rows are built lazily, so the Select lambdas, including the GetString lookups,
            // run inside this loop. BeginUpdate and EndUpdate keep the list from redrawing once
            // per added row.
            listView.BeginUpdate();
            listView.Items.Clear();
            foreach (var row in rows)
            {
                // A null value is shown as an empty cell.
                listView.Items.Add(new ListViewItem(new[] { row.Key, row.Value ?? "" }));
            }
            listView.EndUpdate();
        }
    }
}
