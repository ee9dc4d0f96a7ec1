/*
 * Runs a modal checkbox tree for picking classification items under a name. Callers set
 * ClassificationNodes, SelectedItems and sSelectionName before showing it. On load the tree shows
 * that single root, the ids already chosen are checked, and a preset name is locked. OK copies the
 * checked ids and the name back into the same properties. The search box shows a grey localized
 * placeholder while it is empty and runs a tree search on Enter.
 */
using CommonClassification.Entities;
using CommonClassification.Util;
using Definition.Entities;
using Definition.Util;
using weldavik.bridge.cmc;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using XmlClr;

namespace CommonClassification.UI
{
    public partial class SelectItemsUI : Form, ISelectItemsUI
    {
        private weldavik.bridge.ILocalization m_localization;

        public TreeNode ClassificationNodes { get; set; }

        public List<string> SelectedItems { get; set; }

        public string sSelectionName { get; set; }

        public SelectItemsUI(weldavik.bridge.ILocalization localization)
        {
            // Constructor
            m_localization = localization;

            InitializeComponent();

            m_tvItems.AfterCheck += new TreeViewEventHandler(vTvItems_AfterCheck);
            m_bnCancel.Text = m_localization.localize("CommonClassification", "CANCEL");
            m_bnOK.Text = m_localization.localize("CommonClassification", "OK");
            label1.Text = m_localization.localize("CommonClassification", "SELECTION_NAME");
            this.Text = m_localization.localize("CommonClassification", "SELECT_ITEMS");
            // The search box keeps its tree in Tag, which the key handler reads to know where to
            // search.
            m_tbSearch.Tag = m_tvItems;

            m_tbSearch.GotFocus += new EventHandler(vTbSearch_GotFocus);
            m_tbSearch.Leave += new EventHandler(vTbSearch_Leave);
            m_tbSearch.MouseClick += new MouseEventHandler(vTbSearch_MouseClick);
            m_tbSearch.KeyDown += new KeyEventHandler(vTbSearch_KeyDown);

            // Shows the placeholder right away, since the box starts empty.
            vCheckSearchField(m_tbSearch);
        }

        private void vSelectItemsUI_Load(object sender, EventArgs e)
        {
            // Clears first, so each showing holds only the current root.
            m_tvItems.Nodes.Clear();
            m_tvItems.Nodes.Add(ClassificationNodes);

            ClassificationTreeHelper.vCheckFromSelection(m_tvItems.Nodes, SelectedItems);

            // A preset name cannot be edited; without one the user must type a name, because OK
            // requires it.
            if (!string.IsNullOrWhiteSpace(sSelectionName))
            {
                m_tbSelectionName.Text = sSelectionName;
                m_tbSelectionName.Enabled = false;
            }
            else
            {
                m_tbSelectionName.Text = "";
            }
        }

        private void vTvItems_AfterCheck(object sender, TreeViewEventArgs e)
        {
            ClassificationTreeHelper.vAfterCheckNode(e.Node);
        }

        private void vBnOK_Click(object sender, EventArgs e)
        {
            // A blank name keeps the dialog open with a warning; the checked ids are copied back
            // only once a name is given.
            if(!string.IsNullOrWhiteSpace(m_tbSelectionName.Text))
            {
                SelectedItems = ClassificationTreeHelper.GetSelectedItemIds(m_tvItems.Nodes);
                // Set before Close, so ShowDialog reports OK to the caller.
                DialogResult = DialogResult.OK;
                sSelectionName = m_tbSelectionName.Text;
                this.Close();
            }
            else
            {
                MessageBox.Show(m_localization.localize("CommonClassification", "SELECTION_EMPTY"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void vTbSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter searches from the tree's first root node using the box text as typed.
            if (e.KeyCode == Keys.Return)
            {
                TextBox textBox = sender as TextBox;
                if (textBox.Tag is TreeView)
                {
                    TreeHelper.Search((textBox.Tag as TreeView).Nodes[0], textBox.Text);
                }
            }
        }

        private void vTbSearch_MouseClick(object sender, MouseEventArgs e)
        {
            vSearchOnFocus(sender as TextBox);
        }

        private void vTbSearch_GotFocus(object sender, EventArgs e)
        {
            vSearchOnFocus(sender as TextBox);
        }

        private void vTbSearch_Leave(object sender, EventArgs e)
        {
            vCheckSearchField(sender as TextBox);
        }

        /// <summary>
        /// Puts back the grey placeholder when the box is empty or holds only whitespace; real
        /// search text is left as it is.
        /// </summary>
        private void vCheckSearchField(TextBox textBox)
        {
            if (string.IsNullOrWhiteSpace(textBox.Text))
            {
                textBox.ForeColor = System.Drawing.Color.Gray;

                if (m_localization != null)
                {
                    textBox.Text = m_localization.localize("CommonClassification", "SEARCH");
                }
            }
        }

        /// <summary>
        /// Clears the placeholder on entry, or selects the existing text so typing replaces it, and
        /// restores black text either way.
        /// </summary>
        private void vSearchOnFocus(TextBox textBox)
        {
            if (textBox.Text == m_localization.localize("CommonClassification", "SEARCH"))
            {
                textBox.Text = "";
            }
            else
            {
                textBox.SelectAll();
            }

            textBox.ForeColor = System.Drawing.Color.Black;
        }
    }
}
