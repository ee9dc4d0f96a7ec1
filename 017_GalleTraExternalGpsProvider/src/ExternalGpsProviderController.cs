/*
 * Dispatches JSON requests addressed to the "ExternalGpsProvider" component to configure, read or
 * close a single GPS provider. ParseAndRespond checks the component and message type, then hands
 * the raw text to a handler that deserializes it into its own message class. The controller keeps
 * at most one provider, plus the port and baud rate it was created with. configureGps must run
 * before getLocation can return anything, and closeGps drops the provider. Every path except a
 * successful location read returns an empty string.
 */
namespace GalleTraExternalGpsProvider
{
	using System;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using GalleTraCommon.JsonMessages;

	public class ExternalGpsProviderController
	{
		private IGpsProvider gps;
		private IGpsProviderFactory gpsFactory;
		/// <summary>
		/// Settings of the current provider, compared against so that a repeated configureGps for
		/// the same port can be skipped.
		/// </summary>
		private string configuredComPort = string.Empty;
		private string configuredBaudRate = string.Empty;

		public ExternalGpsProviderController(IGpsProviderFactory gpsFactory)
		{
			this.gpsFactory = gpsFactory;
		}

		public string ParseAndRespond(string data)
		{
			if (string.IsNullOrEmpty(data))
			{
				return string.Empty;
			}

			// Malformed JSON throws here, so the exception reaches the caller instead of producing
			// an empty reply.
			var jsonData = JObject.Parse(data);
			if (jsonData["component"] == null || jsonData["messageType"] == null || jsonData["component"].ToString() != "ExternalGpsProvider")
			{
				return string.Empty;
			}

			ExternalGpsProviderMessageType messageType;
			// The match is case-sensitive: "getLocation" is accepted, but "GETLOCATION" is not.
			if (!Enum.TryParse(jsonData["messageType"].ToString(), false, out messageType))
			{
				return string.Empty;
			}

			switch (messageType)
			{
				case ExternalGpsProviderMessageType.configureGps:
					return ConfigureGps(data);
				case ExternalGpsProviderMessageType.getLocation:
					return GetLocation(data);
				case ExternalGpsProviderMessageType.closeGps:
					return CloseGps(data);
				default:
					return string.Empty;
			}
		}

		private string ConfigureGps(string data)
		{
			var jsonData = JsonConvert.DeserializeObject<JsonConfigureGps>(data);
			// Reconfiguring with the same port and rate does nothing while that provider receives
			// sentences; otherwise (other setting, or a port that did not open) the old provider is
			// disposed before a new one is created.
			if (gps != null)
			{
				if (gps.IsActive && configuredComPort == jsonData.comPort && configuredBaudRate == jsonData.baudRate)
				{
					// we're already configured for this port, wait for the next message
					return string.Empty;
				}

				// disable our gps because we're configuring for new a port
				gps.Dispose();
				gps = null;
			}

			// If creation throws, for example on a non-numeric baud rate, gps stays null and the
			// previously recorded port and rate are kept.
			gps = gpsFactory.GetGpsProvider(jsonData.comPort, jsonData.baudRate);
			configuredComPort = jsonData.comPort;
			configuredBaudRate = jsonData.baudRate;
			return string.Empty;
		}

		private string GetLocation(string data)
		{
			if (this.gps == null || !gps.IsActive)
			{
				return string.Empty;
			}

			var LatestLocationData = this.gps.LastLocationData;

			// A null latitude or longitude means the provider has no current position; the other
			// fields may still be null in a reply that is sent.
			if (LatestLocationData.Latitude == null || LatestLocationData.Longitude == null)
			{
				return string.Empty;
			}

			// get the last location
			var jsonLocationData = new JsonLocationData();
			jsonLocationData.component = "ExternalGpsProvider";
			jsonLocationData.messageType = ExternalGpsProviderMessageType.locationData.ToString();
			jsonLocationData.latitude = LatestLocationData.Latitude;
			jsonLocationData.longitude = LatestLocationData.Longitude;
			jsonLocationData.altitude = LatestLocationData.Altitude;
			jsonLocationData.altitudeError = LatestLocationData.AltitudeError;
			jsonLocationData.errorRadius = LatestLocationData.ErrorRadius;
			jsonLocationData.geoidSeparation = LatestLocationData.GeoidSeparation;
			jsonLocationData.fixQuality = LatestLocationData.FixQuality;
			return JsonConvert.SerializeObject(jsonLocationData);
		}

		private string CloseGps(string data)
		{
			if (gps != null)
			{
				gps.Dispose();
			}

			// Clearing the reference makes later getLocation requests return empty until the next
			// configureGps.
			gps = null;
			return string.Empty;
		}
	}
}
