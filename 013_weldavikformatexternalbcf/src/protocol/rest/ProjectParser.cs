/*
 * Converts projects between server JSON and ProjectDTO. Incoming list and response JSON go through
 * TryParseMany and TryParseResponse with a shared per-token reader, and outgoing JSON carries only
 * the name and an optional source.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.rest.interfaces;
using weldavik.format.external.bcf.protocol.utils;

namespace weldavik.format.external.bcf.protocol.rest
{
    public class ProjectParser : AbstractParser, IProjectParser
    {
        public ResultDTO<IList<ProjectDTO>> ParseMany(string projectsJson, string serverAddress, string bcfVersion)
        {
            ThrowArgumentNullExceptionIfParameterNull(projectsJson, "projectsJson");

            Func<JToken, ProjectDTO> parserFunction = (token) => 
                ParseProjectFromJToken(token, serverAddress, bcfVersion);

            return TryParseMany(parserFunction, projectsJson, "Project");
        }

        /// <summary>
        /// Writes name even when it is null but adds source only when it is set; the project id and
        /// actions are not part of this body.
        /// </summary>
        public string ParseSingle(ProjectDTO project)
        {
            ThrowArgumentNullExceptionIfParameterNull(project, "project");

            JObject jsonProject = new JObject();
            jsonProject.Add("name", project.Name);

            if (project.Source != null)
            {
                jsonProject.Add("source", project.Source);
            }

            return jsonProject.ToString();
        }

        public ResultDTO<ProjectDTO> ParseResponse(string postResponse, 
            string serverAddress, string bcfVersion)
        {
            Func<JToken, ProjectDTO> parserFunction = (token) => 
                ParseProjectFromJToken(token, serverAddress, bcfVersion);

            return TryParseResponse(parserFunction, postResponse, "Project");
        }

        /// <summary>
        /// serverAddress is not read from the JSON; it is copied as given into every ProjectDTO. A
        /// missing authorization key leaves the token null, which ProjectActionParser turns into a
        /// null action list.
        /// </summary>
        private ProjectDTO ParseProjectFromJToken(JToken projectToken, 
            string serverAddress, string bcfVersion)
        {
            var projectId = projectToken.Value<string>("project_id");
            var projectName = projectToken.Value<string>("name");
            JToken authorization = projectToken.Value<JToken>("authorization");

            return new ProjectDTO(bcfVersion, projectId, projectName,
                ProjectActionParser.ParseMany(authorization), serverAddress);
        }
    }
}
