/*
 * Immutable OAuth token made of access and refresh strings, the scheme used for authorization, and
 * an absolute expiry time from which the remaining lifetime is derived.
 */
using System;

namespace weldavik.format.external.bcf.protocol.rest.Authentication {
    public class AuthenticationToken : weldavik.format.external.bcf.protocol.rest.interfaces.IAuthenticationToken
    {
        public string AccessToken {
            get;
            private set;
        }

        public string RefreshToken {
            get;
            private set;
        }

        public long ExpiresInSeconds {
            get {
                // Recomputed on every read against the local clock. Convert.ToInt64 rounds, so
                // 90.4 s left gives 90, and the value turns negative once the expiry has passed.
                return Convert.ToInt64((expiredAt - DateTime.Now).TotalSeconds);
            }
        }

        private DateTime expiredAt {
            get;
            set;
        }

        public ClrLib.Rest.AuthenticationScheme Scheme {
            get;
            private set;
        }

        public AuthenticationToken(string accessToken, string refreshToken, DateTime expiredAt, ClrLib.Rest.AuthenticationScheme scheme)
        {
            AccessToken = accessToken;
            RefreshToken = refreshToken;
            this.expiredAt = expiredAt;
            Scheme = scheme;
        }
    }
}
