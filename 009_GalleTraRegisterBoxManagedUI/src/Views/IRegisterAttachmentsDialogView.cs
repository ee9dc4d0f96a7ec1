using System.Collections.Generic;
using GalleTraCommon.TerObjects;
using GalleTraCommon.Views;

namespace GalleTraRegisterBoxManagedUI.Views
{
    /// <summary>
    /// Interface that a RegisterAttachment ViewModel must support to cooperate with the live view.
    /// </summary>
    public interface IRegisterAttachmentsDialogView : IView
    {
        event CancelClickedHandler Cancel;
        event StoreClickedHandler Store;
        /// <summary>
        /// Shows the attachments that belong to the given object; the list is passed in rather than
        /// read by the view.
        /// </summary>
        void ShowAttachments(TerObject terObject, IList<Attachment> attachments);
    }
}
