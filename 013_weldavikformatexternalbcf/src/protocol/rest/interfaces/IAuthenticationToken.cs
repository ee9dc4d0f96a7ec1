/*
 * Access token with its lifetime in seconds, refresh token and authentication scheme.
 */
using ClrLib.Rest;

namespace weldavik.format.external.bcf.protocol.rest.interfaces
{
	public interface IAuthenticationToken
	{
		string AccessToken { get; }
		long ExpiresInSeconds { get; }
		string RefreshToken { get; }
		AuthenticationScheme Scheme { get; }
	}
}
