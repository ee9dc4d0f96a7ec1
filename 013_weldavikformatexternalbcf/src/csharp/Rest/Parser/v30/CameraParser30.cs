/*
 * Converts BCF 3.0 camera data between JSON tokens and orthogonal or perspective camera DTOs. It
 * uses the same keys as the 2.1 parser, plus aspect_ratio on both camera types. The nested points
 * and vectors go to the injected point and vector parsers. On read, a missing aspect ratio becomes
 * 1.0; on write, the DTO's value is written unchanged.
 */
using weldavik.format.external.bcf.csharp.Rest.Interfaces.Parser;
using weldavik.format.external.bcf.protocol.rest.dto;
using Newtonsoft.Json.Linq;
using weldavik.format.external.bcf.bcfVersionHandling;

namespace weldavik.format.external.bcf.csharp.Rest.Parser.v30
{
    public class CameraParser30 : ICameraParser, IVersionSpecific
    {
        private readonly IPointParser m_pointParser;

        private readonly IVectorParser m_vectorParser;

        /// <summary>
        /// Reports version "3.0" and marks this as the default camera parser among the
        /// version-specific ones.
        /// </summary>
        public string Version => "3.0";
        public bool IsDefault => true;

        public CameraParser30(IPointParser pointParser,IVectorParser vectorParser)
        {
            m_pointParser = pointParser;
            m_vectorParser = vectorParser;
        }

        /// <summary>
        /// A missing aspect_ratio key and an explicit JSON null both fall back to 1.0. So
        /// {"aspect_ratio": null} gives 1.0 and {"aspect_ratio": 1.5} gives 1.5. The cast to
        /// double? gives both branches of the conditional one type.
        /// </summary>
        public OrthogonalCameraDTO JsonToDTOOrthogonalCamera(JToken orthogonalCameraToken, string bcfVersion)
        {
            return new OrthogonalCameraDTO(bcfVersion)
            {
                CameraViewPoint = m_pointParser.JsonToDTO(orthogonalCameraToken["camera_view_point"]),
                CameraDirection = m_vectorParser.JsonToDTO(orthogonalCameraToken["camera_direction"]),
                CameraUpVector = m_vectorParser.JsonToDTO(orthogonalCameraToken["camera_up_vector"]),
                ViewToWorldScale = orthogonalCameraToken.Value<double>("view_to_world_scale"),
                AspectRatio = orthogonalCameraToken["aspect_ratio"] == null || orthogonalCameraToken["aspect_ratio"].Type == JTokenType.Null ? 1.0f : (double?)orthogonalCameraToken.Value<double>("aspect_ratio")
            };
        }

        /// <summary>
        /// Uses the same aspect ratio fallback as the orthogonal reader; field_of_view is read as a
        /// double.
        /// </summary>
        public PerspectiveCameraDTO JsonToDTOPerspectiveCamera(JToken perspectiveCameraToken, string bcfVersion)
        {
            return new PerspectiveCameraDTO(bcfVersion)
            {
                CameraViewPoint = m_pointParser.JsonToDTO(perspectiveCameraToken["camera_view_point"]),
                CameraDirection = m_vectorParser.JsonToDTO(perspectiveCameraToken["camera_direction"]),
                CameraUpVector = m_vectorParser.JsonToDTO(perspectiveCameraToken["camera_up_vector"]),
                FieldOfView = perspectiveCameraToken.Value<double>("field_of_view"),
                AspectRatio = perspectiveCameraToken["aspect_ratio"] == null || perspectiveCameraToken["aspect_ratio"].Type == JTokenType.Null ? 1.0f : (double?)perspectiveCameraToken.Value<double>("aspect_ratio")
            };
        }

        /// <summary>
        /// A null AspectRatio is written as a JSON null, which the reader turns back into 1.0 on
        /// the next load.
        /// </summary>
        public JToken OrthogonalCameraDTOToJson(OrthogonalCameraDTO orthogonalCamera, string bcfVersion)
        {
            if (orthogonalCamera == null)
            {
                return null;
            }
            return new JObject
            {
                {"camera_view_point", m_pointParser.DTOToJson(orthogonalCamera.CameraViewPoint)},
                {"camera_direction", m_vectorParser.DTOToJson(orthogonalCamera.CameraDirection)},
                {"camera_up_vector", m_vectorParser.DTOToJson(orthogonalCamera.CameraUpVector)},
                {"view_to_world_scale", orthogonalCamera.ViewToWorldScale },
                {"aspect_ratio", orthogonalCamera.AspectRatio }
            };
        }

        /// <summary>
        /// A null camera gives null. Otherwise this writes every key JsonToDTOPerspectiveCamera
        /// reads, including aspect_ratio.
        /// </summary>
        public JToken PerspectiveCameraDTOToJson(PerspectiveCameraDTO perspectiveCamera, string bcfVersion)
        {
            if (perspectiveCamera == null)
            {
                return null;
            }

            return new JObject
            {
                {"camera_view_point", m_pointParser.DTOToJson(perspectiveCamera.CameraViewPoint)},
                {"camera_direction", m_vectorParser.DTOToJson(perspectiveCamera.CameraDirection)},
                {"camera_up_vector", m_vectorParser.DTOToJson(perspectiveCamera.CameraUpVector)},
                {"field_of_view", perspectiveCamera.FieldOfView},
                {"aspect_ratio", perspectiveCamera.AspectRatio}
            };
        } 
    }
}
