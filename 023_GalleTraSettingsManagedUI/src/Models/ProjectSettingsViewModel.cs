/*
 * Plain holder for the coordinate system, its version and the geoid file picked in the project
 * dialog.
 */
namespace GalleTraSettingsManagedUI.Models
{
    public class ProjectSettingsViewModel
    {
        public string CoordinateSystemId
        { get; set; }

        public string CoordinateSystemVerId
        { get; set; }

        public string GeoidFilename
        { get; set; }
    }
}
