/*
 * Contract converting perspective and orthogonal camera DTOs to and from Newtonsoft JSON tokens;
 * each conversion also receives the bcfVersion string.
 */
using weldavik.format.external.bcf.protocol.rest.dto;
using Newtonsoft.Json.Linq;

namespace weldavik.format.external.bcf.csharp.Rest.Interfaces.Parser
{
	public interface ICameraParser
	{
		PerspectiveCameraDTO JsonToDTOPerspectiveCamera(JToken perspectiveCameraToken, string bcfVersion);
		OrthogonalCameraDTO JsonToDTOOrthogonalCamera(JToken orthogonalCameraToken, string bcfVersion);
		JToken PerspectiveCameraDTOToJson(PerspectiveCameraDTO perspectiveCamera, string bcfVersion);
		JToken OrthogonalCameraDTOToJson(OrthogonalCameraDTO orthogonalCamera, string bcfVersion);
	}
}
