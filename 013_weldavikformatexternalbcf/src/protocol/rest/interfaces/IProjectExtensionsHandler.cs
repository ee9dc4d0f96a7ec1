/*
 * Reads the extensions of the given parent project from the server described by the settings,
 * wrapped in ResultDTO.
 */
using weldavik.format.external.bcf.protocol.rest.dto;

namespace weldavik.format.external.bcf.protocol.rest.interfaces {

    public interface IProjectExtensionsHandler {

        ResultDTO<ProjectExtensionsDTO> getProjectExtensionsDTO(ServerSettingsDTO serverSettings, ProjectDTO parentProject);
    }
}
