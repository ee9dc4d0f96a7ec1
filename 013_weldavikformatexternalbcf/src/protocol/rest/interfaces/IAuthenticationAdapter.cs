/*
 * Contract for the raw authentication calls. It fetches authentication information for a server
 * and version, exchanges an authorization code for a token and refreshes a token, each returning a
 * string.
 */
using weldavik.format.external.bcf.protocol.rest.Authentication;

namespace weldavik.format.external.bcf.protocol.rest.interfaces
{
	public interface IAuthenticationAdapter
	{
		string GetAuthenticationInformation(string serverURL,string bcfVersion);
		string GetToken(AuthenticationInfo authenticationInformation, string authorization, string authorizationCode, string oAuth2RedirectUri); 
		string RefreshToken(AuthenticationInfo authenticationInformation, string authorization, string refreshToken, string clientId, string clientSecret);
	}
}
