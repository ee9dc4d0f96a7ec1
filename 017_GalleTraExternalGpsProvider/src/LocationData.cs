/*
 * Holds the latest position, altitude, accuracy and fix quality, with null meaning unknown. Each
 * timestamp records when its field group was last refreshed and defaults to DateTime.MinValue; as
 * a struct, every assignment copies the whole record.
 */
namespace GalleTraExternalGpsProvider
{
	using System;

	public struct LocationData
	{
		public double? Altitude { get; set; }

		public double? Latitude { get; set; }

		public double? Longitude { get; set; }

		public double? AltitudeError { get; set; }

		public double? ErrorRadius { get; set; }

		public double? GeoidSeparation { get; set; }

		public DateTime LatLongTimeStamp { get; set; }

		public DateTime AltitudeTimeStamp { get; set; }

		public DateTime HAccuracyTimeStamp { get; set; }

		public DateTime VAccuracyTimeStamp { get; set; }

		public uint? FixQuality { get; set; }
	}
}
