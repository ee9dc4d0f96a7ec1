/*
 * Signature of the event the view raises when the user picks a map area.
 */
using GalleTraCommon.JsonMessages;

namespace GalleTraMapAreasManagedUI.Views
{
    public delegate void Navigate(JsonMapArea mapArea);
}
