/*
 * Reads a topic's viewpoints from a server and saves one viewpoint. Both calls take the server
 * settings and return their results wrapped in ResultDTO.
 */
using System.Collections.Generic;
using weldavik.format.external.bcf.protocol.rest.dto;

namespace weldavik.format.external.bcf.protocol.rest.interfaces {
    public interface IViewPointHandler {

        ResultDTO<IList<ViewPointDTO>> getViewPointDTOs(ServerSettingsDTO serverSettings, TopicDTO parentTopic);
        ResultDTO<ViewPointDTO> saveViewPoint(ServerSettingsDTO serverSettings, ViewPointDTO viewPoint);

    }
}
