namespace GalleTraCommon.JsonMessages
{
    // Settings menu messageTypes
    public enum SettingsBoxMessageType
    {
        /// <summary>
        /// Message numbers are shared with the other side, so keep existing values fixed.
        /// </summary>
        Close = 0,
        StoreSettings = 1,
        RestoreDefaultMenus = 2,
        GetGeoidFilename = 3
    }
}
