/*
 * Runs a server call through CallAdapter and, if it throws an AuthenticationException, tries one
 * token refresh before repeating the call. The token lives in AuthenticationTokenSingleton, so a
 * refreshed or cleared token affects every adapter that reads it. With no handler, or when the
 * refresh throws an AuthenticationException, the token becomes null. The caller then gets a new
 * AuthenticationException instead of a retry.
 */
using weldavik.format.external.bcf.protocol.rest.Authentication;
using weldavik.format.external.bcf.protocol.rest.dto;
using System;

//
// * DESIGN INFORMATION *
//
// IFC/REQUIREMENT(S):
//
// Add the ability to handle rest calls and occurred authentication errors via the BCF REST API.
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
    public abstract class AbstractHandler
    {
		/// <summary>
		/// May be null, which the parameterless constructor passes; null means no refresh is
		/// possible.
		/// </summary>
		private interfaces.IAuthenticationHandler authenticationHandler;

		public AbstractHandler() : this(null) { }

		public AbstractHandler(interfaces.IAuthenticationHandler authenticationHandler)
		{
			this.authenticationHandler = authenticationHandler;
		}

		public object CallAdapter(Func<object> adapterCall, ServerSettingsDTO serverSettings)
		{
			try
			{
				// The call runs at most twice: here, and once more after a successful refresh. An
				// authentication failure on the second run propagates unchanged.
				return adapterCall.Invoke();
			}
			catch (System.Security.Authentication.AuthenticationException)
			{
				handleAuthenticationError(serverSettings);
				return adapterCall.Invoke();
			}	
		}

		private void handleAuthenticationError(ServerSettingsDTO serverSettings)
		{
			// With a null token there is nothing to refresh, so control goes straight to the throw
			// below.
			if (AuthenticationTokenSingleton.Instance.AuthenticationToken != null)
			{
				tryToRefreshToken(serverSettings);
			}
			// Checked again because every failure path in tryToRefreshToken sets the token to
			// null, and RefreshToken may return null as well.
			if (AuthenticationTokenSingleton.Instance.AuthenticationToken == null)
			{
				throw new System.Security.Authentication.AuthenticationException("Error with authentication");
			}	
		}

		private void tryToRefreshToken(ServerSettingsDTO serverSettings)
		{
			if (authenticationHandler == null)
			{
				AuthenticationTokenSingleton.Instance.AuthenticationToken = null;
				return;
			}
			try
			{
				AuthenticationTokenSingleton.Instance.AuthenticationToken = authenticationHandler.RefreshToken(serverSettings.BcfURL, serverSettings.ClientId, serverSettings.ClientSecret, AuthenticationTokenSingleton.Instance.AuthenticationToken);
			}
			catch (System.Security.Authentication.AuthenticationException)
			{
				AuthenticationTokenSingleton.Instance.AuthenticationToken = null; 
			}
		}
	}
}
