/*
 * Declares the start dialog's contract. The view raises rename, cancel, take-picture and point,
 * line or polygon events. A presenter sends it start data and camera availability.
 */
using GalleTraRegisterBoxManagedUI.Models;
using GalleTraCommon.Views;

namespace GalleTraRegisterBoxManagedUI.Views
{
    /// <summary>
    /// Interface that a RegisterStart ViewModel must support to cooperate with the live view.
    /// </summary>
    public interface IRegisterStartDialogView : IView
    {
        event RenameClickedHandler Rename;
        event CancelClickedHandler Cancel;
        event TakePictureClickedHandler TakeNewPicture;
        /// <summary>
        /// Point, line and polygon share one parameterless handler type, so only the event that
        /// fires tells which shape was chosen.
        /// </summary>
        event MakeGeometryClickedHandler MakePoint;
        event MakeGeometryClickedHandler MakeLine;
        event MakeGeometryClickedHandler MakePolygon;

        void SetStartData(StartViewModel viewModel);
        void UpdateTakingPictureAvailability(bool cameraAvailable);
    }

    public delegate void RenameClickedHandler();
    public delegate void TakePictureClickedHandler();
    public delegate void MakeGeometryClickedHandler();
}
