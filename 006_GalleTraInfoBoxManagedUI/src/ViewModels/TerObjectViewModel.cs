/*
 * Wraps the TerObject that the view should display.
 */
using GalleTraCommon.TerObjects;

namespace GalleTraInfoBoxManagedUI.ViewModels
{
    public class TerObjectViewModel
    {
        public TerObject TerObjectToDisplay { get; set; }
    }
}
