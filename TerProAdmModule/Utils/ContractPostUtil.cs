using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TerProAdmModule.Models;

namespace TerProAdmModule.Utils
{
    public static class ContractPostUtil
    {
        /// <summary>
        /// Shows a window with the post's number, title, unit, description and the project's processes
        /// that are paid by it; modal waits until it is closed.
        /// </summary>
        public static void ShowInfoForm(string projectId, ContractPost post, IWin32Window owner, bool modal)
        {
            var processes = MemStorage.Instance.GetData(projectId, false).ContractPostNodes
                .Where(n => n.ContractPost == post).Select(n => n.Process);
            var text = new TextBox
            {
                Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical,
                Text = string.Join("\r\n", new[] { post.PostNumber + " " + post.Title, post.Unit, "", post.Description, "" }.Concat(processes))
            };
            var form = new Form { Text = post.PostNumber + " " + post.Title, Size = new Size(420, 320), StartPosition = FormStartPosition.CenterParent };
            form.Controls.Add(text);
            if (modal)
                form.ShowDialog(owner);
            else
                form.Show(owner);
        }
    }
}
