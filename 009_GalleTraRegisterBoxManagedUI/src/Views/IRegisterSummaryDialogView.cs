using GalleTraRegisterBoxManagedUI.Models;
using GalleTraCommon.JsonMessages;
using GalleTraCommon.Views;

namespace GalleTraRegisterBoxManagedUI.Views
{
    /// <summary>
    /// Interface that a RegisterSummary ViewModel must support to cooperate with the live view.
    /// </summary>
    public interface IRegisterSummaryDialogView : IView
    {
        event CancelClickedHandler Cancel;
        event StoreClickedHandler Store;
        event TakePictureClickedHandler AddAPicture;
        void ShowGeometryInfo(GeometryInfoViewModel viewModel);
        void UpdateTakingPictureAvailability(bool cameraAvailable);
        /// <summary>
        /// The presenter reads the geometry to store from the view when Store is raised.
        /// </summary>
        JsonStoreGeometry GeometryModel { get; }
    }

    /// <summary>
    /// Takes no arguments; the handler collects what it needs from the view.
    /// </summary>
    public delegate void StoreClickedHandler();
}
