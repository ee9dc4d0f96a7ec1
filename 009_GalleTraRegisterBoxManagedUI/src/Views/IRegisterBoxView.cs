using GalleTraRegisterBoxManagedUI.Models;

namespace GalleTraRegisterBoxManagedUI.Views
{
    /// <summary>
    /// Interface that a RegisterBox ViewModel must support to cooperate with the live view.
    /// </summary>
    public interface IRegisterBoxView
    {
        void StartRegisterBox(StartViewModel viewModel);
        void StopRegisterBox();

        void ShowStartDialog(IRegisterStartDialogView view);
        void ShowRenameDialog(IRegisterRenameDialogView view);
        void ShowGeometryDialog(IRegisterGeometryDialogView view);
        void ShowSummaryDialog(IRegisterSummaryDialogView view);
        void ShowAttachmentsDialog(IRegisterAttachmentsDialogView view);

        /// <summary>
        /// The presenter reads this to hand the same scale to child views such as the camera box.
        /// </summary>
        float Dpi { get; }

        /// <summary>
        /// Called after attachments change so the box can show the current count.
        /// </summary>
        void UpdateNumberOfAttachments(int numberOfAttachments);
    }
}
