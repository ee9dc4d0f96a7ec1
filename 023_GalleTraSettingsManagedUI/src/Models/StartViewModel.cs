/*
 * Wraps the settings box's JSON starting data in read-only properties that the dialog views
 * receive. The constructor parses once into a private field, and every property reads that field
 * on each access. Enum-valued settings arrive as text and are converted with Enum.TryParse, each
 * falling back to a fixed member when parsing fails.
 */
using Newtonsoft.Json;
using System.Drawing;
using GalleTraCommon.JsonMessages;

namespace GalleTraSettingsManagedUI.Models
{
    public enum SettingsDialogs
    {
        NotSpecified,
        General,
        Location,
        Project
    }

    public enum LocationDeviceTypes
    {
        ComGPSBased,
        SensorBased,
        Unknown
    }

    public enum GeoidAdjustmentMode
    {
        GeoidSeparationIncluded,
        GeoidSeparationNotIncluded,
        UseRawValue
    }

    public class StartViewModel
    {
        private readonly JsonSettingsBoxStartingData startingData;

        /// <summary>
        /// All parsing happens here; the properties below only read from startingData.
        /// </summary>
        public StartViewModel(string json)
        {
            startingData = JsonConvert.DeserializeObject<JsonSettingsBoxStartingData>(json);
        }
        public Point ParentWindowUpperLeft => new Point(startingData.parentWindowPosition.topLeft.x, startingData.parentWindowPosition.topLeft.y);
        public Point ParrentWindowBottomRight => new Point(startingData.parentWindowPosition.bottomRight.x, startingData.parentWindowPosition.bottomRight.y);
        /// <summary>
        /// Enum.TryParse is case-sensitive here and also accepts numeric text, so "1" gives
        /// SensorBased; null or unmatched text gives Unknown.
        /// </summary>
        public LocationDeviceTypes LocationDeviceType => System.Enum.TryParse(startingData.locationDeviceType, out LocationDeviceTypes deviceType) ? deviceType : LocationDeviceTypes.Unknown;

        /// <summary>
        /// Unlike the other two enums, unparsable text falls back to UseRawValue, not to a
        /// dedicated unknown member.
        /// </summary>
        public GeoidAdjustmentMode GeoidAdjustmentMode => System.Enum.TryParse(startingData.geoidAdjustmentMode, out GeoidAdjustmentMode mode) ? mode:GeoidAdjustmentMode.UseRawValue;

        public string ComPort => startingData.comPort;

        public string BaudRate => startingData.baudRate;

        public bool AdjustPoleHeight => startingData.adjustPoleHeight;

        public double PoleHeight => startingData.poleHeight;

        public int RubberbandMaxDist => startingData.rubberbandMaxDist;

        public bool RubberbandAlwaysOn => startingData.rubberbandAlwaysOn;

        public JsonExtent[] Extents => startingData.extents;

        public JsonLanguage[] ApplicationLanguages => startingData.applicationLanguages;

        public JsonLanguage[] MarketLanguages => startingData.marketLanguages;

        public JsonCoordinateSystem[] CoordinateSystems => startingData.coordinateSystems;

        public JsonCoordinateSystemVer[] CoordinateSystemsVer => startingData.coordinateSystemsVer;

        public string GeoidFilename => startingData.geoidFilename;

        public int FormWidthPercentage => startingData.formWidthPercentageSetting;

        /// <summary>
        /// NotSpecified is returned when the starting dialog text is missing or names no member.
        /// </summary>
        public SettingsDialogs StartingDialog => System.Enum.TryParse(startingData.startingDialog, out SettingsDialogs dialog) ? dialog : SettingsDialogs.NotSpecified;
    }
}
