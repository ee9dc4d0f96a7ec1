using ClrLib;
using ClrLib.Rest;
using weldavik.format.external.bcf.protocol.rest.interfaces;
using System;
using System.Linq;

namespace weldavik.format.external.bcf.protocol.rest
{
    /// <summary>
    /// Wraps the OAuth2 calls: getting the well-known information, swapping a code for a token, and
    /// refreshing a token.
    /// </summary>
    public class AuthenticationAdapter : IAuthenticationAdapter
    {
        private readonly IAuthenticationAdapterUriFactory m_uriFactory;

        private readonly IRequestClient m_reqClient;

        /// <summary>
        /// the minimum constructor of an authentication adapter
        /// </summary>
        /// <param name="authenticationUriFactory">the uri factory responsible for authentication uri factory</param>
        /// <param name="reqClient">the request client</param>
        public AuthenticationAdapter(IAuthenticationAdapterUriFactory authenticationUriFactory, IRequestClient reqClient)
        {
            this.m_uriFactory = authenticationUriFactory;
            this.m_reqClient = reqClient;
        }

        /// <summary>
        /// a function which requests authentication information
        /// </summary>
        /// <param name="serverURL">the non-authenticated server URL which will respond with auth information</param>
        /// <param name="bcfVersion">the version of the server</param>
        /// <returns>a string representing an .well-known object</returns>
        public string GetAuthenticationInformation(string serverURL, string bcfVersion)
        {
            var getWellKnownUri = m_uriFactory.CreateAuthenticationInformationUri(serverURL, bcfVersion);
            return m_reqClient.CallRequestGet(getWellKnownUri);
        }

        /// <summary>
        /// a function which requests a token
        /// </summary>
        /// <param name="authenticationInformation">the Authentication info which stems from the /.well-known endpoint</param>
        /// <param name="authorization">the authorziation with which we make a initial token request</param>
        /// <param name="authorizationCode">the authorization code which we acquired by making the client call </param>
        /// <param name="oAuth2RedirectUri">the localhost responsible for responding to the post request</param>
        /// <returns>the token as string</returns>
        public string GetToken(Authentication.AuthenticationInfo authenticationInformation, string authorization, string authorizationCode, String oAuth2RedirectUri)
        {
            var tokenRequestUri = m_uriFactory.CreateTokenRequestUri(authenticationInformation);
            var body = "grant_type=authorization_code&code=" + Uri.EscapeDataString(authorizationCode ?? "") + "&redirect_uri=" + Uri.EscapeDataString(oAuth2RedirectUri ?? "");

            // The authorization is the Base64 client credentials, sent as a Basic header value.
            return m_reqClient.CallRequestPost(tokenRequestUri, AuthenticationScheme.Basic, authorization, body, "application/x-www-form-urlencoded");
        }

        /// <summary>
        /// a function which requests refreshed token
        /// </summary>
        /// <param name="authenticationInformation">Authentication info which stems from the /.well-known endpoint</param>
        /// <param name="authorization">the authorization with which we make a refresh token request</param>
        /// <param name="refreshToken">the refresh token</param>
        /// <param name="clientId">the client id</param>
        /// <param name="clientSecret">the client secret</param>
        public string RefreshToken(Authentication.AuthenticationInfo authenticationInformation, string authorization, string refreshToken, string clientId, string clientSecret)
        {
            var refreshTokenRequestUri = m_uriFactory.CreateRefreshTokenRequestUri(authenticationInformation);
            // In a refresh, the client credentials go in the form body, and the authorization
            // argument is not used.
            var body = "grant_type=refresh_token&refresh_token=" + Uri.EscapeDataString(refreshToken ?? "") + "&client_id=" + Uri.EscapeDataString(clientId ?? "") + "&client_secret=" + Uri.EscapeDataString(clientSecret ?? "");

            return m_reqClient.CallAuthenticationTokenRequestPost(refreshTokenRequestUri, body);
        }
    }
}
