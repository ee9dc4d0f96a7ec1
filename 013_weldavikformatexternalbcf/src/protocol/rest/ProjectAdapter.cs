using ClrLib.Rest;
using weldavik.format.external.bcf.protocol.rest.Authentication;
using weldavik.format.external.bcf.protocol.rest.interfaces;
using System;

//
// * DESIGN INFORMATION *
//
// IFC/REQUIREMENT(S):
//
// Add the ability to handle projects via the BCF REST API.
//
//
// CORRESPONDING VERSION FEATURE NAME(S) (or None):
//
// None
//
//
// DEFNITION OF DONE DOCUMENT(S) (or N/A):
//
// N/A
//
//

namespace weldavik.format.external.bcf.protocol.rest
{
    /// <summary>
    /// Lists projects and updates a single project, using the current access token.
    /// </summary>
    public class ProjectAdapter:interfaces.IProjectAdapter
    {
		private readonly interfaces.IProjectAdapterUriFactory uriFactory;
		private readonly IRequestClient requestClient;

		public ProjectAdapter(interfaces.IProjectAdapterUriFactory uriFactory, IRequestClient requestClient)
        {
			this.uriFactory = uriFactory;
			this.requestClient = requestClient;
        }

		public string GetProjects(string serverURL, string bcfVersion)
		{
			Uri uri = uriFactory.CreateGetProjectsUri(serverURL, bcfVersion);
			IAuthenticationToken token = AuthenticationTokenSingleton.Instance.AuthenticationToken;
			return requestClient.CallRequestGet(uri, token.Scheme, token.AccessToken);
		}

		/// <summary>
		/// There is no project POST here: projects are only listed or replaced by id.
		/// </summary>
		public string PutProject(string serverURL, string bcfVersion, string projectAsJson, string projectId)
		{
			Uri uri = uriFactory.CreatePutSingleProjectUri(serverURL, bcfVersion, projectId);
			IAuthenticationToken token = AuthenticationTokenSingleton.Instance.AuthenticationToken;

			return requestClient.CallRequestPut(uri, token.Scheme, token.AccessToken, projectAsJson);
		}
	}
}
