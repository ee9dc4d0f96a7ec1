/*
 * Immutable holder for a server's OAuth endpoints (authorization, token, dynamic client
 * registration) and a flag for HTTP Basic client authentication. AuthenticationHandler parses and
 * keeps one, then passes it to the adapter and the URI factory.
 */
namespace weldavik.format.external.bcf.protocol.rest.Authentication {
    public class AuthenticationInfo
    {
        public string AuthUrl {
            get;
            private set;
        }

        public string TokenUrl {
            get;
            private set;
        }

        public string DynamicClientRegUrl {
            get;
            private set;
        }

        public bool SupportsHttpBasic {
            get;
            private set;
        }

        public AuthenticationInfo( string authUrl, string tokenUrl, string dynamicClientRegUrl, bool supportsHttpBasic )
        {
            AuthUrl = authUrl;
            TokenUrl = tokenUrl;
            DynamicClientRegUrl = dynamicClientRegUrl;
            SupportsHttpBasic = supportsHttpBasic;
        }
    }
}
