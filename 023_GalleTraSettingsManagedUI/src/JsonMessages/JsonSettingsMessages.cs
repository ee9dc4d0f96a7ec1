/*
 * Data shapes of the settings messages: JsonSettingsBoxStartingData brings current values and
 * choice lists in, and JsonSettings carries the user's choices back. The lists mark their current
 * entry with selected, which the views use to preselect a combo box item; the reply sends plain
 * ids and the extent's x and y instead of whole entries. Property names are lower camel case on
 * both sides.
 */
namespace GalleTraCommon.JsonMessages
{
    /// <summary>
    /// The host's start message for the settings window: the current settings, and the choices
    /// (the current one marked "selected").
    /// </summary>
    public class JsonSettingsBoxStartingData
    {
        public JsonWindowPosition parentWindowPosition { get; set; }
        public string startingDialog { get; set; }
        public string locationDeviceType { get; set; }
        public string comPort { get; set; }
        /// <summary>
        /// A string here but a uint in JsonSettings.
        /// </summary>
        public string baudRate { get; set; }
        public bool adjustPoleHeight { get; set; }
        public double poleHeight { get; set; }
        public int rubberbandMaxDist { get; set; }
        public bool rubberbandAlwaysOn { get; set; }
        public string geoidAdjustmentMode { get; set; }
        public JsonExtent[] extents { get; set; }
        public JsonLanguage[] applicationLanguages { get; set; }
        public JsonLanguage[] marketLanguages { get; set; }
        public JsonCoordinateSystem[] coordinateSystems { get; set; }
        /// <summary>
        /// Versions of every coordinate system in one list; ProjectSettingsDialog filters it by
        /// cosysId.
        /// </summary>
        public JsonCoordinateSystemVer[] coordinateSystemsVer { get; set; }
        public string geoidFilename { get; set; }
        /// <summary>
        /// GeneralSettingsDialog clamps this into 10 to 100 when showing it.
        /// </summary>
        public int formWidthPercentageSetting { get; set; }
    }

    public class JsonExtent
    {
        public int x { get; set; }
        public int y { get; set; }
        /// <summary>
        /// The views preselect the first entry marked selected; with none marked the combo box
        /// shows no choice.
        /// </summary>
        public bool selected { get; set; }
    }

    public class JsonLanguage
    {
        public int id { get; set; }
        public string name { get; set; }
        public bool selected { get; set; }
    }

    public class JsonCoordinateSystem
    {
        public string id { get; set; }
        public string name { get; set; }
        public bool selected { get; set; }
    }

    /// <summary>
    /// A version of the coordinate system cosysId.
    /// </summary>
    public class JsonCoordinateSystemVer
    {
        public string id { get; set; }
        /// <summary>
        /// Matched against JsonCoordinateSystem.id to list only the versions of the chosen system.
        /// </summary>
        public string cosysId { get; set; }
        public string name { get; set; }
        public bool selected { get; set; }
    }

    /// <summary>
    /// The settings the user chose (messageType OK), or the coordinate system whose geoid file is
    /// asked for (GeoidFilename).
    /// </summary>
    public class JsonSettings : JsonMessage
    {
        public string locationDeviceType { get; set; }
        public string comPort { get; set; }
        public uint baudRate { get; set; }
        public bool adjustPoleHeight { get; set; }
        public double poleHeight { get; set; }
        public int rubberbandMaxDist { get; set; }
        public bool rubberbandAlwaysOn { get; set; }
        public string geoidAdjustmentMode { get; set; }
        /// <summary>
        /// GeneralSettingsDialog reports 0 for both extent values when no extent is chosen.
        /// </summary>
        public int extentX { get; set; }
        public int extentY { get; set; }
        /// <summary>
        /// 0 when no language is chosen on the general page.
        /// </summary>
        public int applicationLanguageId { get; set; }
        public int marketLanguageId { get; set; }
        public int formWidthPercentageSetting { get; set; }
        /// <summary>
        /// Null when a combo box on the project page has no selection.
        /// </summary>
        public string cosysId { get; set; }
        public string cosysVerId { get; set; }
        public string geoidFilename { get; set; }
    }
}
