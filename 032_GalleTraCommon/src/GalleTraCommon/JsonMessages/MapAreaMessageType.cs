/*
 * Lists the map area message kinds; Navigate, value 0, is the only one.
 */
namespace GalleTraCommon.JsonMessages
{
    public enum MapAreaMessageType
    {
        Navigate = 0
    }
}
