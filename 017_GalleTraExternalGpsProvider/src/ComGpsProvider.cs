/*
 * Reads NMEA sentences from a serial port and folds them into one latest-position record that
 * callers poll. The constructor opens the port through the NmeaParser device and subscribes to its
 * message event. Each incoming sentence copies the stored LocationData, updates only the fields
 * that sentence type carries with a fresh timestamp, and writes the copy back. Reads go through
 * LastLocationData, which hides any field not refreshed within 15 seconds, while IsActive reports
 * whether any sentence at all arrived in that window. Dilution-of-precision values are turned into
 * metres using the fix quality last seen in a GGA sentence, and once a Garmin PGRME sentence
 * appears its error figures replace the DOP-based ones.
 */
namespace GalleTraExternalGpsProvider
{
	using System;
	using System.IO.Ports;
	using System.Threading.Tasks;
	using NmeaParser;
	using NmeaParser.Messages;
	using NmeaParser.Messages.Garmin;
	using ValroLor;

	public class ComGpsProvider : IGpsProvider, IDisposable
	{
		private const double DOPAccuracyFactor = 4.0; // this is a number based on experimentation in the field
		/// <summary>
		/// Extra multiplier applied to a DOP value, before DOPAccuracyFactor, while the last GGA
		/// fix quality is RTK or float RTK.
		/// </summary>
		private const double RtkAccuracyFactor = 0.01;

		private SerialPort port;
		private SerialPortDevice nmeaDevice;
		/// <summary>
		/// Last non-invalid GGA fix quality; DOPToMeters reads it, so a GGA sentence changes how
		/// later GSA and GNS DOP values are scaled.
		/// </summary>
		private Gga.FixQuality lastFixQuality;
		private object LastLocationDataLock = new object();
		/// <summary>
		/// Because LocationData is a struct, each read and write copies the whole record, and the
		/// property does that copy under LastLocationDataLock.
		/// </summary>
		private LocationData _LastLocationData;

		/// <summary>
		/// One age limit serves both to hide stale fields and to decide IsActive.
		/// </summary>
		private readonly TimeSpan VALID_LOCATIONDATA_TIMESPAN = new TimeSpan(0, 0, 15);

		/// <summary>
		/// Stays DateTime.MinValue until the first sentence arrives, so IsActive is false before
		/// any data.
		/// </summary>
		private DateTime LastMessageReceived;
		/// <summary>
		/// Set by the first PGRME sentence and never cleared; after that, GGA HDOP and all GSA
		/// sentences leave the accuracy fields alone.
		/// </summary>
		private bool IsThisGarminAccuracy;

		public LocationData LastLocationData
		{
			get
			{
				LocationData currentLocationData;
				lock (LastLocationDataLock)
				{
					currentLocationData = _LastLocationData;
				}

				// Each field group is aged by its own timestamp, and only the local copy is
				// changed, so the stored record keeps its values. Groups never stamped still hold
				// DateTime.MinValue and are always nulled. Example: with GGA altitude last seen 20
				// s ago and an RMC position 1 s ago, Altitude comes back null while Latitude and
				// Longitude stay. GeoidSeparation and FixQuality have no timestamp and are never
				// aged out.
				if (DateTime.Now - currentLocationData.AltitudeTimeStamp > VALID_LOCATIONDATA_TIMESPAN)
				{
					currentLocationData.Altitude = null;
				}

				if (DateTime.Now - currentLocationData.VAccuracyTimeStamp > VALID_LOCATIONDATA_TIMESPAN)
				{
					currentLocationData.AltitudeError = null;
				}

				if (DateTime.Now - currentLocationData.HAccuracyTimeStamp > VALID_LOCATIONDATA_TIMESPAN)
				{
					currentLocationData.ErrorRadius = null;
				}

				if (DateTime.Now - currentLocationData.LatLongTimeStamp > VALID_LOCATIONDATA_TIMESPAN)
				{
					currentLocationData.Longitude = null;
					currentLocationData.Latitude = null;
				}

				return currentLocationData;
			}

			private set
			{
				lock (LastLocationDataLock)
				{
					this._LastLocationData = value;
				}

				return;
			}
		}

		/// <summary>
		/// Lock-guarded access to the fix quality that the message handler writes and DOPToMeters
		/// reads.
		/// </summary>
		private Gga.FixQuality LastFixQuality
		{
			get
			{
				lock (LastLocationDataLock)
				{
					return lastFixQuality;
				}
			}

			set
			{
				lock (LastLocationDataLock)
				{
					lastFixQuality = value;
				}

				return;
			}
		}

		public bool IsActive
		{
			get
			{
				// Any sentence counts, including types this class ignores and ones dropped for
				// lacking a fix, because the timestamp is set before the type checks.
				if (DateTime.Now - LastMessageReceived < VALID_LOCATIONDATA_TIMESPAN)
				{
					return true;
				}

				return false;
			}
		}

		public ComGpsProvider(string port, string baudRate)
		{
			// Convert.ToInt32 throws FormatException for a non-numeric baud rate, so construction
			// fails before any port is opened.
			this.port = new SerialPort(port, Convert.ToInt32(baudRate));
			this.nmeaDevice = new SerialPortDevice(this.port);

			// The handler is attached before the open call, so it is in place for the first
			// sentence the device raises.
			this.nmeaDevice.MessageReceived += nmeaDevice_MessageReceived;

			try
			{
				// Blocks the constructor until the asynchronous open finishes. Only IOException is
				// caught: the object is then returned with no open port and IsActive stays false,
				// while other exceptions reach the caller.
				Task.Run(() => this.nmeaDevice.OpenAsync()).GetAwaiter().GetResult();
			}
			catch (System.IO.IOException e)
			{
				Logger.Error(e.Message);
				return;
			}
		}

		private void nmeaDevice_MessageReceived(object sender, NmeaParser.NmeaMessageReceivedEventArgs args)
		{
			// One timestamp is shared by every field this sentence updates and by the activity
			// check.
			DateTime MessageReceivedTimeStamp = DateTime.Now;

			this.LastMessageReceived = MessageReceivedTimeStamp;

			// Working on a copy means fields this sentence does not carry keep their previous
			// values and timestamps.
			LocationData TempLocationData = _LastLocationData;

			if (args.Message is Rmc)
			{
				Rmc message = args.Message as Rmc;
				// A void RMC leaves the record unchanged, though it still counted toward IsActive.
				if (!message.Active)
				{
					return;
				}

				// we should have a valid fix if we have gotten this message

				if (!Double.IsNaN(message.Latitude) && !Double.IsNaN(message.Longitude))
				{
					TempLocationData.Latitude = message.Latitude;
					TempLocationData.Longitude = message.Longitude;

					TempLocationData.LatLongTimeStamp = MessageReceivedTimeStamp;
				}

				this.LastLocationData = TempLocationData;
			}
			else if (args.Message is Gga)
			{
				Gga message = args.Message as Gga;

				// An invalid GGA leaves both the record and LastFixQuality as they were, so DOP
				// scaling keeps using the previous quality.
				if (message.Quality == Gga.FixQuality.Invalid)
				{
					return;
				}

				// Stored before the HDOP conversion below, because DOPToMeters reads it.
				this.LastFixQuality = message.Quality;

				// Maps the library enum to the numbers 1 through 8 reported to callers.
				switch (this.LastFixQuality)
				{
					case Gga.FixQuality.Invalid:
						break;
					case Gga.FixQuality.GpsFix:
						TempLocationData.FixQuality = 1U;
						break;
					case Gga.FixQuality.DgpsFix:
						TempLocationData.FixQuality = 2U;
						break;
					case Gga.FixQuality.PpsFix:
						TempLocationData.FixQuality = 3U;
						break;
					case Gga.FixQuality.Rtk:
						TempLocationData.FixQuality = 4U;
						break;
					case Gga.FixQuality.FloatRtk:
						TempLocationData.FixQuality = 5U;
						break;
					case Gga.FixQuality.Estimated:
						TempLocationData.FixQuality = 6U;
						break;
					case Gga.FixQuality.ManualInput:
						TempLocationData.FixQuality = 7U;
						break;
					case Gga.FixQuality.Simulation:
						TempLocationData.FixQuality = 8U;
						break;
				}

				if (!Double.IsNaN(message.Altitude))
				{
					TempLocationData.Altitude = message.Altitude;

					TempLocationData.AltitudeTimeStamp = MessageReceivedTimeStamp;
				}

				if (!Double.IsNaN(message.Latitude) && !Double.IsNaN(message.Longitude))
				{
					TempLocationData.Latitude = message.Latitude;
					TempLocationData.Longitude = message.Longitude;

					TempLocationData.LatLongTimeStamp = MessageReceivedTimeStamp;
				}

				// we should have a valid fix (at least == Gga.FixQuality.GpsFix)
				if (!IsThisGarminAccuracy && message.Hdop > 0.0)
				{
					// NMEA output + external GPS that doesn't output Garmin sentences
					TempLocationData.ErrorRadius = HdopToMeters(message.Hdop);

					TempLocationData.HAccuracyTimeStamp = MessageReceivedTimeStamp;
				}

				// Geoid separation has no timestamp, so the last valid value is kept indefinitely.
				if (!double.IsNaN(message.GeoidalSeparation))
				{
					TempLocationData.GeoidSeparation = message.GeoidalSeparation;
				}

				this.LastLocationData = TempLocationData;
			}
			else if (args.Message is Gll)
			{
				Gll message = args.Message as Gll;
				if (!message.DataActive)
				{
					return;
				}

				if (!double.IsNaN(message.Latitude) && !double.IsNaN(message.Longitude))
				{
					TempLocationData.Latitude = message.Latitude;
					TempLocationData.Longitude = message.Longitude;

					TempLocationData.LatLongTimeStamp = MessageReceivedTimeStamp;
				}

				this.LastLocationData = TempLocationData;
			}
			else if (args.Message is Gsa)
			{
				// After a PGRME sentence, GSA is ignored entirely and the Garmin errors stay in
				// place.
				if (IsThisGarminAccuracy)
				{
					return;
				}

				Gsa message = args.Message as Gsa;
				// Sentences for a 2D fix or no fix are dropped, so AltitudeError is derived only
				// from 3D fixes.
				if (message.Fix != Gsa.FixType.Fix3D)
				{
					return;
				}

				if (!double.IsNaN(message.Hdop) && message.Hdop > 0.0)
				{
					// NMEA output + external GPS that doesn't output Garmin sentences
					TempLocationData.ErrorRadius = HdopToMeters(message.Hdop);

					TempLocationData.HAccuracyTimeStamp = MessageReceivedTimeStamp;
				}

				if (!double.IsNaN(message.Vdop) && message.Vdop > 0.0)
				{
					// NMEA output + external GPS that doesn't output Garmin sentences
					TempLocationData.AltitudeError = VdopToMeters(message.Vdop);

					TempLocationData.VAccuracyTimeStamp = MessageReceivedTimeStamp;
				}

				this.LastLocationData = TempLocationData;
			}
			else if (args.Message is Pgrme)
			{
				Pgrme message = args.Message as Pgrme;

				// Marks the receiver as Garmin for the rest of this object's life.
				this.IsThisGarminAccuracy = true;

				// The Garmin values are stored as reported, without DOP scaling.
				TempLocationData.AltitudeError = message.VerticalError;
				TempLocationData.ErrorRadius = message.HorizontalError;

				TempLocationData.HAccuracyTimeStamp = TempLocationData.VAccuracyTimeStamp = MessageReceivedTimeStamp;

				this.LastLocationData = TempLocationData;
			}
			else if (args.Message is Pgrmz)
			{
				Pgrmz message = args.Message as Pgrmz;

				// Altitude in any other unit is ignored, leaving the record untouched.
				if (message.Unit == Pgrmz.AltitudeUnit.Feet)
				{
					TempLocationData.Altitude = FeetToMeters(message.Altitude);

					TempLocationData.AltitudeTimeStamp = MessageReceivedTimeStamp;

					this.LastLocationData = TempLocationData;
				}
			}
			else if (args.Message is Gns)
			{
				// Unlike GGA, GNS HDOP is converted even after a PGRME sentence, so it can replace
				// the Garmin horizontal error.
				Gns message = args.Message as Gns;

				// Dropped only when both GPS and GLONASS report no fix; a fix from either one is
				// accepted.
				if (message.GlonassModeIndicator == Gns.Mode.NoFix && message.GpsModeIndicator == Gns.Mode.NoFix)
				{
					return;
				}

				if (!double.IsNaN(message.Latitude) && !double.IsNaN(message.Longitude))
				{
					TempLocationData.Latitude = message.Latitude;
					TempLocationData.Longitude = message.Longitude;

					TempLocationData.LatLongTimeStamp = MessageReceivedTimeStamp;
				}

				// we should have a valid fix (at least == Gga.FixQuality.GpsFix)
				if (!double.IsNaN(message.Hdop) && message.Hdop > 0.0)
				{
					// NMEA output + external GPS
					TempLocationData.ErrorRadius = HdopToMeters(message.Hdop);

					TempLocationData.HAccuracyTimeStamp = MessageReceivedTimeStamp;
				}

				if (!double.IsNaN(message.OrthometricHeight))
				{
					// in meters
					TempLocationData.Altitude = message.OrthometricHeight;

					TempLocationData.AltitudeTimeStamp = MessageReceivedTimeStamp;
				}

				this.LastLocationData = TempLocationData;
			}
		}

		public void Dispose()
		{
			// Detaching the handler before disposing the device stops further events from updating
			// this object.
			this.nmeaDevice.MessageReceived -= nmeaDevice_MessageReceived;
			this.nmeaDevice.Dispose();
		}

		private static double FeetToMeters(double feet)
		{
			// Example: 1000 ft gives 304.80061 m.
			double meters = feet * 0.30480061;
			return meters;
		}

		private double HdopToMeters(double hdop)
		{
			return DOPToMeters(hdop);
		}

		private double VdopToMeters(double vdop)
		{
			return DOPToMeters(vdop);
		}

		private double DOPToMeters(double dop)
		{
			// Read once, so the RTK check and the scaling use the same value.
			var qualityToUse = LastFixQuality;
			if (qualityToUse == Gga.FixQuality.Rtk || qualityToUse == Gga.FixQuality.FloatRtk)
			{
				// field tests with a Hemisphere S320 GPS antenna showed that the DOP value is too large for RTK data,
				// so it is scaled down
				dop *= RtkAccuracyFactor;
			}

			// Examples: HDOP 1.5 with a GPS fix gives 1.5 × 4 = 6 m; the same HDOP under RTK gives
			// 1.5 × 0.01 × 4 = 0.06 m.
			return dop * DOPAccuracyFactor;
		}
	}
}
