/*
 * Parameterless callback type for the DeleteObject event of IInfoBoxView.
 */
namespace GalleTraInfoBoxManagedUI.Views
{
    public delegate void DeleteObjectHandler();
}
