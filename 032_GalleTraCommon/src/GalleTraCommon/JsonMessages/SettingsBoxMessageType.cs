/*
 * Numbers the settings box message kinds, from Cancel as 0 through GeoidFilename as 3.
 */
namespace GalleTraCommon.JsonMessages
{
    // Settings menu messageTypes
    public enum SettingsBoxMessageType
    {
        Cancel = 0,
        OK = 1,
        RestoreDefaultSettings = 2,
        GeoidFilename = 3
    }
}
