/*
 * A modal picker dialog that returns the text of the selected items.
 */
using System.Windows.Forms;

namespace ReportViewerUI.UI {
    public interface IDataSourceSelectorUi {
        string[] GetSelectedItemText();

        DialogResult ShowDialog();
    }
}
