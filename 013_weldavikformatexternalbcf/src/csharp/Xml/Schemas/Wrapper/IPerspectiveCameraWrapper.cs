/*
 * Perspective camera accessor built on the XML point and vector DTOs; it differs from the
 * orthogonal one only by FieldOfView.
 */
using weldavik.format.external.bcf.protocol.xml.dto;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper
{
	public interface IPerspectiveCameraWrapper
	{
		PointDTO ViewPoint { get; set; }
		VectorDTO Direction { get; set; }
		VectorDTO UpVector { get; set; }
		double AspectRatio { get; set; }
		double FieldOfView { get; set; }
	}
}
