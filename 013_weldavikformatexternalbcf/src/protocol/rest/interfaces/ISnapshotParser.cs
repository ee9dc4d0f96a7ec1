/*
 * Builds a SnapshotDTO either from raw image bytes or from viewpoint JSON, carrying the BCF
 * version, productId, topic id and viewpoint id.
 */
using weldavik.format.external.bcf.protocol.rest.dto;

namespace weldavik.format.external.bcf.protocol.rest.interfaces {

    public interface ISnapshotParser {

        ResultDTO<SnapshotDTO> Parse(byte[] snapshotFile, string bcfVersion, string productId, string topicId, string viewpointId);
        ResultDTO<SnapshotDTO> ParseFromJson(string viewPointJson, string bcfVersion, string productId, string topicId, string viewpointId);

    }
}
