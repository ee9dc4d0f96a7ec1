/*
 * Parameterless signature that the dialog views use for their cancel events.
 */
namespace GalleTraRegisterBoxManagedUI.Views
{
    public delegate void CancelClickedHandler();
}
