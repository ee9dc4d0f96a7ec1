/*
 * Declares the geometry dialog's contract. The view raises cancel, OK, delete-last-point and
 * create-point-here events. A presenter sends it start data, geometry progress notices and
 * location availability.
 */
using GalleTraRegisterBoxManagedUI.Models;
using GalleTraCommon.Views;

namespace GalleTraRegisterBoxManagedUI.Views
{
    /// <summary>
    /// Interface that a RegisterGeometry ViewModel must support to cooperate with the live view.
    /// </summary>
    public interface IRegisterGeometryDialogView : IView
    {
        event CancelClickedHandler Cancel;
        event OkClickedHandler Ok;
        event DeleteLastPointClickedHandler DeleteLastPoint;
        event CreatePointWhereIAmClickedHandler CreatePointWhereIAm;
        void SetStartData(StartRegisterGeometryViewModel viewModel);
        void GeometryAddedByUser();
        void GeometryPartiallyAddedByUser();
        void GeometryConstructableAddedByUser();
        void GeometryConstructionStartedByUser();
        void UpdateLocationAvailability(bool locationAvailable);
    }

    /// <summary>
    /// OK carries no arguments here, unlike the rename dialog's handler, which passes a name.
    /// </summary>
    public delegate void OkClickedHandler();
}
