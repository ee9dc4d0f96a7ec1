/*
 * Builds the URIs for authentication calls: the information endpoint from server address and
 * version, and the token and refresh endpoints from parsed authentication info. It also builds a
 * client request URI from client, session, scope and redirect values.
 */
using weldavik.format.external.bcf.protocol.rest.Authentication;
using System;

namespace weldavik.format.external.bcf.protocol.rest.interfaces
{
	public interface IAuthenticationAdapterUriFactory
	{
		Uri CreateAuthenticationInformationUri(string serverURL, string bcfVersion);
		Uri CreateTokenRequestUri(AuthenticationInfo authenticationInformation);
		Uri CreateRefreshTokenRequestUri(AuthenticationInfo authenticationInformation);
		Uri CreateClientRequestUri(AuthenticationInfo authenticationInformation, string clientId, string sessionId, string scope, string redirectUri);
	}
}
