using ClrLib.Rest;
using weldavik.format.external.bcf.protocol.rest.Authentication;
using weldavik.format.external.bcf.protocol.rest.interfaces;
using System;

//
// * DESIGN INFORMATION *
//
// IFC/REQUIREMENT(S):
//
// Add the ability to handle project extensions via the BCF REST API.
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
    /// Reads the extensions of one project, using the current access token.
    /// </summary>
    public class ProjectExtensionsAdapter:interfaces.IProjectExtensionsAdapter
    {
		private readonly interfaces.IProjectExtensionsAdapterUriFactory uriFactory;
		private readonly IRequestClient requestClient;

		public ProjectExtensionsAdapter(interfaces.IProjectExtensionsAdapterUriFactory uriFactory, IRequestClient requestClient)
        {
			this.uriFactory = uriFactory;
			this.requestClient = requestClient;
        }

		/// <summary>
		/// The response is returned as raw JSON text. Parsing is left to the caller.
		/// </summary>
		public string GetProjectExtensions(string serverURL, string bcfVersion, string projectId)
		{
			Uri uri = uriFactory.CreateGetProjectExtensionsUri(serverURL, bcfVersion, projectId);
			IAuthenticationToken token = AuthenticationTokenSingleton.Instance.AuthenticationToken;
			return requestClient.CallRequestGet(uri, token.Scheme, token.AccessToken);
		}
	}
}
