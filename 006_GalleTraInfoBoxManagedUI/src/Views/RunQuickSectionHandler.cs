/*
 * Parameterless callback type for the RunQuickSection event of IInfoBoxView.
 */
namespace GalleTraInfoBoxManagedUI.Views
{
    public delegate void RunQuickSectionHandler();
}
