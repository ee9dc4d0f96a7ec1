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
        Rename = 3,
        CreatePoint = 4, // User pressed Point, waiting for GPS
        CreateLine = 5, // User pressed Line, waiting for GPS
        CreatePolygon = 6, // User pressed Polygon, waiting for GPS
        Save = 7, // User called Stop record, goes to properties
        CreatePointWAmHere = 8, // User pressed Add in Line/Polygon mode
        DeleteLastPoint = 9, // User pressed Delete in Line/Polygon mode
        RegisterGeometry = 10, // User stored current record
        AddPicture = 11, // User asked for adding new picture to the record
        /// <summary>
        /// Sent back in answer to Save, so this is a reply type, not a user action.
        /// </summary>
        GeometryInfo = 12, // Info about current Record as response om Save message, after back to the Geometry menu

        // GPS receiver events
        LocationAvailability = 13, // Current GPS receiver start gathering location or runs out of location
        /// <summary>
        /// Partial construction still decides whether Store is allowed, so the receiver may send
        /// this before GeometryReadyToSave.
        /// </summary>
        GeometryPartiallyCreated = 14, // GPS receiver constructed geometry by 98% or more, Store enabled/disabled
        GeometryReadyToSave = 15, // GPS Receiver constructed geometry to 100%, OK, Store enabled/disabled
        GeometryConstructionStarted = 16, // GPS receiver started to construct geometry, need to update the Menus
        CancelRename = 17, // User cancelled the rename of the applayer
    }
}
