/*
 * Keeps the check marks of a WinForms tree of classification entries consistent and converts them
 * to and from lists of entry ids. Checking or unchecking a node copies its state down to every
 * descendant, then checks each ancestor, or clears an ancestor whose whole subtree is unchecked.
 * Selected ids are gathered so that a fully checked subtree yields only its top node's id. The
 * static m_boUnderUpdate flag is set while the helper assigns Checked itself, so re-entrant calls
 * made during those assignments return at once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CommonClassification.Util
{
    public class ClassificationTreeHelper
    {
        /// <summary>
        /// Static, so it is shared by every tree using this helper.
        /// </summary>
        static bool m_boUnderUpdate;

        public static void vUncheckAllItems(TreeNodeCollection nodes)
        {
            foreach (TreeNode objTreeNode in nodes)
            {
                objTreeNode.Checked = false;
                vUncheckAllItems(objTreeNode.Nodes);
            }
        }

        /// <summary>
        /// 現在選択されているアイテムのIDリストを取得する
        /// </summary>
        public static List<string> GetSelectedItemIds(TreeNodeCollection nodes)
        {
            List<string> result = new List<string>();
            vRecursivePopulateSelectedItems(result, nodes);
            return result;
        }

        public static void vAfterCheckNode(TreeNode treeNode)
        {
            if (m_boUnderUpdate) return;

            vAfterCheckNodeRecursive(treeNode);

            m_boUnderUpdate = true;
            // Example: unchecking the last checked leaf under A clears A, then A's parent, and so
            // on upward while each subtree is entirely unchecked.
            for (TreeNode topNode = treeNode.Parent; topNode != null; topNode = topNode.Parent)
            {
                if (treeNode.Checked)
                {
                    topNode.Checked = true;
                }
                else if (boIsAllChildNodesUnChecked(topNode))
                {
                    topNode.Checked = false;
                }
            }
            m_boUnderUpdate = false;

        }

        public static void vCheckFromSelection(TreeNodeCollection nodes, List<string> selectedItemIds)
        {

            foreach (TreeNode objTreeNode in nodes)
            {
                EntriesTypeEntry entry = objTreeNode.Tag as EntriesTypeEntry;
                // This only sets check marks, so nodes whose ids are not listed keep their current
                // state; call vUncheckAllItems first for an exact restore.
                if (selectedItemIds.Contains(entry.Id)) objTreeNode.Checked = true;
                vCheckFromSelection(objTreeNode.Nodes, selectedItemIds);

            }
        }


        //現在チェックされているアイテムIDを集める
        //ルールは以下の通り
        //  1. 自身と全ての配下ノードがチェックされていたら、該当ノードが保持する集合IDを集める
        //  2. ノード自身か配下ノードのどれかがチェックされていなかったら、1.を適用して、配下ノードを探索する
        private static void vRecursivePopulateSelectedItems(List<string> selectedItemIds, TreeNodeCollection nodes)
        {
            foreach (TreeNode objTreeNode in nodes)
            {
                if (objTreeNode.Checked)
                {

                    EntriesTypeEntry entry = objTreeNode.Tag as EntriesTypeEntry;
                    // Example: A is checked and its children B and C are both checked, so only A's
                    // id is added. If C is unchecked, the method recurses instead and adds B's id.
                    if (entry != null && !selectedItemIds.Contains(entry.Id) && boIsAllChildNodesChecked(objTreeNode))
                    {
                        selectedItemIds.Add(entry.Id);
                    }
                    else
                    {
                        vRecursivePopulateSelectedItems(selectedItemIds, objTreeNode.Nodes);
                    }
                }
                else
                {
                    vRecursivePopulateSelectedItems(selectedItemIds, objTreeNode.Nodes);
                }
            }
        }
        /// <summary>
        /// Looks at the whole subtree, not only the direct children; a leaf returns true.
        /// </summary>
        static bool boIsAllChildNodesChecked(TreeNode node)
        {
            foreach (TreeNode objTreeNode in node.Nodes)
            {
                if (!objTreeNode.Checked) return false;
                if (!boIsAllChildNodesChecked(objTreeNode)) return false;
            }
            return true;
        }
        static bool boIsAllChildNodesUnChecked(TreeNode node)
        {
            foreach (TreeNode objTreeNode in node.Nodes)
            {
                if (objTreeNode.Checked) return false;
                if (!boIsAllChildNodesUnChecked(objTreeNode)) return false;
            }
            return true;
        }

        /// <summary>
        /// The state is copied depth first, and the flag is raised around each assignment so
        /// re-entrant calls do nothing.
        /// </summary>
        private static void vAfterCheckNodeRecursive(TreeNode treeNode)
        {
            if (m_boUnderUpdate) return;

            foreach (TreeNode node in treeNode.Nodes)
            {
                m_boUnderUpdate = true;
                node.Checked = treeNode.Checked;
                m_boUnderUpdate = false;
                vAfterCheckNodeRecursive(node);
            }
        }
    }
}
