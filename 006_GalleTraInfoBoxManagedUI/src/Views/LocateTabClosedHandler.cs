/*
 * Parameterless callback type for the StopContinuousUpdate event of IInfoBoxView.
 */
namespace GalleTraInfoBoxManagedUI.Views
{
    public delegate void LocateTabClosedHandler();
}
