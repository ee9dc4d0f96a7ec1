/*
 * A form that lists map areas, filters them as the user types, and raises Navigate with the chosen
 * area. StartViewModelChanged sets the caption and attaches the form to the parent window. It then
 * builds the area array with an "All" entry first. Both the initial fill and the filter rebuild
 * the list items from that array, and each item is tagged with its JsonMapArea so the selection
 * handler can pass the object on.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using GalleTraCommon;
using GalleTraCommon.JsonMessages;

using GalleTraMapAreasManagedUI.Models;

namespace GalleTraMapAreasManagedUI.Views
{
    public class MapAreasView : TerrainForm, IMapAreasView
    {
        /// <summary>
        /// Holds the extra "All" entry at index 0, followed by the areas from the starting data. It
        /// stays null until StartViewModelChanged runs.
        /// </summary>
        private JsonMapArea[] mapAreas;
        private readonly DrcResources drcResources;

        private TabControl tabControl1;
        private TextBox rubberbandMaxDistTextBox;
        private TableLayoutPanel tableLayoutPanel1;
        private ListView listView1;
        private TabPage tabPage1;
        
        public event Navigate Navigate;

        public string ProjectId { get; set; }

        public MapAreasView(DrcResources resources)
        {
            InitializeComponent();
            InitializeControls();
            this.drcResources = resources;
            this.ProjectId = string.Empty;
        }
        #region IMapAreasView members

        public void StartViewModelChanged(StartViewModel viewModel)
        {
            this.ProjectId = viewModel.ProjectId;
            tabPage1.Text = drcResources.GetString(viewModel.Title);

            AttachToParentWindow(viewModel.ParentWindowUpperLeft, viewModel.ParrentWindowBottomRight, viewModel.FormWidthPercentage);

            // The array has one slot more than the incoming areas: for example, 3 areas give a
            // 4-element array with "All" at index 0 and the areas copied in from index 1.
            mapAreas = new JsonMapArea[viewModel.MapAreas().Length+1];
            mapAreas[0] = new JsonMapArea() { name = "All" };
            viewModel.MapAreas().CopyTo(mapAreas, 1);

            ShowListEntries();
        }

        public void StopView()
        {
            Close();
        }

        #endregion

        #region private methods

        private void InitializeComponent()
        {
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.rubberbandMaxDistTextBox = new TextBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.listView1 = new ListView();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Margin = new Padding(4);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(685, 763);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.rubberbandMaxDistTextBox);
            this.tabPage1.Controls.Add(this.tableLayoutPanel1);
            this.tabPage1.Controls.Add(this.listView1);
            this.tabPage1.Location = new Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(677, 734);
            this.tabPage1.TabIndex = 1;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // rubberbandMaxDistTextBox
            // 
            this.rubberbandMaxDistTextBox.Dock = DockStyle.Bottom;
            this.rubberbandMaxDistTextBox.Location = new Point(3, 709);
            this.rubberbandMaxDistTextBox.Margin = new Padding(4);
            this.rubberbandMaxDistTextBox.Name = "rubberbandMaxDistTextBox";
            this.rubberbandMaxDistTextBox.Size = new Size(671, 22);
            this.rubberbandMaxDistTextBox.TabIndex = 26;
            this.rubberbandMaxDistTextBox.TextChanged += new EventHandler(this.OnTextChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Location = new Point(63, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 91.88791F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new Size(0, 33);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // listView1
            // 
            this.listView1.Dock = DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new Point(3, 3);
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(671, 728);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = View.List;
            this.listView1.SelectedIndexChanged += new EventHandler(this.OnSelectedIndexChanged);
            // 
            // MapAreasView
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(685, 763);
            this.Controls.Add(this.tabControl1);
            this.Location = new Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MapAreasView";
            this.ShowIcon = false;
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.ResumeLayout(false);
        }

        private void InitializeControls()
        {
            // A width of -1 makes the list view size the column to its content.
            listView1.Columns.Add(new ColumnHeader() { Width = -1});
            listView1.Columns.Add(new ColumnHeader() { Width = -1});
            listView1.Items.Clear();
        }
        private void ShowListEntries()
        {
            this.listView1.Items.Clear();
            foreach (var m in mapAreas)
            {
                var item = new ListViewItem(m.name) { Tag = m };

                listView1.Items.Add(item);
            }
        }
        
        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count > 0)
            {
                // Only the first selected index is used, and a selection that becomes empty raises
                // nothing.
                int i = listView1.SelectedIndices[0];

                if (this.Navigate != null)
                {
                    var mapArea = (JsonMapArea)this.listView1.Items[i].Tag;
                    this.Navigate(mapArea);
                }                
            }
            
        }
        private void OnTextChanged(object sender, EventArgs e)
        {
            this.listView1.Clear();
            // Empty text keeps every area. Otherwise an area stays when its lowercased name
            // contains the lowercased text, so typing "all" still matches the "All" entry.
            listView1.Items.AddRange(this.mapAreas.Where(i=>string.IsNullOrEmpty(this.rubberbandMaxDistTextBox.Text) || i.name.ToLower().Contains(this.rubberbandMaxDistTextBox.Text.ToLower())).Select(c=> new ListViewItem(c.name) { Tag = c }).ToArray());
        }
        #endregion
    }
}
