using System.Collections.Generic;
using System.Windows.Forms;

namespace ClrLib.Controls
{
    /// <summary>
    /// Root node of the category tree, built from paths like "Pipes\Steel\DN50". Each node's Name
    /// is its path from the root, so a node is found by path with Nodes.Find(path, true).
    /// </summary>
    public class FilterTree : TreeNode
    {
        /// <param name="filterPaths">One path per category, parts separated by '\'.</param>
        /// <param name="boLastFilterNodeIsTag">The last part of each path is a tag, not a
        /// category, and gets no node.</param>
        public FilterTree(IEnumerable<string> filterPaths, bool boLastFilterNodeIsTag)
            : base("\\")
        {
            Name = "";
            foreach (string path in filterPaths)
            {
                string[] parts = path.Split(new[] { '\\' }, System.StringSplitOptions.RemoveEmptyEntries);
                int count = boLastFilterNodeIsTag ? parts.Length - 1 : parts.Length;
                TreeNode node = this;
                for (int i = 0; i < count; i++)
                {
                    string name = string.Join("\\", parts, 0, i + 1);
                    node = node.Nodes[name] ?? node.Nodes.Add(name, parts[i]);
                }
            }
        }
    }
}
