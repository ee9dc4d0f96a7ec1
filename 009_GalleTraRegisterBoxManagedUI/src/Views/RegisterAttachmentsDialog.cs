/*
 * Shows the registration's photos in an AttachmentsControl above Store and Cancel buttons. A click
 * only raises the matching event for the presenter, with no data, and does nothing when no one
 * subscribes. ShowAttachments hands the list of attachments to the control.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using GalleTraCommon;
using GalleTraCommon.TerObjects;
using GalleTraCommon.Views;

namespace GalleTraRegisterBoxManagedUI.Views
{
    /// <summary>
    /// The photos taken for the registration, with Store and Cancel.
    /// </summary>
    public class RegisterAttachmentsDialog : UserControl, IRegisterAttachmentsDialogView
    {
        private readonly AttachmentsControl attachmentsControl;

        public RegisterAttachmentsDialog(DrcResources drcResources)
        {
            attachmentsControl = new AttachmentsControl(drcResources) { Dock = DockStyle.Fill };
            var storeButton = new Button { Dock = DockStyle.Bottom, Height = 35, Name = "storeButton", Text = drcResources.GetString(ResourceId.Store) };
            var cancelButton = new Button { Dock = DockStyle.Bottom, Height = 35, Name = "cancelButton", Text = drcResources.GetString(ResourceId.Cancel) };
            Controls.Add(attachmentsControl);
            Controls.Add(storeButton);
            Controls.Add(cancelButton);
            storeButton.Click += (s, e) => Store?.Invoke();
            cancelButton.Click += (s, e) => Cancel?.Invoke();
        }

        /// <summary>
        /// The presenter places the dialog through this property, which gives back the dialog
        /// itself.
        /// </summary>
        public UserControl Control => this;

        public event CancelClickedHandler Cancel;
        public event StoreClickedHandler Store;

        public void ShowAttachments(TerObject terObject, IList<Attachment> attachments)
        {
            attachmentsControl.ShowAttachments(attachments);
        }
    }
}
