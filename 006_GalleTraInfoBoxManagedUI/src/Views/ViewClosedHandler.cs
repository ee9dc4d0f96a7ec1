/*
 * Parameterless callback type for the ViewClosed event of IInfoBoxView.
 */
namespace GalleTraInfoBoxManagedUI.Views
{
    public delegate void ViewClosedHandler();
}
