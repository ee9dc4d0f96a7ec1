/*
 * Runs login. One call starts the login process for a server and client, another turns an
 * authorization code into a token, and a third refreshes an expired token.
 */
namespace weldavik.format.external.bcf.protocol.rest.interfaces
{
	public interface IAuthenticationHandler
	{
		void StartProcessToCallLogin(string serverAddress, string bcfVersion, string clientId, string clientSecret, string sessionId, string scope, string oauth2CodeUrl);
		IAuthenticationToken GetTokenIfExist(string authorizationCode, string clientId, string clientSecret, string oauth2CodeUrl);

		IAuthenticationToken RefreshToken(string serverAddress, string clientId, string clientSecret, IAuthenticationToken expiredToken);
	}
}
