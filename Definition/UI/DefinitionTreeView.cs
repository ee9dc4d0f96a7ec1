using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ClrLib.Controls;
using Definition.Entities;
using LocalizationClr;

namespace Definition.UI
{
    /// <summary>
    /// A checkable tree over one definition: the definition is the root node (its Tag the
    /// ClassificationDefinition), its entries the nodes below (their Tag the EntriesTypeEntry).
    /// Entries can be added, renamed and deleted; the definition's name can be changed, which changes its id.
    /// Entry nodes start with the tree's background colour.
    /// </summary>
    public class DefinitionTreeView : TreeView
    {
        public delegate void NodeOperation(TreeNode node);

        public DefinitionAdmin m_definition;
        private ILocalizationWrapper m_localization;
        private string m_sFilter;

        public DefinitionTreeView()
        {
            CheckBoxes = true;
            HideSelection = false;
        }

        public void SetLocalization(ILocalizationWrapper localization)
        {
            m_localization = localization;
        }

        public void vSetDefinition(ClassificationDefinition definition, string sFilter)
        {
            vSetDefinition(new DefinitionAdmin(definition), sFilter);
        }

        /// <summary>
        /// sFilter is a regular expression: only the entries whose id it matches are shown, with the
        /// entries above them. Null shows all.
        /// </summary>
        public void vSetDefinition(DefinitionAdmin definition, string sFilter)
        {
            m_definition = definition;
            m_sFilter = sFilter;
            BeginUpdate();
            Nodes.Clear();
            if (definition != null && definition.m_definition != null)
            {
                TreeNode root = new TreeNode(definition.m_definition.Name ?? definition.m_definition.Id) { Tag = definition.m_definition };
                vAddEntries(root.Nodes, definition.m_definition.Entries);
                Nodes.Add(root);
                root.ExpandAll();
            }
            EndUpdate();
        }

        private void vAddEntries(TreeNodeCollection nodes, EntriesTypeEntry[] entries)
        {
            foreach (EntriesTypeEntry entry in entries ?? new EntriesTypeEntry[0])
            {
                TreeNode node = new TreeNode(entry.Name) { Tag = entry, BackColor = BackColor };
                vAddEntries(node.Nodes, entry.Entries);
                if (m_sFilter == null || node.Nodes.Count > 0 || Regex.IsMatch(entry.Id ?? "", m_sFilter))
                {
                    nodes.Add(node);
                }
            }
        }

        public EntriesTypeEntry getSelectedEntry()
        {
            return SelectedNode == null ? null : SelectedNode.Tag as EntriesTypeEntry;
        }

        public bool boDefinitionSelected()
        {
            return SelectedNode != null && SelectedNode.Tag is ClassificationDefinition;
        }

        /// <summary>
        /// Sets the check of the entry's node without the user: AfterCheck sees TreeViewAction.Unknown.
        /// </summary>
        public void vSetChecked(string sEntryId, bool boChecked)
        {
            vForEachNode(node =>
            {
                EntriesTypeEntry entry = node.Tag as EntriesTypeEntry;
                if (entry != null && entry.Id == sEntryId)
                    node.Checked = boChecked;
            });
        }

        public void vUncheckAllItems()
        {
            vForEachNode(node => node.Checked = false);
        }

        public void vForEachNode(NodeOperation operation)
        {
            vForEachNode(Nodes, operation);
        }

        private static void vForEachNode(TreeNodeCollection nodes, NodeOperation operation)
        {
            foreach (TreeNode node in nodes)
            {
                operation(node);
                vForEachNode(node.Nodes, operation);
            }
        }

        /// <summary>
        /// Asks for a definition file and shows it; its file name is its id.
        /// </summary>
        public bool boOpenDefinition()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "XML (*.xml)|*.xml";
                dialog.Title = m_localization.Localize("OPEN_DEFINITION");
                if (m_definition != null && m_definition.m_sDefinitionPath != null)
                    dialog.InitialDirectory = m_definition.m_sDefinitionPath;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return false;
                vSetDefinition(new DefinitionAdmin(System.IO.Path.GetFileNameWithoutExtension(dialog.FileName), System.IO.Path.GetDirectoryName(dialog.FileName)), m_sFilter);
                return true;
            }
        }

        /// <summary>
        /// Asks for a name and adds an entry of that name (with a new id) below the selected node.
        /// </summary>
        public void addNewEntryToSelected()
        {
            if (SelectedNode == null)
                return;
            string sName = sAskName("");
            if (sName.Length == 0)
                return;
            EntriesTypeEntry entry = new EntriesTypeEntry { Id = Guid.NewGuid().ToString("D"), Name = sName };
            ClassificationDefinition definition = SelectedNode.Tag as ClassificationDefinition;
            EntriesTypeEntry parent = SelectedNode.Tag as EntriesTypeEntry;
            if (definition != null)
                definition.Entries = (definition.Entries ?? new EntriesTypeEntry[0]).Concat(new[] { entry }).ToArray();
            else if (parent != null)
                parent.Entries = (parent.Entries ?? new EntriesTypeEntry[0]).Concat(new[] { entry }).ToArray();
            SelectedNode.Nodes.Add(new TreeNode(sName) { Tag = entry, BackColor = BackColor });
            SelectedNode.Expand();
        }

        /// <summary>
        /// Renames the selected entry, or the definition (its name and id).
        /// </summary>
        public void vEditSelectedEntry()
        {
            if (SelectedNode == null)
                return;
            EntriesTypeEntry entry = SelectedNode.Tag as EntriesTypeEntry;
            string sName = sAskName(entry != null ? entry.Name : m_definition.m_definition.Name);
            if (sName.Length == 0)
                return;
            if (entry != null)
            {
                entry.Name = sName;
            }
            else
            {
                m_definition.m_definition.Name = sName;
                m_definition.sId = sName;
            }
            SelectedNode.Text = sName;
        }

        public void vDeleteSelectedEntry()
        {
            EntriesTypeEntry entry = getSelectedEntry();
            if (entry == null)
                return;
            ClassificationDefinition definition = SelectedNode.Parent.Tag as ClassificationDefinition;
            EntriesTypeEntry parent = SelectedNode.Parent.Tag as EntriesTypeEntry;
            if (definition != null)
                definition.Entries = definition.Entries.Where(e => e != entry).ToArray();
            else if (parent != null)
                parent.Entries = parent.Entries.Where(e => e != entry).ToArray();
            SelectedNode.Remove();
        }

        private string sAskName(string sName)
        {
            using (InputBox inputBox = new InputBox(m_localization.Localize("NAME_FOR_ITEM"), m_localization.Localize("ITEM_NAME"), m_localization, "Definition"))
            {
                inputBox.sInputText = sName ?? "";
                return inputBox.ShowDialog(this) == DialogResult.OK ? inputBox.sInputText.Trim() : "";
            }
        }
    }
}
