/*
 * Fetches a project's extensions as JSON through CallAdapter and parses them into a single DTO
 * tied to that project. An empty or non-string response yields null instead of a ResultDTO.
 */
using System;
using weldavik.format.external.bcf.protocol.rest.interfaces;
using weldavik.format.external.bcf.protocol.rest.dto;

namespace weldavik.format.external.bcf.protocol.rest
{
    public class ProjectExtensionsHandler : AbstractHandler, IProjectExtensionsHandler
    {
        #region Constructors

        private IProjectExtensionsAdapter m_adapter;

        private IProjectExtensionsParser parser;
        
        public ProjectExtensionsHandler (IProjectExtensionsAdapter projectExtensionsAdapter, IProjectExtensionsParser projectExtensionsParser, IAuthenticationHandler authenticationHandler ) : base(authenticationHandler)
		{
            m_adapter = projectExtensionsAdapter;
            parser = projectExtensionsParser;
		}
        #endregion
        

        public ResultDTO<ProjectExtensionsDTO> getProjectExtensionsDTO(ServerSettingsDTO serverSettings, ProjectDTO parentProject)
        {
            string projectExtensionsAsJson = CallAdapter(() =>
			{
                // The request uses the project's BCF version, not the one in the server settings.
                return m_adapter.GetProjectExtensions(serverSettings.BcfURL, parentProject.BcfVersion, parentProject.Id);
            }, serverSettings) as string;
            //If null or empty no extensions are present on the server
            if (String.IsNullOrWhiteSpace(projectExtensionsAsJson))
                return null;
            // The parent project and its BCF version are passed so that the parsed DTO is
            // associated with that project.
            return parser.ParseSingle(projectExtensionsAsJson, parentProject.BcfVersion, parentProject);            
        }
    }
}
