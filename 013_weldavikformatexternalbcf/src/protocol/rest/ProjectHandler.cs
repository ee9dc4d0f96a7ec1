/*
 * Lists the projects on a server and updates a single project. Each request goes through
 * CallAdapter, and the JSON is handed to the project parser. Null is returned instead of a
 * ResultDTO when either the serialization or the server response is empty.
 */
using System;
using System.Collections.Generic;
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.rest.interfaces;

namespace weldavik.format.external.bcf.protocol.rest
{
    public class ProjectHandler : AbstractHandler, IProjectHandler
    {
        #region Constructors

        private IProjectAdapter adapter;

        private IProjectParser parser;


		public ProjectHandler (IProjectAdapter projectAdapter, IProjectParser projectParser, IAuthenticationHandler authenticationHandler ) : base(authenticationHandler)
		{
            adapter = projectAdapter;
            parser = projectParser;
		}

        #endregion

        #region IProjectHandler Members

        public ResultDTO<IList<ProjectDTO>> getProjectDTOs(ServerSettingsDTO serverSettings)
        {
            string projectsAsJson = CallAdapter(() =>
            {
                // There is no parent object at this level, so the BCF version comes from the
                // server settings.
                return adapter.GetProjects(serverSettings.BcfURL, serverSettings.BcfVersion);
            }, serverSettings) as string;
            //If null or empty no projects are present on the server
            if (String.IsNullOrWhiteSpace(projectsAsJson))
                return null;

            // ServerURL is passed to the parser along with the JSON for the project DTOs it
            // builds.
            return parser.ParseMany(projectsAsJson, serverSettings.ServerURL, serverSettings.BcfVersion);
        }

        public ResultDTO<ProjectDTO> saveProject(ProjectDTO project, ServerSettingsDTO serverSettings)
        {
            // Here ParseSingle turns the project into JSON. An empty result stops the save before
            // any request is made.
            string projectAsJson = parser.ParseSingle(project);
            if (String.IsNullOrWhiteSpace(projectAsJson))
                return null;

            string projectResponse = CallAdapter(()=>
            {
                // Sent as a PUT addressed by the project's id.
                return adapter.PutProject(serverSettings.BcfURL, project.BcfVersion, projectAsJson, project.Id);
            }, serverSettings) as string;
            if (String.IsNullOrWhiteSpace(projectResponse))
                return null;

            // The server's reply, not the submitted project, becomes the result.
            return parser.ParseResponse(projectResponse, serverSettings.ServerURL, project.BcfVersion);
        }
        #endregion
    }
}
