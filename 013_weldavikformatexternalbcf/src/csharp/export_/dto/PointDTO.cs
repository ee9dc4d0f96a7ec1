/*
 * Three-coordinate point for export; the Excel exporter rounds each coordinate to two decimals.
 */
namespace weldavik.format.external.bcf.csharp.export_.dto
{
	public class PointDTO
	{
		public double X { get; set; }
		public double Y { get; set; }
		public double Z { get; set; }
	}
}
