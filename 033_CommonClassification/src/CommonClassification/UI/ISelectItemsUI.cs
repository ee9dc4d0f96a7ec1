/*
 * Declares a modal item picker: callers set the root tree node, the preselected item ids and a
 * selection name, show it, then read the properties back.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using weldavik.bridge.definition;
using weldavik.bridge;
using weldavik.bridge.cmc;
using weldavik.bridge.cache;
using Definition.Entities;

namespace CommonClassification.UI
{
    public interface ISelectItemsUI
    {
        DialogResult ShowDialog();

        TreeNode ClassificationNodes { get; set; }

        List<string> SelectedItems { get; set; }

        string sSelectionName { get; set; }
    }
}
