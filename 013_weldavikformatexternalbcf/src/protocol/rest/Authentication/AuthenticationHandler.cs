/*
 * Drives an OAuth 2.0 login against a BCF server. It fetches and parses the server's
 * authentication information, opens the authorization URL in the user's browser, and later
 * exchanges an authorization code or a refresh token for a parsed token. The parsed
 * AuthenticationInfo is kept in a field that every token call reads, so StartProcessToCallLogin
 * must run before GetTokenIfExist or RefreshToken. Token requests send the client id and secret as
 * a Base64 HTTP Basic credential.
 */
using weldavik.format.external.bcf.protocol.rest.interfaces;
using System;
using System.Diagnostics;
using System.Text;

namespace weldavik.format.external.bcf.protocol.rest.Authentication {
    public class AuthenticationHandler : IAuthenticationHandler
    {
        private readonly IAuthenticationAdapter m_adapter;

        private readonly IAuthenticationAdapterUriFactory m_uriFactory;

        private readonly IAuthenticationParser m_parser;

        private readonly IWebServiceWrapper m_webServiceWrapper;

        /// <summary>
        /// Set only by getAndSetAuthenticationInformation; it stays null until a login has been
        /// started.
        /// </summary>
        private AuthenticationInfo authenticationInformation;

        public AuthenticationHandler(IAuthenticationAdapter authenticationAdapter, IAuthenticationAdapterUriFactory authenticationAdapterUriFactory, IAuthenticationParser authenticationParser, IWebServiceWrapper webServiceWrapper)
        {
            m_adapter = authenticationAdapter;
            m_uriFactory = authenticationAdapterUriFactory;
            m_parser = authenticationParser;
            m_webServiceWrapper = webServiceWrapper;
        }

        public void StartProcessToCallLogin(string serverAddress, string bcfVersion, string clientId, string clientSecret, string sessionId, string scope, string oauth2CodeUrl)
        {
            getAndSetAuthenticationInformation(serverAddress, bcfVersion);
            startProcessToCallLoginUrl(clientId, sessionId, scope, oauth2CodeUrl);
        }

        public IAuthenticationToken GetTokenIfExist(string authorizationCode, string clientId, string clientSecret, string oauth2CodeUrl)
        {
            // The adapter returns JSON text, which the parser turns into the token object.
            string token = m_adapter.GetToken(authenticationInformation, getEncodedAuthorization(clientId, clientSecret), authorizationCode, oauth2CodeUrl);
            return m_parser.ParseToken(token);
        }

        public IAuthenticationToken RefreshToken(string serverAddress, string clientId, string clientSecret, IAuthenticationToken expiredToken)
        {
            string refreshedTokenJson = getRefreshedTokenAsJson(clientId, clientSecret, expiredToken.RefreshToken);
            return m_parser.ParseToken(refreshedTokenJson);
        }

        private string getRefreshedTokenAsJson(string clientId, string clientSecret, string refreshToken)
        {
            string encodedAuthorization = getEncodedAuthorization(clientId, clientSecret);
            return m_adapter.RefreshToken(authenticationInformation, encodedAuthorization, refreshToken, clientId, clientSecret);
        }

        /// <summary>
        /// Joins id and secret with a colon before encoding: id "a" and secret "b" become "a:b",
        /// which encodes to "YTpi".
        /// </summary>
        private string getEncodedAuthorization(string clientId, string clientSecret)
        {
            string credentials = string.Format("{0}:{1}", clientId, clientSecret);
            return Convert.ToBase64String(Encoding.Default.GetBytes(credentials));
        }

        private void getAndSetAuthenticationInformation(string serverAddress, string bcfVersion)
        {
            string json = m_adapter.GetAuthenticationInformation(serverAddress, bcfVersion);
            authenticationInformation = m_parser.ParseAuthenticationInfo(json);
        }

        private void startProcessToCallLoginUrl(string clientId, string sessionId, string scope, string oauth2RedirectUri)
        {
            // The URI combines the stored server data with client id, session id, scope and
            // redirect URI. UseShellExecute makes the system open it with the default handler
            // instead of running it as a program.
            ProcessStartInfo startInfo = new ProcessStartInfo(m_uriFactory.CreateClientRequestUri(authenticationInformation, clientId, sessionId, scope, oauth2RedirectUri).ToString());
            startInfo.UseShellExecute = true;
            try
            {
                Process.Start(startInfo);
            }
            catch (System.ComponentModel.Win32Exception) when (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // Mono on Linux no longer hands a URI to the desktop's opener itself.
                Process.Start("xdg-open", "\"" + startInfo.FileName + "\"");
            }
        }
    }
}
