/*
 * Drives the external GPS provider through its JSON message interface. One test serves fixed NMEA
 * sentences on a port and checks the parsed location. The others check that configureGps can be
 * repeated after a failure, either when the factory refuses a port or when no receiver is present
 * yet. Requests use single quotes, which the provider accepts.
 */
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

public class GpsProviderTests
{
    /// <summary>
    /// For example, Request("closeGps") gives
    /// {'component':'ExternalGpsProvider','messageType':'closeGps'}; extra is inserted before the
    /// closing brace and must start with a comma.
    /// </summary>
    static string Request(string type, string extra = "") => "{'component':'ExternalGpsProvider','messageType':'" + type + "'" + extra + "}";

    [Fact]
    public void TheLocationComesFromTheReceiversSentences()
    {
        // An RTK fix with HDOP 1.5 and a Garmin-less receiver: the error radius is the scaled-down DOP.
        using (var gps = new NmeaPty(
            "$GPGGA,123519,4807.038,N,01131.000,E,4,08,1.5,545.4,M,46.9,M,,*4F",
            "$GPRMC,123519,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W*6A"))
        {
            var provider = new GalleTraExternalGpsProvider.GalleTraExternalGpsProvider();
            Assert.Equal("", provider.Invoke(Request("configureGps", ",'comPort':'" + gps.Port + "','baudRate':'4800'")));
            string answer = "";
            Assert.True(Ui.WaitFor(() => (answer = provider.Invoke(Request("getLocation"))) != "", 5000));

            var location = JObject.Parse(answer);
            Assert.Equal("locationData", (string)location["messageType"]);
            // GGA gives degrees and minutes: 4807.038 N is 48 + 7.038/60 = 48.1173, and 01131.000
            // E is 11 + 31/60 = 11.516667.
            Assert.Equal(48.1173, (double)location["latitude"], 4);
            Assert.Equal(11.516667, (double)location["longitude"], 5);
            // The altitude is the GGA antenna height, 545.4, without the 46.9 geoid separation
            // added.
            Assert.Equal(545.4, (double)location["altitude"]);
            Assert.Equal(0.06, (double)location["errorRadius"], 6);
            Assert.Equal(4, (int)location["fixQuality"]);

            // After closeGps, getLocation answers empty again, and so does the capitalised
            // GetLocation.
            Assert.Equal("", provider.Invoke(Request("closeGps")));
            Assert.Equal("", provider.Invoke(Request("getLocation")));
            Assert.Equal("", provider.Invoke(Request("GetLocation")));
        }
    }

    class Provider : GalleTraExternalGpsProvider.IGpsProvider
    {
        public bool Disposed;
        /// <summary>
        /// Reports active until Dispose is called and always returns an empty location.
        /// </summary>
        public bool IsActive => !Disposed;
        public GalleTraExternalGpsProvider.LocationData LastLocationData => default(GalleTraExternalGpsProvider.LocationData);
        public void Dispose() => Disposed = true;
    }

    /// <summary>Makes providers, except for COM9, which is refused as a busy port is.</summary>
    class Factory : GalleTraExternalGpsProvider.IGpsProviderFactory
    {
        public readonly System.Collections.Generic.List<string> Made = new System.Collections.Generic.List<string>();
        public GalleTraExternalGpsProvider.IGpsProvider GetGpsProvider(string port, string baudRate)
        {
            Made.Add(port + "@" + baudRate);
            if (port == "COM9")
                throw new UnauthorizedAccessException("Access to the port 'COM9' is denied.");
            return new Provider();
        }
    }

    [Fact]
    public void AfterAFailedReconfigureTheOldPortCanBeConfiguredAgain()
    {
        var factory = new Factory();
        var controller = new GalleTraExternalGpsProvider.ExternalGpsProviderController(factory);
        controller.ParseAndRespond(Request("configureGps", ",'comPort':'COM3','baudRate':'4800'"));
        Assert.Throws<UnauthorizedAccessException>(() => controller.ParseAndRespond(Request("configureGps", ",'comPort':'COM9','baudRate':'4800'")));
        controller.ParseAndRespond(Request("configureGps", ",'comPort':'COM3','baudRate':'4800'"));
        // Three factory calls show that the third configure still reached the factory after the
        // failed one.
        Assert.Equal(new[] { "COM3@4800", "COM9@4800", "COM3@4800" }, factory.Made);
    }

    [Fact]
    public void AReceiverPluggedInAfterAFailedConfigureIsUsedOnTheNextConfigure()
    {
        // The port path lies in a folder that does not exist yet, so the first configure finds no
        // receiver and still answers empty.
        string port = Path.Combine(Path.GetTempPath(), "late-" + Guid.NewGuid().ToString("N"), "gps");
        var provider = new GalleTraExternalGpsProvider.GalleTraExternalGpsProvider();
        string configure = Request("configureGps", ",'comPort':'" + port + "','baudRate':'4800'");
        Assert.Equal("", provider.Invoke(configure));
        using (new NmeaPty(port, new[] {
            "$GPRMC,123519,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W*6A",
            "$GPGGA,123519,4807.038,N,01131.000,E,4,08,1.5,545.4,M,46.9,M,,*4F" }))
        {
            try
            {
                // Configuring the same port again must pick up the receiver that now exists and
                // yield a location; here the sentences come in the other order, RMC before GGA.
                Assert.Equal("", provider.Invoke(configure));
                Assert.True(Ui.WaitFor(() => provider.Invoke(Request("getLocation")) != "", 5000));
            }
            finally
            {
                // closeGps runs before the receiver is disposed, even when an assertion fails.
                provider.Invoke(Request("closeGps"));
            }
        }
    }
}
