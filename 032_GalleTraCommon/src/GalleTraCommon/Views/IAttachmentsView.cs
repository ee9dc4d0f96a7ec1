/*
 * A view that, besides exposing its control through IView, can display a list of attachments.
 */
using System.Collections.Generic;
using GalleTraCommon.TerObjects;

namespace GalleTraCommon.Views
{
    public interface IAttachmentsView : IView
    {
        void ShowAttachments(IList<Attachment> attachments);
    }
}
