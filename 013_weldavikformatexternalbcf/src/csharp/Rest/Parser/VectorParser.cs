/*
 * Converts in both directions between a JSON object with lowercase x, y and z members and a
 * VectorDTO; a null input on either side returns null rather than throwing.
 */
using weldavik.format.external.bcf.csharp.Rest.Interfaces.Parser;

using weldavik.format.external.bcf.protocol.rest.dto;

using Newtonsoft.Json.Linq;

namespace weldavik.format.external.bcf.csharp.Rest.Parser
{
    public class VectorParser : IVectorParser
    {
        public VectorDTO JsonToDTO(JToken vectorToken)
        {
            if (vectorToken == null)
            {
                return null;
            }

            // Each component is read as a double, so an integer such as "z": 1 becomes Z = 1.0.
            return new VectorDTO
            {
                X = vectorToken.Value<double>("x"),
                Y = vectorToken.Value<double>("y"),
                Z = vectorToken.Value<double>("z")
            };
        }

        public JToken DTOToJson(VectorDTO vector)
        {
            if (vector == null)
            {
                return null;
            }
            // The key names mirror those that JsonToDTO reads, so this output parses back to an
            // equal vector.
            return new JObject
            {
                {"x", vector.X},
                {"y", vector.Y},
                {"z", vector.Z}
            };
        }
    }
}
