/*
 * Fixed ids the settings views pass to DrcResources.GetString for label and button texts. Each
 * value must equal the id of its string in those resources, so changing a number changes the text
 * shown.
 */
namespace GalleTraSettingsManagedUI
{
    /// <summary>
    /// Resource ids of the settings texts (see GalleTraCommon's DrcResources).
    /// </summary>
    public static class DRC_STR
    {
        /// <summary>
        /// Location page ids, from the data source and COM port to the autodetect and diagnostics
        /// texts.
        /// </summary>
        public const uint LOCATION_DLG_SOURCE_COM_PORT = 1410;
        public const uint LOCATION_DLG_SENSOR = 1411;
        public const uint LOCATION_DLG_TEST_GPS = 1412;
        public const uint LOCATION_DLG_LOCATION_SOURCE = 1413;
        public const uint LOCATION_DLG_COM_PORT = 1414;
        public const uint LOCATION_DLG_BAUD_RATE = 1415;
        public const uint LOCATION_DLG_GPS_STATUS = 1416;
        public const uint LOCATION_DLG_AUTODETECT_COM_PORT = 1417;
        /// <summary>
        /// General page labels used by GeneralSettingsDialog, with 1422 as the restore button and
        /// 1427 as the width row.
        /// </summary>
        public const uint GENERAL_DLG_APPLICATION_LANGUAGE = 1419;
        public const uint GENERAL_DLG_MARKET_LANGUAGE = 1420;
        public const uint GENERAL_DLG_EXTENT = 1421;
        public const uint GENERAL_DLG_RESTORE_DEFAULT_MENUS = 1422;
        /// <summary>
        /// Project page labels used by ProjectSettingsDialog for the coordinate system, version and
        /// geoid file rows.
        /// </summary>
        public const uint PROJECT_DLG_COORDINATE_SYSTEM = 1424;
        public const uint PROJECT_DLG_COORDINATE_SYSTEM_VER = 1425;
        public const uint PROJECT_DLG_GEOID_FILE = 1426;
        public const uint GENERAL_DLG_FORM_WIDTH = 1427;
        public const uint LOCATION_DLG_ADJUST_POLE_HEIGHT = 1428;
        public const uint LOCATION_DLG_RUBBERBAND_MAX_DIST = 1429;
        public const uint LOCATION_DLG_RUBBERBAND_ALWAYS_ON = 1430;
        public const uint LOCATION_DLG_GEOID = 1431;
        public const uint LOCATION_DLG_GEOID_MODES = 1432;
        public const uint LOCATION_DLG_AUTODETECT_START = 1433;
        public const uint LOCATION_DLG_AUTODETECT_CANCEL = 1434;
        public const uint LOCATION_DLG_AUTODETECT_CANCELED = 1435;
        public const uint LOCATION_DLG_AUTODETECT_FAILED = 1436;
        public const uint LOCATION_DLG_AUTODETECT_RESULT = 1437;
        public const uint LOCATION_DLG_COMP_PORT_REQUIRED = 1438;
        public const uint LOCATION_DLG_COM_PORT_DIAGNOSTICS_START = 1439;
        public const uint LOCATION_DLG_COM_PORT_DIAGNOSTICS_SOURCE = 1440;
        public const uint LOCATION_DLG_COM_PORT_DIAGNOSTICS_STATUS = 1441;
        /// <summary>
        /// Texts of the OK and Cancel buttons on both settings pages.
        /// </summary>
        public const uint APP_OK = 1442;
        public const uint APP_CANCEL = 1443;
    }
}
