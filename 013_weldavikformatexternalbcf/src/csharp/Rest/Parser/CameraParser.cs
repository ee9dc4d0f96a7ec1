/*
 * Routes camera conversions between JSON tokens and camera DTOs to a parser picked by BCF version.
 * Each of the four methods asks the inherited GetVersionSpecific for the object held for
 * bcfVersion, treats it as an ICameraParser and passes it the same arguments, version string
 * included. No conversion logic lives in this class itself.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using weldavik.format.external.bcf.bcfVersionHandling;
using weldavik.format.external.bcf.csharp.Rest.Interfaces.Parser;

using weldavik.format.external.bcf.protocol.rest.dto;

namespace weldavik.format.external.bcf.csharp.Rest.Parser
{
    public class CameraParser : VersionSpecificSelector, ICameraParser
    {
        public CameraParser(List<IVersionSpecific> versionSpecificParsers) : base(versionSpecificParsers) { }
        public OrthogonalCameraDTO JsonToDTOOrthogonalCamera(JToken orthogonalCameraToken, string bcfVersion)
        {
            // If the selected object does not implement ICameraParser, the as-cast yields null and
            // the call throws NullReferenceException. The three methods below behave the same way.
            return (GetVersionSpecific(bcfVersion) as ICameraParser).JsonToDTOOrthogonalCamera(orthogonalCameraToken, bcfVersion);
        }

        public PerspectiveCameraDTO JsonToDTOPerspectiveCamera(JToken perspectiveCameraToken, string bcfVersion)
        {
            return (GetVersionSpecific(bcfVersion) as ICameraParser).JsonToDTOPerspectiveCamera(perspectiveCameraToken, bcfVersion);
        }

        public JToken OrthogonalCameraDTOToJson(OrthogonalCameraDTO orthogonalCamera, string bcfVersion)
        {
            return (GetVersionSpecific(bcfVersion) as ICameraParser).OrthogonalCameraDTOToJson(orthogonalCamera, bcfVersion);
        }

        public JToken PerspectiveCameraDTOToJson(PerspectiveCameraDTO perspectiveCamera, string bcfVersion)
        {
            return (GetVersionSpecific(bcfVersion) as ICameraParser).PerspectiveCameraDTOToJson(perspectiveCamera, bcfVersion);
        }
    }
}
