/*
 * Shows attachments in a headerless three-column ListView and hands itself out as the view's
 * control through IAttachmentsView. ShowAttachments clears and refills all rows on each call.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using GalleTraCommon.TerObjects;

namespace GalleTraCommon.Views
{
    /// <summary>
    /// Lists attachments: name, remarks and who signed them.
    /// </summary>
    public class AttachmentsControl : UserControl, IAttachmentsView
    {
        private readonly DrcResources drcResources;
        private readonly ListView listView;

        public AttachmentsControl(DrcResources drcResources)
        {
            this.drcResources = drcResources;
            listView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.None, Name = "attachments" };
            listView.Columns.Add("", 200);
            listView.Columns.Add("", 200);
            listView.Columns.Add("", 120);
            Controls.Add(listView);
        }

        public UserControl Control => this;

        public void ShowAttachments(IList<Attachment> attachments)
        {
            listView.Items.Clear();
            foreach (var attachment in attachments)
            {
                // An attachment with no name shows its Url, and with neither shows an empty cell.
                // Tag keeps the Attachment so a selected row leads back to it.
                listView.Items.Add(new ListViewItem(new[] { attachment.Name ?? attachment.Url ?? "", attachment.Remarks ?? "", attachment.Signature ?? "" }) { Tag = attachment });
            }
        }
    }
}
