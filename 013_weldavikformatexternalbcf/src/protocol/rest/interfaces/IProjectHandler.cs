/*
 * Lists the projects on a server and saves one project back. Both calls take the server settings
 * and return their results wrapped in ResultDTO.
 */
using System.Collections.Generic;
using weldavik.format.external.bcf.protocol.rest.dto;

namespace weldavik.format.external.bcf.protocol.rest.interfaces {

    public interface IProjectHandler {

        ResultDTO<IList<ProjectDTO>> getProjectDTOs(ServerSettingsDTO serverSettings);
        ResultDTO<ProjectDTO> saveProject(ProjectDTO project, ServerSettingsDTO serverSettings);

    }
}
