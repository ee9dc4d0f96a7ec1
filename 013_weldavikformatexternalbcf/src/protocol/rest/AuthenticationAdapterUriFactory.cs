/*
 * Builds the URIs for the OAuth2 authorization-code flow against a BCF REST server. The
 * server-information URI comes from a version-specific factory that the inherited selector picks
 * by the BCF version string. The token and refresh URIs are both taken unchanged from TokenUrl.
 * The client authorization URI appends response_type, client_id, state, an optional scope and
 * redirect_uri to AuthUrl.
 */
using weldavik.format.external.bcf.bcfVersionHandling;
using weldavik.format.external.bcf.protocol.rest.Authentication;
using weldavik.format.external.bcf.protocol.rest.interfaces;
using System;
using System.Collections.Generic;

namespace weldavik.format.external.bcf.protocol.rest
{
    public class AuthenticationAdapterUriFactory : VersionSpecificSelector, IAuthenticationAdapterUriFactory
    {
        public AuthenticationAdapterUriFactory(List<IVersionSpecific> versionSpecificFactory) : base(versionSpecificFactory)
        {
        }

        /// <summary>
        /// The selected version-specific object is cast with 'as'. If it does not implement
        /// IAuthenticationAdapterUriFactoryVersionSpecific, the cast gives null and the call throws
        /// a NullReferenceException.
        /// </summary>
        public Uri CreateAuthenticationInformationUri(string serverURL, string bcfVersion)
        {
            return (GetVersionSpecific(bcfVersion) as IAuthenticationAdapterUriFactoryVersionSpecific).CreateAuthenticationInformationUri(serverURL, bcfVersion);
        }

        /// <summary>
        /// Token and refresh requests go to the same TokenUrl. new Uri throws if that text is null
        /// or not an absolute URI.
        /// </summary>
        public Uri CreateTokenRequestUri(AuthenticationInfo authenticationInformation)
        {
            return new Uri(authenticationInformation.TokenUrl);
        }

        /// <summary>
        /// This is identical to CreateTokenRequestUri, so both grant types post to one endpoint.
        /// </summary>
        public Uri CreateRefreshTokenRequestUri(AuthenticationInfo authenticationInformation)
        {
            return new Uri(authenticationInformation.TokenUrl);
        }

        /// <summary>
        /// The session id is sent as the OAuth state parameter. Example: AuthUrl X, client c,
        /// session s, blank scope and redirect r give
        /// X?response_type=code&amp;client_id=c&amp;state=s&amp;redirect_uri=r.
        /// </summary>
        public Uri CreateClientRequestUri(AuthenticationInfo authenticationInformation, String clientId, String sessionId, String scope, string redirectUri)
        {
            // If AuthUrl already has a query, its parameters are added with '&'.
            if (authenticationInformation.AuthUrl.Contains("?"))
            {
                // Scope is inlined here only when it is not blank, in the same position as in the
                // branch without a query.
                return new Uri(authenticationInformation.AuthUrl +
                                  "&response_type=code" +
                                  "&client_id=" + clientId +
                                  "&state=" + sessionId +
                                  (String.IsNullOrWhiteSpace(scope) ? "" : "&scope=" + scope) +
                                  "&redirect_uri=" + redirectUri, UriKind.Absolute);
            }
            else
            {
                // Scope is sent only when it is not blank; values are not
                // URL encoded.
                if(String.IsNullOrWhiteSpace(scope))
                {
                    return new Uri(authenticationInformation.AuthUrl +
                                  "?response_type=code" +
                                  "&client_id=" + clientId +
                                  "&state=" + sessionId +
                                  "&redirect_uri=" + redirectUri, UriKind.Absolute);
                } else 
                {
                    // A non-blank scope goes between state and redirect_uri.
                    return new Uri(authenticationInformation.AuthUrl +
                                 "?response_type=code" +
                                 "&client_id=" + clientId +
                                 "&state=" + sessionId +
                                 "&scope=" + scope +
                                 "&redirect_uri=" + redirectUri, UriKind.Absolute);
                }
            }
        }
    }
}
