/*
 * Converts BCF 2.1 camera data between JSON tokens and orthogonal or perspective camera DTOs. The
 * nested points and vectors go to the injected point and vector parsers, and this class only
 * places them under their snake_case keys. Orthogonal cameras add view_to_world_scale and
 * perspective cameras add field_of_view. Neither camera type carries an aspect ratio here.
 */
using weldavik.format.external.bcf.bcfVersionHandling;
using weldavik.format.external.bcf.csharp.Rest.Interfaces.Parser;
using weldavik.format.external.bcf.protocol.rest.dto;
using Newtonsoft.Json.Linq;

namespace weldavik.format.external.bcf.csharp.Rest.Parser.v21
{
    public class CameraParser21 : ICameraParser, IVersionSpecific
    {
        private readonly IPointParser m_pointParser;

        private readonly IVectorParser m_vectorParser;

        /// <summary>
        /// Through IVersionSpecific, this parser states that it handles version "2.1" and is not
        /// the default.
        /// </summary>
        public string Version => "2.1";
        public bool IsDefault => false;

        public CameraParser21(IPointParser pointParser,IVectorParser vectorParser)
        {
            m_pointParser = pointParser;
            m_vectorParser = vectorParser;
        }

        /// <summary>
        /// Reads the three geometry tokens and the scale as a double. The bcfVersion stored on the
        /// DTO comes from the caller, not from the JSON.
        /// </summary>
        public OrthogonalCameraDTO JsonToDTOOrthogonalCamera(JToken orthogonalCameraToken, string bcfVersion)
        {
            return new OrthogonalCameraDTO(bcfVersion)
            {
                CameraViewPoint = m_pointParser.JsonToDTO(orthogonalCameraToken["camera_view_point"]),
                CameraDirection = m_vectorParser.JsonToDTO(orthogonalCameraToken["camera_direction"]),
                CameraUpVector = m_vectorParser.JsonToDTO(orthogonalCameraToken["camera_up_vector"]),
                ViewToWorldScale = orthogonalCameraToken.Value<double>("view_to_world_scale")
            };
        }

        public PerspectiveCameraDTO JsonToDTOPerspectiveCamera(JToken perspectiveCameraToken, string bcfVersion)
        {
            return new PerspectiveCameraDTO(bcfVersion)
            {
                CameraViewPoint = m_pointParser.JsonToDTO(perspectiveCameraToken["camera_view_point"]),
                CameraDirection = m_vectorParser.JsonToDTO(perspectiveCameraToken["camera_direction"]),
                CameraUpVector = m_vectorParser.JsonToDTO(perspectiveCameraToken["camera_up_vector"]),
                FieldOfView = perspectiveCameraToken.Value<double>("field_of_view")
            };
        }

        /// <summary>
        /// A null camera gives a null token instead of an object with empty fields.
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
                {"view_to_world_scale", orthogonalCamera.ViewToWorldScale }
            };
        }

        /// <summary>
        /// Writes the same keys that JsonToDTOPerspectiveCamera reads, so the output can be parsed
        /// back by this class.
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
                {"field_of_view", perspectiveCamera.FieldOfView}
            };
        } 
    }
}
