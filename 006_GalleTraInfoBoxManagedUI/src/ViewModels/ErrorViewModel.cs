/*
 * Holds the resource id of the error label to show.
 */
namespace GalleTraInfoBoxManagedUI.ViewModels
{
    public class ErrorViewModel
    {
        public uint ErrorLabel { get; set; }
    }
}
