/*
 * Wraps snapshot image bytes in a result DTO tagged with the BCF version. The bytes come either
 * straight from the caller or from the base64 data inside a viewpoint's JSON "snapshot" object.
 */
using weldavik.format.external.bcf.protocol.rest.interfaces;
using weldavik.format.external.bcf.protocol.rest.dto;
using Newtonsoft.Json.Linq;
using System;
namespace weldavik.format.external.bcf.protocol.rest.Parser
{
    public class SnapshotParser : ISnapshotParser
    {
        public ResultDTO<SnapshotDTO> Parse(byte[] snapshot, string bcfVersion, string productId, string topicId, string viewpointId)
        {
            ResultDTO<SnapshotDTO> result = new ResultDTO<SnapshotDTO>();

            var snapshotDTO = new SnapshotDTO(bcfVersion);
            {
                snapshotDTO.Snapshot = snapshot;
            };
            result.Result = snapshotDTO;

            return result;
        }

        public ResultDTO<SnapshotDTO> ParseFromJson(string viewPointJson, string bcfVersion, string productId, string topicId, string viewpointId)
        {
            JToken json = JObject.Parse(viewPointJson);
            JToken snapshotJson = json["snapshot"];
            // A missing or empty "snapshot" yields a result whose Result is left unset, rather
            // than an error.
            if (snapshotJson == null || !snapshotJson.HasValues)
            {
                return new ResultDTO<SnapshotDTO>();
            }

            string snapshotDataBase64 = snapshotJson.Value<string>("snapshot_data");
            // This conversion throws if "snapshot_data" is missing or its text is not valid
            // base64.
            byte[] snapshot = Convert.FromBase64String(snapshotDataBase64);
            return Parse(snapshot, bcfVersion, productId, topicId, viewpointId);
        }
    }

}
