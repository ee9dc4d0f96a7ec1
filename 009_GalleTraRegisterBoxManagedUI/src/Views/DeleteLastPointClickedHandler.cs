/*
 * Parameterless signature for the event that removes the last placed point.
 */
namespace GalleTraRegisterBoxManagedUI.Views
{
    public delegate void DeleteLastPointClickedHandler();
}
