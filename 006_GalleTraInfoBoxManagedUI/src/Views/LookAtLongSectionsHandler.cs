/*
 * Parameterless callback type for the LookAtLongSections event of IInfoBoxView.
 */
namespace GalleTraInfoBoxManagedUI.Views
{
    public delegate void LookAtLongSectionsHandler();
}
