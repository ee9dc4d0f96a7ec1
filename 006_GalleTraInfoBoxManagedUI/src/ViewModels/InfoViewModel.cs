/*
 * Holds the resource id of the info message to show.
 */
namespace GalleTraInfoBoxManagedUI.ViewModels
{
    public class InfoViewModel
    {
        public uint InfoMessage { get; set; }
    }
}
