/*
 * Viewpoint for export; when both cameras are set, the exporter takes the orthogonal camera's
 * position.
 */
namespace weldavik.format.external.bcf.csharp.export_.dto
{
	public class ViewPointDTO
	{
		public string Id { get; set; }
		public byte[] Snapshot { get; set; }
		public OrthogonalCameraDTO OrthogonalCamera { get; set; }
		public PerspectiveCameraDTO PerspectiveCamera { get; set; }
	}
}
