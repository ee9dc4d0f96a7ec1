/*
 * Plain holder for the values the general settings dialog hands back through its view's
 * GeneralSettingsModel property.
 */
namespace GalleTraSettingsManagedUI.Models
{
    public class GeneralSettingsViewModel
    {
        public int ApplicationLanguageId
        { get; set; }

        public int MarketLanguageId
        { get; set; }

        public int ExtentX
        { get; set; }

        public int ExtentY
        { get; set; }

        public int FormWidthPercentage
        { get; set; }
    }
}
