/*
 * Orthogonal camera accessor built on the XML point and vector DTOs; ViewToWorldScale takes the
 * place of a perspective camera's FieldOfView.
 */
using weldavik.format.external.bcf.protocol.xml.dto;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper
{
	public interface IOrthogonalCameraWrapper
	{
		PointDTO ViewPoint { get; set; }
		VectorDTO Direction { get; set; }
		VectorDTO UpVector { get; set; }
		double AspectRatio { get; set; }
		double ViewToWorldScale { get; set; }
	}
}
