/*
 * Builds the grid the settings pages share: Create docks a two-column table into the page, AddRow
 * appends a label and its field, and AddButtons closes with the button row. Calls must keep that
 * order, because the table places controls in cells in the order they are added, label then field.
 */
using System.Windows.Forms;

namespace GalleTraSettingsManagedUI.Views
{
    /// <summary>
    /// The layout the general and project settings pages share: label and field rows, then the
    /// page's buttons in one row at the bottom.
    /// </summary>
    internal static class DialogLayout
    {
        public static TableLayoutPanel Create(UserControl page)
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true, Padding = new Padding(8) };
            // Labels take 40 percent of the width and fields 60.
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
            page.Controls.Add(table);
            return table;
        }

        public static T AddRow<T>(TableLayoutPanel table, string label, T field) where T : Control
        {
            field.Dock = DockStyle.Fill;
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(field);
            return field;
        }

        public static void AddButtons(TableLayoutPanel table, params Button[] buttons)
        {
            // RightToLeft puts the first button given at the right edge and each next one to its
            // left.
            var row = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            foreach (var button in buttons)
            {
                button.AutoSize = true;
                row.Controls.Add(button);
            }
            table.Controls.Add(row);
            // Spanning both columns gives the button row a whole table row to itself.
            table.SetColumnSpan(row, 2);
        }
    }
}
