/*
 * Converts in both directions between a JSON object with lowercase x, y and z members and a
 * PointDTO; a null input on either side returns null.
 */
using weldavik.format.external.bcf.csharp.Rest.Interfaces.Parser;

using weldavik.format.external.bcf.protocol.rest.dto;

using Newtonsoft.Json.Linq;

namespace weldavik.format.external.bcf.csharp.Rest.Parser
{
    public class PointParser : IPointParser
    {
        public PointDTO JsonToDTO(JToken pointToken)
        {
            if (pointToken == null)
            {
                return null;
            }

            // Each coordinate is read as a double, so {"x": 1.5, "y": 2, "z": -3} gives X = 1.5, Y
            // = 2.0 and Z = -3.0.
            return new PointDTO
            {
                X = pointToken.Value<double>("x"),
                Y = pointToken.Value<double>("y"),
                Z = pointToken.Value<double>("z")
            };
        }

        public JToken DTOToJson(PointDTO point)
        {
            if (point == null)
            {
                return null;
            }
            // Writes the same lowercase keys that JsonToDTO reads, so a DTO makes a round trip
            // unchanged.
            return new JObject
            {
                {"x", point.X},
                {"y", point.Y},
                {"z", point.Z}
            };
        }
    }
}
