/*
 * Talks to a discovery web service that lists BCF servers and hands out client data and
 * authorization codes. Each instance reads its root URL from the local installation's
 * configuration, falling back to a built-in default. Init starts a background thread that loads
 * the client certificate and the server list, then signals a semaphore; GetAvailableServers waits
 * for that signal and then keeps returning the cached result. The other requests reuse the
 * certificate loaded by Init, and the server URLs they return are normalized before use.
 */
using ClrLib.Rest;
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.rest.interfaces;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace weldavik.format.external.bcf.protocol.rest.Authentication
{
    public sealed class WebServiceWrapper : IWebServiceWrapper, IDisposable
    {
        private static string GetIniFileValue( string iniFile, string section, string name, string defaultValue )
        {
            // if section, name not found - returns defaultValue
            return new ClrLib.IniFile( new ClrLib.FileSystem(), iniFile ).sGetValue( section, name, defaultValue );
        }

        /// <summary>
        /// The assembly's major version selects a registry key whose IniFileLocation names the
        /// folder of the main INI file. That file's SysDir value may list several directories
        /// separated by ';'. These are searched in order, and the first file named
        /// MarketConfiguration.ini, in any letter case, supplies ServerUrls/BcfUrl. Any exception,
        /// such as a missing key or folder, yields the default.
        /// </summary>
        private static string GetBcfUrl()
        {
            string defaultBcfUrl = "https://bcfservers.example";
            try {
                int version = Assembly.GetExecutingAssembly().GetName().Version.Major;
                using ( var key = Registry.LocalMachine.OpenSubKey( $"SOFTWARE\\Misazo\\Terrain\\{version}" ) ) {
                    string terrainDataPaths = GetIniFileValue( Path.Combine( (string) key.GetValue( "IniFileLocation" ), "WeldavikMain.ini" ),
                                                               "FileLocations",
                                                               "SysDir",
                                                               $"C:\\gemini\\weldavik{version}\\sys\\market\\nor" );
                    foreach ( string terrainDataPath in terrainDataPaths.Split( ';' ) ) {
                        foreach ( string dataFile in Directory.GetFiles( terrainDataPath ) ) {
                            if ( string.Equals( Path.GetFileName( dataFile ), "MarketConfiguration.ini", StringComparison.OrdinalIgnoreCase ) ) {
                                return GetIniFileValue( dataFile, "ServerUrls", "BcfUrl", defaultBcfUrl );
                            }
                        }
                    }
                }
            }
            catch ( Exception ) {
            }

            return defaultBcfUrl;
        }

        /// <summary>
        /// Evaluated as each instance is constructed, so the registry and file lookups run once per
        /// instance.
        /// </summary>
        private string WEBSERVICE_ROOT_URL = GetBcfUrl();

        private IRequestClient m_requestClient;

        private IAuthenticationParser m_authenticationParser;

        private X509Certificate2 certificate;

        /// <summary>
        /// Written by Init's background thread and read by GetAvailableServers only after the
        /// semaphore has been released.
        /// </summary>
        private ResultDTO<IList<AvailableServerDTO>> m_availableServers;

        private SemaphoreSlim m_availableServersSemaphore;

        public WebServiceWrapper( IRequestClient requestClient, IAuthenticationParser authenticationParser )
        {
            m_requestClient = requestClient;
            m_authenticationParser = authenticationParser;
            certificate = null;
        }

        public void Init( string applicationVersion, string pemCertificate, string privateKey )
        {
            // Starts at zero with a maximum of one, so GetAvailableServers blocks until the worker
            // releases it.
            m_availableServersSemaphore = new SemaphoreSlim( 0, 1 );
            Thread thread = new Thread( () => {
                try {
                    if ( certificate == null ) {
                        certificate = this.GetCertificateFromPemAndKey( pemCertificate, privateKey );
                    }
                    string connectionData = m_requestClient.CallRequestGet( new Uri( WEBSERVICE_ROOT_URL + "/getBcfServers/" + applicationVersion ),
                                                                            certificate );
                    m_availableServers = m_authenticationParser.ParseAvailabeServers( connectionData );
                }
                catch ( Exception e ) {
                    // A failure becomes an error result instead of an exception, so the waiting
                    // caller receives an object that describes it.
                    m_availableServers = new ResultDTO<IList<AvailableServerDTO>> {
                        Error = new ErrorDTO( e.Message, e, ErrorDTO.ErrorType.Network ),
                    };
                }
                finally {
                    // Released in finally, so the waiter is signalled on success and on failure
                    // alike.
                    m_availableServersSemaphore.Release();
                }
            } );
            thread.Start();
        }

        public ResultDTO<IList<AvailableServerDTO>> GetAvailableServers()
        {
            // Waits up to 30 seconds. On timeout an error result is returned and the semaphore is
            // kept, so a later call waits again.
            if ( m_availableServersSemaphore != null && !m_availableServersSemaphore.Wait( 30000 ) ) {
                return new ResultDTO<IList<AvailableServerDTO>> {
                    Error = new ErrorDTO( "Could not retrieve available BCF servers", null, ErrorDTO.ErrorType.Network ),
                };
            }
            // After one successful wait the semaphore is dropped, and later calls return the
            // cached result at once. If Init never ran, the field is returned as is and may be
            // null.
            m_availableServersSemaphore = null;
            return m_availableServers;
        }

        public ServerSettingsDTO GetServerSettings( string serverId )
        {
            // A fresh GUID names this client session; it goes into the URL and is stored on the
            // result for the later login steps.
            string sessionId = Guid.NewGuid().ToString();
            var jsonString = m_requestClient.CallRequestGet( new Uri( WEBSERVICE_ROOT_URL + "/getBcfClientData/" + sessionId + "/" + serverId ), certificate );
            var result = m_authenticationParser.ParseClientData( jsonString );
            result.SessionId = sessionId;
            ValidateServerSettingsUrls( result );
            return result;
        }

        private static void ValidateServerSettingsUrls( ServerSettingsDTO settings )
        {
            settings.BcfURL = SanitizeSettingsUrl( settings.BcfURL, "BcfURL" );
            settings.ServerURL = SanitizeSettingsUrl( settings.ServerURL, "ServerURL" );
            settings.OAuth2CodeUrl = SanitizeSettingsUrl( settings.OAuth2CodeUrl, "OAuth2CodeUrl" );
        }

        private static string SanitizeSettingsUrl( string url, string parameterName )
        {
            if ( string.IsNullOrWhiteSpace( url ) ) {
                return url;
            }

            try {
                // Trailing slashes are removed from AbsoluteUri, so a value ending in "/api/"
                // comes back ending in "/api". Any failure is rethrown with the name of the
                // offending setting.
                return RequestClient.SanitizeUrl( url ).AbsoluteUri.TrimEnd( '/' );
            }
            catch ( Exception e ) {
                throw new RestCallException( $"Server returned an invalid {parameterName}.", e );
            }
        }

        public string GetAuthorizationCode( string sessionId )
        {
            string authorizationCode = string.Empty;
            var jsonString = m_requestClient.CallRequestGet( new Uri( WEBSERVICE_ROOT_URL + "/getBcfClientToken/" + sessionId ), certificate );
            var jToken = JObject.Parse( jsonString );
            // Only a status of exactly "OK" yields the token; any other status returns an empty
            // string.
            if ( jToken.Value<string>( "status" ).Equals( "OK" ) ) {
                authorizationCode = jToken.Value<string>( "token" );
            }

            return authorizationCode;
        }

        private X509Certificate2 GetCertificateFromPemAndKey( string certificate, string privateKey )
        {
            // The certificate and key texts are concatenated and converted together.
            return ClrLib.Util.WeldavikCertificate.Convert( certificate + privateKey );
        }

        public void Dispose()
        {
            // The semaphore is null here after a successful GetAvailableServers or if Init never
            // ran.
            m_availableServersSemaphore?.Dispose();
        }
    }
}
