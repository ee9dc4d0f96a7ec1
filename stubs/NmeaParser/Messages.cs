// Stand-in for SharpGIS.NmeaParser's messages: the sentences the GPS provider reads (RMC, GGA, GLL, GSA,
// GNS and Garmin's PGRME, PGRMZ), parsed from their comma-separated fields after the checksum is checked.
using System;
using System.Globalization;
using NmeaParser.Messages.Garmin;

namespace NmeaParser.Messages
{
	public abstract class NmeaMessage
	{
		public string MessageType { get; private set; }

		/// <summary>Parses one sentence; null for an unknown type or a bad checksum.</summary>
		public static NmeaMessage Parse(string sentence)
		{
			sentence = sentence.Trim();
			// A sentence that lacks the leading "$" or fails its checksum gives null here, where
			// SharpGIS.NmeaParser's Parse throws an ArgumentException.
			if (!sentence.StartsWith("$"))
				return null;
			int star = sentence.IndexOf('*');
			string body = star < 0 ? sentence.Substring(1) : sentence.Substring(1, star - 1);
			if (star >= 0)
			{
				int sum = 0;
				foreach (char c in body) sum ^= c;
				if (!int.TryParse(sentence.Substring(star + 1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int given) || given != sum)
					return null;
			}
			string[] f = body.Split(',');
			string type = f[0].StartsWith("P") ? f[0] : (f[0].Length == 5 ? f[0].Substring(2) : f[0]);
			NmeaMessage m;
			switch (type)
			{
				case "RMC": m = new Rmc(); break;
				case "GGA": m = new Gga(); break;
				case "GLL": m = new Gll(); break;
				case "GSA": m = new Gsa(); break;
				case "GNS": m = new Gns(); break;
				case "PGRME": m = new Pgrme(); break;
				case "PGRMZ": m = new Pgrmz(); break;
				// An unrecognised sentence type gives null here, where SharpGIS.NmeaParser returns
				// an UnknownMessage that holds the raw fields.
				default: return null;
			}
			m.MessageType = f[0];
			m.Load(f);
			return m;
		}

		protected abstract void Load(string[] f);

		protected static string Field(string[] f, int i) => i < f.Length ? f[i] : "";

		protected static double Number(string[] f, int i) =>
			double.TryParse(Field(f, i), NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : double.NaN;

		/// <summary>ddmm.mmmm (or dddmm.mmmm) with its hemisphere letter in the next field, as decimal degrees.</summary>
		protected static double Degrees(string[] f, int i)
		{
			double v = Number(f, i);
			if (double.IsNaN(v)) return v;
			double deg = Math.Floor(v / 100) + (v % 100) / 60;
			string h = Field(f, i + 1);
			return h == "S" || h == "W" ? -deg : deg;
		}
	}

	public class Rmc : NmeaMessage
	{
		public bool Active { get; private set; }
		public double Latitude { get; private set; }
		public double Longitude { get; private set; }

		protected override void Load(string[] f)
		{
			Active = Field(f, 2) == "A";
			Latitude = Degrees(f, 3);
			Longitude = Degrees(f, 5);
		}
	}

	public class Gga : NmeaMessage
	{
		public enum FixQuality { Invalid, GpsFix, DgpsFix, PpsFix, Rtk, FloatRtk, Estimated, ManualInput, Simulation }

		public double Latitude { get; private set; }
		public double Longitude { get; private set; }
		public FixQuality Quality { get; private set; }
		public double Hdop { get; private set; }
		public double Altitude { get; private set; }
		public double GeoidalSeparation { get; private set; }

		protected override void Load(string[] f)
		{
			Latitude = Degrees(f, 2);
			Longitude = Degrees(f, 4);
			Quality = int.TryParse(Field(f, 6), out int q) && q >= 0 && q <= 8 ? (FixQuality)q : FixQuality.Invalid;
			Hdop = Number(f, 8);
			Altitude = Number(f, 9);
			GeoidalSeparation = Number(f, 11);
		}
	}

	public class Gll : NmeaMessage
	{
		public double Latitude { get; private set; }
		public double Longitude { get; private set; }
		public bool DataActive { get; private set; }

		protected override void Load(string[] f)
		{
			Latitude = Degrees(f, 1);
			Longitude = Degrees(f, 3);
			DataActive = Field(f, 6) == "A";
		}
	}

	public class Gsa : NmeaMessage
	{
		public enum FixType { NoFix = 1, Fix2D = 2, Fix3D = 3 }

		public FixType Fix { get; private set; }
		public double Pdop { get; private set; }
		public double Hdop { get; private set; }
		public double Vdop { get; private set; }

		protected override void Load(string[] f)
		{
			Fix = int.TryParse(Field(f, 2), out int x) && x >= 1 && x <= 3 ? (FixType)x : FixType.NoFix;
			Pdop = Number(f, 15);
			Hdop = Number(f, 16);
			Vdop = Number(f, 17);
		}
	}

	public class Gns : NmeaMessage
	{
		public enum Mode { NoFix, Autonomous, Differential, Precise, RealTimeKinematic, FloatRtk, Estimated, Manual, Simulator }

		public double Latitude { get; private set; }
		public double Longitude { get; private set; }
		public Mode GpsModeIndicator { get; private set; }
		public Mode GlonassModeIndicator { get; private set; }
		public double Hdop { get; private set; }
		public double OrthometricHeight { get; private set; }

		protected override void Load(string[] f)
		{
			Latitude = Degrees(f, 2);
			Longitude = Degrees(f, 4);
			string mode = Field(f, 6);
			GpsModeIndicator = ToMode(mode, 0);
			GlonassModeIndicator = ToMode(mode, 1);
			Hdop = Number(f, 8);
			OrthometricHeight = Number(f, 9);
		}

		private static Mode ToMode(string mode, int i)
		{
			int m = i < mode.Length ? "NADPRFEMS".IndexOf(mode[i]) : 0;
			return m < 0 ? Mode.NoFix : (Mode)m;
		}
	}
}

namespace NmeaParser.Messages.Garmin
{
	public class Pgrme : NmeaMessage
	{
		public double HorizontalError { get; private set; }
		public double VerticalError { get; private set; }

		protected override void Load(string[] f)
		{
			HorizontalError = Number(f, 1);
			VerticalError = Number(f, 3);
		}
	}

	public class Pgrmz : NmeaMessage
	{
		public enum AltitudeUnit { Unknown, Feet, Meters }

		public double Altitude { get; private set; }
		public AltitudeUnit Unit { get; private set; }

		protected override void Load(string[] f)
		{
			Altitude = Number(f, 1);
			Unit = Field(f, 2) == "f" ? AltitudeUnit.Feet : Field(f, 2) == "m" ? AltitudeUnit.Meters : AltitudeUnit.Unknown;
		}
	}
}
