/*
 * Orthogonal camera for export, reduced to its camera position point.
 */
namespace weldavik.format.external.bcf.csharp.export_.dto
{
	public class OrthogonalCameraDTO
	{
		public PointDTO CameraViewPoint { get; set; }
	}
}
