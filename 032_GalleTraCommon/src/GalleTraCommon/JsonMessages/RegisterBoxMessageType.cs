namespace GalleTraCommon.JsonMessages
{
    /// <summary>
    /// Values 0 to 12 come from user actions and 13 to 16 from GPS receiver events; the numbers are
    /// the contract, so append new ones instead of renumbering.
    /// </summary>
    public enum RegisterBoxMessageType
    {
        Close = 0, // User pressed Back
        Cancel = 1, // User pressed Cancel
        CancelGeometry = 2, // User pressed Stop record
        RenameApplayer = 3,
        MakePoint = 4, // User pressed Point, waiting for GPS
        MakeLine = 5, // User pressed Line, waiting for GPS
        MakePolygon = 6, // User pressed Polygon, waiting for GPS
        OkGeometry = 7, // User called Stop record, goes to properties
        CreatePointAtCurrentLocation = 8, // User pressed Add in Line/Polygon mode
        DeleteLastPoint = 9, // User pressed Delete in Line/Polygon mode
        Store = 10, // User stored current record
        AddPicture = 11, // User asked for adding new picture to the record
        /// <summary>
        /// Sent back in answer to OkGeometry, so this is a reply type, not a user action.
        /// </summary>
        GeometryInfo = 12, // Info about current Record as response om OkGeometry message, after back to the Geometry menu

        // GPS receiver events
        LocationAvailabilityChanged = 13, // Current GPS receiver start gathering location or runs out of location
        /// <summary>
        /// Partial construction still decides whether Store is allowed, so the receiver may send
        /// this before GeometryReady.
        /// </summary>
        GeometryPartiallyConstructed = 14, // GPS receiver constructed geometry by 98% or more, Store enabled/disabled
        GeometryReady = 15, // GPS Receiver constructed geometry to 100%, OK, Store enabled/disabled
        GeometryConstructionStarted = 16, // GPS receiver started to construct geometry, need to update the Menus
    }
}
