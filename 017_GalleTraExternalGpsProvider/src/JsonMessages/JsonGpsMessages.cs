namespace GalleTraCommon.JsonMessages
{
    /// <summary>
    /// Asks for the receiver on a serial port, e.g.
    /// {"component":"ExternalGpsProvider","messageType":"configureGps","comPort":"COM3","baudRate":"4800"}.
    /// </summary>
    public class JsonConfigureGps : JsonMessage
    {
        public string comPort { get; set; }
        public string baudRate { get; set; }
    }

    /// <summary>
    /// The answer to getLocation: degrees, metres and the GGA fix quality.
    /// </summary>
    public class JsonLocationData : JsonMessage
    {
        public double? latitude { get; set; }
        public double? longitude { get; set; }
        public double? altitude { get; set; }
        public double? altitudeError { get; set; }
        public double? errorRadius { get; set; }
        public double? geoidSeparation { get; set; }
        public uint? fixQuality { get; set; }
    }
}
