/*
 * Numbers the info box message kinds with explicit values 0 to 8, so each kind keeps a fixed
 * integer code.
 */
namespace GalleTraCommon.JsonMessages
{
    public enum InfoBoxMessageType
    {
        ObjectSelection= 0, // menu
        ViewClosed = 1,
        LookAtCrossSections = 2,
        LookAtLongSections = 3,
        RunQuickSection = 4,
        DeleteObject = 5,
        UpdateLocation = 6,
        StartContinuousUpdate = 7,
        StopContinuousUpdate = 8,
    }
}
