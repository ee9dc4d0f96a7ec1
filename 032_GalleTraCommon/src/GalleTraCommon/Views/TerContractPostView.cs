/*
 * Shows a contract post in one read-only, multiline TextBox that scrolls vertically;
 * SetContractPost replaces the whole text on each call.
 */
using System.Windows.Forms;
using TerProAdmModule.Models;

namespace GalleTraCommon.Views
{
    /// <summary>
    /// The text of one contract post: number, title, unit and description.
    /// </summary>
    public class TerContractPostView : UserControl
    {
        private readonly TextBox text;

        public TerContractPostView()
        {
            text = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical, Name = "postText" };
            Controls.Add(text);
        }

        public void SetContractPost(ContractPost contractPost, string projectId)
        {
            // Number and title go on the first line and the unit on the second, then a blank line
            // and the description; e.g. "12 Dig", "m3", "", then the description.
            text.Text = contractPost.PostNumber + " " + contractPost.Title + "\r\n" + contractPost.Unit + "\r\n\r\n" + contractPost.Description;
        }
    }
}
