/*
 * Process-wide store for the current authentication token, created lazily on first access of
 * Instance and read by REST adapters such as SnapshotAdapter.
 */
using weldavik.format.external.bcf.protocol.rest.interfaces;

namespace weldavik.format.external.bcf.protocol.rest.Authentication {
    public class AuthenticationTokenSingleton : IAuthenticationTokenSingleton
    {
        private static bool isInitialized = false;
        private static object lockThis = new object();

        private static IAuthenticationTokenSingleton instance = null;

        private AuthenticationTokenSingleton()
        {
        }

        public static IAuthenticationTokenSingleton Instance
        {
            get {
                if (isInitialized)
                {
                    return instance;
                }

                // The fast path skips the lock once the instance exists. The second check inside
                // the lock stops two racing threads from each creating an instance.
                lock (lockThis)
                {
                    if (isInitialized == false)
                    {
                        instance = new AuthenticationTokenSingleton();
                        isInitialized = true;
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Null until a caller assigns it; readers get whatever was last set.
        /// </summary>
        public IAuthenticationToken AuthenticationToken { get; set; }
    }
}
