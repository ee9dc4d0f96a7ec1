/*
 * Shows a dialog for browsing content items grouped under a tree of filter nodes, where the user
 * can search them, move them between nodes by drag and drop, import or remove them, and accept
 * one. Each tree node's Tag holds a List<IContent>, and the grid's BindingSource is pointed at the
 * selected node's list, or at a separate list of matches after a search. The IContentMapperCtrl in
 * ContentMapperCtrl builds the filter tree, fills and saves its nodes, imports files, gives
 * preview paths and receives the accepted item. It must be set before the form loads, because the
 * Load handler uses it at once. Form layout data is loaded from the WeldavikUIStore in the
 * constructor and saved back when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ClrLib;
using ClrLib.Util;
using ClrLib.Localization;
using System.Security.Permissions;
using LocalizationClr;
using System.ComponentModel;
using ClrLib.Controls;
using System.IO;
using ClrLib.Strategy;

namespace ClrLib.ContentMapper
{
    public class ContentMapperUI : Form
    {
        /// <summary>
        /// Node currently shown in light blue under the drag pointer, or null when the drag is not
        /// over a node; it is reset to white on leave or drop.
        /// </summary>
        private TreeNode m_targetNode;
        /// <summary>
        /// Tree node that was selected when a grid drag started; dropped rows are taken out of its
        /// list.
        /// </summary>
        private TreeNode m_sourceNode;
        private WeldavikUIStore m_weldavikUIStore;
        private IContainer components;
        private PictureBox m_pbPreview;
        private Button m_bnOK;
        private Button m_bnCancel;
        private TreeView m_tvFilter;
        private ContextMenuStrip m_cmsMenuTV;
        private ToolStripMenuItem m_tsmiImport;
        private BindingSource m_contentsBindingSource;
        private DataGridView m_dgvContents;
        private Button m_bnSearch;
        private TextBox m_tbSearchId;
        private TextBox m_tbSearchDescription;
        private TextBox m_tbSearchExtraData;
        private Label label1;
        private Label label2;
        private Label m_lbExtraData;
        private Button m_bnImport;
        private ContextMenuStrip m_cmsMenuDgv;
        private ToolStripMenuItem rEMOVEToolStripMenuItem;
        private DataGridViewTextBoxColumn idDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn descriptionDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn sExtraData;
        public IContentMapperCtrl ContentMapperCtrl { get; set; }
        /// <summary>
        /// Holds search matches; it is cleared and refilled on every search, so a filtered grid
        /// shows this list and never the node's own list.
        /// </summary>
        private BindingList<IContent> m_currentContent = new BindingList<IContent>();

        /// <summary>
        /// Builds the localization wrapper from the install directory and passes it to the main
        /// constructor.
        /// </summary>
        public ContentMapperUI(string installDirectory, WeldavikUIStore weldavikUIStore, string sExtraDataText) :
            this(new ClrLibLocalizationWrapper(installDirectory), weldavikUIStore, sExtraDataText) { }

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public ContentMapperUI(ILocalizationWrapper localization, WeldavikUIStore weldavikUIStore, string sExtraDataText)
        {
            // The store is kept before InitializeComponent because LoadFormData(this) below needs
            // both the store and the created controls.
            m_weldavikUIStore = weldavikUIStore;
            // Empty means getImportFile leaves the dialog's filter at its default.
            ImportFileFilter = "";
            InitializeComponent();
            Icon = ResourcesGetter.WeldavikIcon;
            m_weldavikUIStore.LoadFormData(this);
            m_bnOK.Text = localization.Localize("OK");
            m_bnCancel.Text = localization.Localize("CANCEL");
            m_tsmiImport.Text = localization.Localize("IMPORT");
            rEMOVEToolStripMenuItem.Text = localization.Localize("REMOVE");
            m_bnSearch.Text = localization.Localize("SEARCH");
            label1.Text = localization.Localize("ID");
            label2.Text = localization.Localize("DESCRIPTION");
            m_lbExtraData.Text = localization.Localize("EXTRADATA");
            m_bnImport.Text = localization.Localize("IMPORT");
            Text = localization.Localize("MAPPER");
            sExtraData.HeaderText = localization.Localize("EXTRADATA");
            idDataGridViewTextBoxColumn.HeaderText = localization.Localize("ID");
            descriptionDataGridViewTextBoxColumn.HeaderText = localization.Localize("DESCRIPTION");
            // The caller's text overwrites the localized EXTRADATA strings set just above, so the
            // extra-data label and column header always show sExtraDataText.
            m_lbExtraData.Text = sExtraData.HeaderText = sExtraDataText;
            // These handlers are wired here in addition to the ones set in InitializeComponent
            // (AfterSelect, button and menu clicks, Load).
            m_tvFilter.NodeMouseClick += vTvFilter_NodeMouseClick;
            m_tvFilter.AllowDrop = true;
            m_dgvContents.AllowDrop = true;
            m_dgvContents.MouseDown += vDgvProducts_MouseDown;
            m_dgvContents.DragOver += vLibProducts_DragOver;
            m_tvFilter.DragEnter += vTvFilter_DragEnter;
            m_tvFilter.DragDrop += vTvFilter_DragDrop;
            m_tvFilter.DragOver += vTvFilter_DragOver;
            m_tvFilter.DragLeave += vTvFilter_DragLeave;
            m_tbSearchId.KeyDown += vTbSearch_KeyDown;
            m_tbSearchDescription.KeyDown += vTbSearch_KeyDown;
            m_tbSearchExtraData.KeyDown += vTbSearch_KeyDown;
            m_dgvContents.SelectionChanged += vDgvProducts_SelectionChanged;
            FormClosing += vContentMapperUI_FormClosing;
        }

        /// <summary>
        /// Filter string for the import OpenFileDialog, applied only when it is not empty.
        /// </summary>
        public string ImportFileFilter { get; set; }

        /// <summary>
        /// Adds one root FilterTree node built from the controller's filter, expands it, then lets
        /// the controller attach content lists to the nodes.
        /// </summary>
        private void vMapperUI_Load(object sender, EventArgs e)
        {
            m_tvFilter.Nodes.Clear();
            m_tvFilter.Nodes.Add(new FilterTree(ContentMapperCtrl.GetFilter(), ContentMapperCtrl.boLastFilterNodeIsTag));
            m_tvFilter.Nodes[0].Expand();
            ContentMapperCtrl.vSetContentOnTreeNodes(m_tvFilter.Nodes, null);
            // Without import support, both context menus and the import button are removed, so the
            // Remove menu on the grid goes away as well.
            if (ContentMapperCtrl.boSupportImport() == false)
            {
                m_tvFilter.ContextMenuStrip = null;
                m_dgvContents.ContextMenuStrip = null;
                m_bnImport.Visible = false;
            }
            if (ContentMapperCtrl.boHideExtraData)
            {
                // The grid starts at y 91, so moving it to y 62 and growing it by 29 keeps its
                // bottom edge where it was; the search button moves up from y 62 to y 35 into the
                // freed row.
                m_dgvContents.Height += 29;
                m_dgvContents.Location = new Point(m_dgvContents.Location.X, 62);
                m_bnSearch.Location = new Point(m_bnSearch.Location.X, 35);
                sExtraData.Visible = false;
            }
            // Selecting the root fires AfterSelect, which binds the grid to the root's list.
            if (m_tvFilter.SelectedNode == null)
            {
                m_tvFilter.SelectedNode = m_tvFilter.Nodes[0];
            }
        }

        /// <summary>
        /// A preview is shown only when exactly one row is selected and the controller's path
        /// points to an existing file; in every other case the picture is cleared.
        /// </summary>
        private void vDgvProducts_SelectionChanged(object sender, EventArgs e)
        {
            if (m_dgvContents.SelectedRows.Count == 1)
            {
                IContent content = m_dgvContents.SelectedRows[0].DataBoundItem as IContent;
                if (content != null)
                {
                    string path = ContentMapperCtrl.sGetPreviewPath(content);
                    m_pbPreview.ImageLocation = File.Exists(path) ? path : null;
                }
                else
                {
                    m_pbPreview.ImageLocation = null;
                }
            }
            else
            {
                m_pbPreview.ImageLocation = null;
            }
            // OK needs at least one selected row, because vBnOK_Click reads SelectedRows[0].
            m_bnOK.Enabled = m_dgvContents.SelectedRows.Count > 0;
        }

        /// <summary>
        /// Enter in any of the three search boxes runs the same search as the button; the null
        /// event args are never read there.
        /// </summary>
        private void vTbSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                vBnSearch_Click(sender, null);
            }
        }

        #region Drag and Drop

        /// <summary>
        /// A right click selects the node first, so the tree's Import menu acts on the clicked
        /// node.
        /// </summary>
        private void vTvFilter_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                m_tvFilter.SelectedNode = e.Node;
            }
        }

        private void vTvFilter_DragLeave(object sender, EventArgs e)
        {
            if (m_targetNode != null)
            {
                m_targetNode.BackColor = Color.White;
                m_targetNode = null;
            }
        }

        /// <summary>
        /// Screen coordinates are turned into tree coordinates. The previously highlighted node
        /// goes back to white when the pointer reaches another node, and the node now under the
        /// pointer turns light blue.
        /// </summary>
        private void vTvFilter_DragOver(object sender, DragEventArgs e)
        {
            Point targetPoint = m_tvFilter.PointToClient(new Point(e.X, e.Y));
            TreeNode tmpTargetNode = m_tvFilter.GetNodeAt(targetPoint);
            if (m_targetNode != null && tmpTargetNode != m_targetNode)
            {
                m_targetNode.BackColor = Color.White;
            }
            if (tmpTargetNode != null)
            {
                tmpTargetNode.BackColor = Color.LightBlue;
            }
            m_targetNode = tmpTargetNode;
        }

        /// <summary>
        /// Moves the dragged grid rows from the source node's list into the list of the node under
        /// the drop point. A target with no list gets an empty one, even if the drop is then
        /// abandoned.
        /// </summary>
        private void vTvFilter_DragDrop(object sender, DragEventArgs e)
        {
            Point targetPoint = m_tvFilter.PointToClient(new Point(e.X, e.Y));
            TreeNode targetNode = m_tvFilter.GetNodeAt(targetPoint);
            if (targetNode != null)
            {
                List<IContent> sourceProducts = m_sourceNode == null ? null : m_sourceNode.Tag as List<IContent>;
                List<IContent> targetProducts = targetNode.Tag as List<IContent>;
                // New items go after the existing ones. Because every row is inserted at this same
                // index, later rows push earlier ones back. For example, dropping A then B onto a
                // list of 3 items puts B at index 3 and A at index 4.
                int targetIndex = 0;
                if (targetProducts == null)
                {
                    targetNode.Tag = targetProducts = new List<IContent>();
                }
                else
                {
                    targetIndex = targetProducts.Count;
                }
                DataGridViewSelectedRowCollection draggedRows = e.Data.GetData(typeof(DataGridViewSelectedRowCollection)) as DataGridViewSelectedRowCollection;
                // Dropping onto the node the drag came from, or without grid rows or a source
                // list, only clears the highlight.
                if (draggedRows == null || sourceProducts == null || targetNode == m_sourceNode)
                {
                    targetNode.BackColor = Color.White;
                    m_targetNode = null;
                    return;
                }
                // If we are not drag & drop every row. Remove the rows chosen from the source, and keep rest of the source.
                if (draggedRows.Count < sourceProducts.Count)
                {
                    foreach (DataGridViewRow row in draggedRows)
                    {
                        targetProducts.Insert(targetIndex, row.DataBoundItem as IContent);
                        sourceProducts.Remove(row.DataBoundItem as IContent);
                    }
                }
                else // else we just drag & drop every row.
                {
                    // When the dragged rows are the whole source list, the list is cleared in one
                    // step instead of removing each item.
                    foreach (DataGridViewRow row in draggedRows)
                    {
                        targetProducts.Insert(targetIndex, row.DataBoundItem as IContent);
                    }
                    sourceProducts.Clear();
                }
                targetNode.BackColor = Color.White;
                m_targetNode = null;

                // Setting null first makes the BindingSource rebind to the same list instance, so
                // the grid shows the rows that were removed.
                m_contentsBindingSource.DataSource = null;
                m_contentsBindingSource.DataSource = sourceProducts;

                // A bold font marks a node that holds content; a source emptied by the drop goes
                // back to regular.
                if (targetProducts.Count > 0)
                {
                    targetNode.NodeFont = new Font(m_tvFilter.Font, FontStyle.Bold);
                }

                if (sourceProducts.Count == 0)
                {
                    m_sourceNode.NodeFont = new Font(m_tvFilter.Font, FontStyle.Regular);
                }
            }
        }

        /// <summary>
        /// Only a move is offered over the tree and the grid, matching the effect DoDragDrop
        /// allows.
        /// </summary>
        private void vTvFilter_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        private void vLibProducts_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// A left press below the column header band starts a drag of the selected rows and records
        /// the current tree node as the source. DoDragDrop does not return until the drag ends.
        /// </summary>
        private void vDgvProducts_MouseDown(object sender, MouseEventArgs e)
        {
            Int32 columnHeaderHeight = m_dgvContents.ColumnHeadersHeight;
            if (e.Button == MouseButtons.Left && e.Y > columnHeaderHeight)
            {
                m_sourceNode = m_tvFilter.SelectedNode;
                m_dgvContents.DoDragDrop(m_dgvContents.SelectedRows, DragDropEffects.Move);
            }
        }

        #endregion

        #region Window Logic
        /// <summary>
        /// Expand and collapse actions are ignored, so only a real selection rebinds the grid to
        /// the selected node's list.
        /// </summary>
        private void vTvFilter_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Action != TreeViewAction.Collapse && e.Action != TreeViewAction.Expand)
            {
                m_contentsBindingSource.DataSource = m_tvFilter.SelectedNode.Tag;
            }
        }

        /// <summary>
        /// Appends the controller's imported items to the selected node's list, creating the list
        /// if the node has none. The node is bolded when the list is not empty, and AfterSelect is
        /// called again to refresh the grid.
        /// </summary>
        private void vImport_Click(object sender, EventArgs e)
        {
            string file = getImportFile();
            if (null == file)
            {
                return;
            }
            if (m_tvFilter.SelectedNode.Tag == null)
            {
                m_tvFilter.SelectedNode.Tag = new List<IContent>();
            }
            List<IContent> products = m_tvFilter.SelectedNode.Tag as List<IContent>;
            products.AddRange(ContentMapperCtrl.ImportContents(file));
            if (products.Count > 0)
            {
                m_tvFilter.SelectedNode.NodeFont = new Font(m_tvFilter.Font, FontStyle.Bold);
            }
            vTvFilter_AfterSelect(this, new TreeViewEventArgs(m_tvFilter.SelectedNode, TreeViewAction.ByMouse));
        }

        /// <summary>
        /// Returns the chosen path, or null when the dialog is cancelled; vImport_Click stops on
        /// null.
        /// </summary>
        private string getImportFile()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            if(ImportFileFilter != "")
            {
                ofd.Filter = ImportFileFilter;
            }
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                return ofd.FileName;
            }
            return null;
        }

        /// <summary>
        /// Passes the first selected row's item to the controller; the button is enabled only while
        /// at least one row is selected.
        /// </summary>
        private void vBnOK_Click(object sender, EventArgs e)
        {
            ContentMapperCtrl.vAccept(m_dgvContents.SelectedRows[0].DataBoundItem as IContent);
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The three search strings are lower-cased and trimmed and handed to each item's boQuery,
        /// so matching rules belong to the item. When all three are empty, the grid is bound
        /// straight back to the node's full list.
        /// </summary>
        private void vBnSearch_Click(object sender, EventArgs e)
        {
            if (m_currentContent != null && m_tvFilter.SelectedNode != null)
            {
                m_currentContent.Clear();
                if (m_tvFilter.SelectedNode.Tag is List<IContent>)
                {
                    string id = m_tbSearchId.Text.ToLower().Trim();
                    string description = m_tbSearchDescription.Text.ToLower().Trim();
                    string extraData = m_tbSearchExtraData.Text.ToLower().Trim();
                    if (id == "" && description == "" && extraData == "")
                    {
                        m_contentsBindingSource.DataSource = m_tvFilter.SelectedNode.Tag as List<IContent>;
                        m_dgvContents.DataSource = m_contentsBindingSource;
                        return;
                    }
                    foreach (IContent product in m_tvFilter.SelectedNode.Tag as List<IContent>)
                    {
                        if (product.boQuery(id, description, extraData))
                        {
                            m_currentContent.Add(product);
                        }
                    }
                    m_contentsBindingSource.DataSource = m_currentContent;
                    m_dgvContents.DataSource = m_contentsBindingSource;
                }
            }
        }

        /// <summary>
        /// Runs however the form closes (OK, Cancel or the close box), so node content and form
        /// layout are saved in every case.
        /// </summary>
        private void vContentMapperUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            ContentMapperCtrl.vSaveTreeNodes(m_tvFilter.Nodes);
            m_weldavikUIStore.SetFormData(this);
            m_weldavikUIStore.Save();
        }

        #endregion

        #region Context Menu Strip

        /// <summary>
        /// Falls back to the root node when nothing is selected, so the import has a node to attach
        /// its list to.
        /// </summary>
        private void m_bnImport_Click(object sender, EventArgs e)
        {
            if (m_tvFilter.SelectedNode == null && m_tvFilter.Nodes.Count > 0)
            {
                m_tvFilter.SelectedNode = m_tvFilter.Nodes[0];
            }
            vImport_Click(sender, e);
        }

        /// <summary>
        /// If the selection covers the whole list, the list is cleared and the node's font is reset
        /// to the tree's font. Otherwise only the selected rows are removed, and the grid is then
        /// rebound to the same list through null.
        /// </summary>
        private void vTsmiRemove(object sender, EventArgs e)
        {
            if (m_dgvContents.SelectedRows.Count > 0)
            {
                List<IContent> products = m_tvFilter.SelectedNode.Tag as List<IContent>;
                // If every item in the list is selected, the list is cleared and the node loses its bold font.
                // Otherwise only the selected items are removed.
                if (m_dgvContents.SelectedRows.Count < products.Count)
                {
                    foreach (DataGridViewRow row in m_dgvContents.SelectedRows)
                    {
                        if (!row.IsNewRow)
                        {
                            products.Remove(row.DataBoundItem as IContent);
                        }
                    }
                }
                else
                {
                    products.Clear();
                    m_tvFilter.SelectedNode.NodeFont = m_tvFilter.Font;
                }
                m_contentsBindingSource.DataSource = null;
                m_contentsBindingSource.DataSource = products;
            }
        }
        #endregion

        #region Designer

        /// <summary>
        /// Disposes the designer container, which owns the context menus and the binding source,
        /// before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls: the grid binds columns to the sId, sDescription and
        /// sExtraData properties with AutoGenerateColumns off, and the OK button starts disabled
        /// until a row is selected.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ContentMapperUI));
            m_pbPreview = new PictureBox();
            m_bnOK = new Button();
            m_bnCancel = new Button();
            m_tvFilter = new TreeView();
            m_cmsMenuTV = new ContextMenuStrip(components);
            m_tsmiImport = new ToolStripMenuItem();
            m_dgvContents = new DataGridView();
            sExtraData = new DataGridViewTextBoxColumn();
            m_cmsMenuDgv = new ContextMenuStrip(components);
            rEMOVEToolStripMenuItem = new ToolStripMenuItem();
            m_bnSearch = new Button();
            m_tbSearchId = new TextBox();
            m_tbSearchDescription = new TextBox();
            m_tbSearchExtraData = new TextBox();
            label1 = new Label();
            label2 = new Label();
            m_lbExtraData = new Label();
            m_bnImport = new Button();
            idDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            descriptionDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            m_contentsBindingSource = new BindingSource(components);
            ((ISupportInitialize)m_pbPreview).BeginInit();
            m_cmsMenuTV.SuspendLayout();
            ((ISupportInitialize)m_dgvContents).BeginInit();
            m_cmsMenuDgv.SuspendLayout();
            ((ISupportInitialize)m_contentsBindingSource).BeginInit();
            SuspendLayout();
            // 
            // m_pbPreview
            // 
            m_pbPreview.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            m_pbPreview.BackColor = SystemColors.Window;
            m_pbPreview.BorderStyle = BorderStyle.FixedSingle;
            m_pbPreview.Location = new Point(12, 255);
            m_pbPreview.Name = "m_pbPreview";
            m_pbPreview.Padding = new Padding(0, 20, 0, 0);
            m_pbPreview.Size = new Size(230, 153);
            m_pbPreview.SizeMode = PictureBoxSizeMode.Zoom;
            m_pbPreview.TabIndex = 11;
            m_pbPreview.TabStop = false;
            // 
            // m_bnOK
            // 
            m_bnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_bnOK.DialogResult = DialogResult.OK;
            m_bnOK.Enabled = false;
            m_bnOK.Location = new Point(512, 414);
            m_bnOK.Name = "m_bnOK";
            m_bnOK.Size = new Size(85, 23);
            m_bnOK.TabIndex = 9;
            m_bnOK.Text = "OK";
            m_bnOK.UseVisualStyleBackColor = true;
            m_bnOK.Click += vBnOK_Click;
            // 
            // m_bnCancel
            // 
            m_bnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_bnCancel.DialogResult = DialogResult.Cancel;
            m_bnCancel.Location = new Point(603, 414);
            m_bnCancel.Name = "m_bnCancel";
            m_bnCancel.Size = new Size(85, 23);
            m_bnCancel.TabIndex = 8;
            m_bnCancel.Text = "CANCEL";
            m_bnCancel.UseVisualStyleBackColor = true;
            // 
            // m_tvFilter
            // 
            m_tvFilter.AllowDrop = true;
            m_tvFilter.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            m_tvFilter.ContextMenuStrip = m_cmsMenuTV;
            m_tvFilter.HideSelection = false;
            m_tvFilter.Location = new Point(12, 12);
            m_tvFilter.Name = "m_tvFilter";
            m_tvFilter.Size = new Size(230, 237);
            m_tvFilter.TabIndex = 7;
            m_tvFilter.AfterSelect += vTvFilter_AfterSelect;
            // 
            // m_cmsMenuTV
            // 
            m_cmsMenuTV.Items.AddRange(new ToolStripItem[] { m_tsmiImport });
            m_cmsMenuTV.Name = "m_cmsMenu";
            m_cmsMenuTV.Size = new Size(119, 26);
            // 
            // m_tsmiImport
            // 
            m_tsmiImport.Name = "m_tsmiImport";
            m_tsmiImport.Size = new Size(118, 22);
            m_tsmiImport.Text = "IMPORT";
            m_tsmiImport.Click += vImport_Click;
            // 
            // m_dgvContents
            // 
            m_dgvContents.AllowUserToAddRows = false;
            m_dgvContents.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_dgvContents.AutoGenerateColumns = false;
            m_dgvContents.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            m_dgvContents.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            m_dgvContents.Columns.AddRange(new DataGridViewColumn[] { idDataGridViewTextBoxColumn, descriptionDataGridViewTextBoxColumn, sExtraData });
            m_dgvContents.ContextMenuStrip = m_cmsMenuDgv;
            m_dgvContents.DataSource = m_contentsBindingSource;
            m_dgvContents.Location = new Point(248, 91);
            m_dgvContents.Name = "m_dgvContents";
            m_dgvContents.ReadOnly = false;
            m_dgvContents.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            m_dgvContents.Size = new Size(440, 317);
            m_dgvContents.TabIndex = 14;
            // 
            // sExtraData
            // 
            sExtraData.DataPropertyName = "sExtraData";
            sExtraData.HeaderText = "EXTRADATA";
            sExtraData.Name = "sExtraData";
            sExtraData.ReadOnly = true;
            // 
            // m_cmsMenuDgv
            // 
            m_cmsMenuDgv.Items.AddRange(new ToolStripItem[] { rEMOVEToolStripMenuItem });
            m_cmsMenuDgv.Name = "m_cmsMenuDgv";
            m_cmsMenuDgv.Size = new Size(121, 26);
            // 
            // rEMOVEToolStripMenuItem
            // 
            rEMOVEToolStripMenuItem.Name = "rEMOVEToolStripMenuItem";
            rEMOVEToolStripMenuItem.Size = new Size(120, 22);
            rEMOVEToolStripMenuItem.Text = "REMOVE";
            rEMOVEToolStripMenuItem.Click += vTsmiRemove;
            // 
            // m_bnSearch
            // 
            m_bnSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            m_bnSearch.Location = new Point(613, 62);
            m_bnSearch.Name = "m_bnSearch";
            m_bnSearch.Size = new Size(75, 23);
            m_bnSearch.TabIndex = 15;
            m_bnSearch.Text = "SEARCH";
            m_bnSearch.UseVisualStyleBackColor = true;
            m_bnSearch.Click += vBnSearch_Click;
            // 
            // m_tbSearchId
            // 
            m_tbSearchId.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_tbSearchId.Location = new Point(329, 12);
            m_tbSearchId.Name = "m_tbSearchId";
            m_tbSearchId.Size = new Size(278, 20);
            m_tbSearchId.TabIndex = 16;
            // 
            // m_tbSearchDescription
            // 
            m_tbSearchDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_tbSearchDescription.Location = new Point(329, 37);
            m_tbSearchDescription.Name = "m_tbSearchDescription";
            m_tbSearchDescription.Size = new Size(278, 20);
            m_tbSearchDescription.TabIndex = 17;
            // 
            // m_tbSearchExtraData
            // 
            m_tbSearchExtraData.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_tbSearchExtraData.Location = new Point(329, 63);
            m_tbSearchExtraData.Name = "m_tbSearchExtraData";
            m_tbSearchExtraData.Size = new Size(278, 20);
            m_tbSearchExtraData.TabIndex = 18;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(249, 12);
            label1.Name = "label1";
            label1.Size = new Size(18, 13);
            label1.TabIndex = 19;
            label1.Text = "ID";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(249, 37);
            label2.Name = "label2";
            label2.Size = new Size(80, 13);
            label2.TabIndex = 20;
            label2.Text = "DESCRIPTION";
            // 
            // m_lbExtraData
            // 
            m_lbExtraData.AutoSize = true;
            m_lbExtraData.Location = new Point(249, 66);
            m_lbExtraData.Name = "m_lbExtraData";
            m_lbExtraData.Size = new Size(72, 13);
            m_lbExtraData.TabIndex = 21;
            m_lbExtraData.Text = "EXTRADATA";
            // 
            // m_bnImport
            // 
            m_bnImport.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            m_bnImport.Location = new Point(12, 414);
            m_bnImport.Name = "m_bnImport";
            m_bnImport.Size = new Size(85, 23);
            m_bnImport.TabIndex = 22;
            m_bnImport.Text = "IMPORT";
            m_bnImport.UseVisualStyleBackColor = true;
            m_bnImport.Click += m_bnImport_Click;
            // 
            // idDataGridViewTextBoxColumn
            // 
            idDataGridViewTextBoxColumn.DataPropertyName = "sId";
            idDataGridViewTextBoxColumn.HeaderText = "ID";
            idDataGridViewTextBoxColumn.Name = "idDataGridViewTextBoxColumn";
            idDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // descriptionDataGridViewTextBoxColumn
            // 
            descriptionDataGridViewTextBoxColumn.DataPropertyName = "sDescription";
            descriptionDataGridViewTextBoxColumn.HeaderText = "DESCRIPTION";
            descriptionDataGridViewTextBoxColumn.Name = "descriptionDataGridViewTextBoxColumn";
            descriptionDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // m_contentsBindingSource
            // 
            m_contentsBindingSource.DataSource = typeof(Content);
            // 
            // ContentMapperUI
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(700, 449);
            Controls.Add(m_dgvContents);
            Controls.Add(m_bnImport);
            Controls.Add(m_lbExtraData);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(m_tbSearchExtraData);
            Controls.Add(m_tbSearchDescription);
            Controls.Add(m_tbSearchId);
            Controls.Add(m_bnSearch);
            Controls.Add(m_pbPreview);
            Controls.Add(m_bnOK);
            Controls.Add(m_bnCancel);
            Controls.Add(m_tvFilter);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MinimumSize = new Size(500, 300);
            Name = "ContentMapperUI";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "MAPPER";
            Load += vMapperUI_Load;
            ((ISupportInitialize)m_pbPreview).EndInit();
            m_cmsMenuTV.ResumeLayout(false);
            ((ISupportInitialize)m_dgvContents).EndInit();
            m_cmsMenuDgv.ResumeLayout(false);
            ((ISupportInitialize)m_contentsBindingSource).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
