using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Definition.Entities;
using weldavik.bridge.definition;

namespace Definition.Util
{
    public static class TreeHelper
    {
        /// <summary>
        /// A definition of the host's nodes: the node given is the definition, the nodes below it its
        /// entries, each with the id and name of the node's item.
        /// </summary>
        public static DefinitionAdmin ConvertToDefinition(Node node)
        {
            return new DefinitionAdmin(new ClassificationDefinition { Id = node.item().Id, Name = node.item().Name, Entries = ConvertToEntries(node) });
        }

        private static EntriesTypeEntry[] ConvertToEntries(Node node)
        {
            return node.children().Select(child => new EntriesTypeEntry { Id = child.item().Id, Name = child.item().Name, Entries = ConvertToEntries(child) }).ToArray();
        }

        /// <summary>
        /// Selects the next node after the selected one, in tree order from the node given and round
        /// again, whose text holds the text (any case). Returns it, or null when none does.
        /// </summary>
        public static TreeNode Search(TreeNode root, string sText)
        {
            List<TreeNode> nodes = new List<TreeNode>();
            vCollect(root, nodes);
            int iStart = root.TreeView == null ? 0 : nodes.IndexOf(root.TreeView.SelectedNode) + 1;
            for (int i = 0; i < nodes.Count; i++)
            {
                TreeNode node = nodes[(iStart + i) % nodes.Count];
                if (node.Text.IndexOf(sText, StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    if (node.TreeView != null)
                        node.TreeView.SelectedNode = node;
                    node.EnsureVisible();
                    return node;
                }
            }
            return null;
        }

        private static void vCollect(TreeNode node, List<TreeNode> nodes)
        {
            nodes.Add(node);
            foreach (TreeNode child in node.Nodes)
                vCollect(child, nodes);
        }
    }
}
