/*
 * Parameterless callback type for the StartContinuousUpdate event of IInfoBoxView.
 */
namespace GalleTraInfoBoxManagedUI.Views
{
    public delegate void LocateTabOpenedHandler();
}
