using ClrLib.Rest;
using weldavik.format.external.bcf.protocol.rest.Authentication;
using weldavik.format.external.bcf.protocol.rest.interfaces;
using System;

//
// * DESIGN INFORMATION *
//
// IFC/REQUIREMENT(S):
//
// Add the ability to handle components via the BCF REST API.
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
    /// Fetches the components selected in one viewpoint, using the current access token.
    /// </summary>
    public class ComponentAdapter: interfaces.IComponentAdapter
    {
		private readonly interfaces.IComponentAdapterUriFactory uriFactory;
		private readonly IRequestClient requestClient;

		public ComponentAdapter(interfaces.IComponentAdapterUriFactory uriFactory, IRequestClient requestClient)
		{
			this.uriFactory = uriFactory;
			this.requestClient = requestClient;
		}

		/// <summary>
		/// The viewpoint id is needed together with its topic and project ids, because the address
		/// nests all three.
		/// </summary>
		public string GetSelectedComponents(string serverURL, string bcfVersion, string projectId, string topicId, string viewPointId)
		{
			Uri uri = uriFactory.CreateGetSelectedComponentsUri(serverURL, bcfVersion, projectId, topicId, viewPointId);
			IAuthenticationToken token = AuthenticationTokenSingleton.Instance.AuthenticationToken;
			return requestClient.CallRequestGet(uri, token.Scheme, token.AccessToken);
		}
	}
}
