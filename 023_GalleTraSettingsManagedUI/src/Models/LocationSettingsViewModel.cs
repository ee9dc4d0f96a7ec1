/*
 * Plain holder for the location values the location dialog hands back; its fields match the
 * location properties of StartViewModel.
 */
namespace GalleTraSettingsManagedUI.Models
{
    public class LocationSettingsViewModel
    {
        public LocationDeviceTypes LocationDeviceType
        { get; set; }

        public string ComPort
        { get; set; }

        /// <summary>
        /// Kept as text, like StartViewModel.BaudRate and the baudRate argument of
        /// TestGPSClickedHandler.
        /// </summary>
        public string BaudRate
        { get; set; }

        public bool AdjustPoleHeight
        { get; set; }

        public double PoleHeight
        { get; set; }

        public int RubberbandMaxDist
        { get; set; }

        public bool RubberbandAlwaysOn
        { get; set; }

        public GeoidAdjustmentMode GeoidAdjustmentMode
        { get; set; }
    }
}
