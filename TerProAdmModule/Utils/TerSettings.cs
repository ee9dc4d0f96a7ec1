using System;

namespace TerProAdmModule.Utils
{
    /// <summary>
    /// Addresses of the cloud services and the sign-in token. Each starts from an environment
    /// setting (TER_DATA_API_URL, TER_VMP_BASE_URL, TER_ACCESS_TOKEN) and can be set before first
    /// use; the API objects read the address once, when they are created.
    /// </summary>
    public static class TerSettings
    {
        /// <summary>
        /// Base address of the data API, ending with a slash. Without a setting it is the data
        /// server on this machine (stubs/CloudServer).
        /// </summary>
        public static string DataApiUrl { get; set; } = FromEnvironment("TER_DATA_API_URL") ?? "http://127.0.0.1:5080/";

        /// <summary>
        /// Address of the web application that shows files of a project in the browser.
        /// </summary>
        public static string VmpBaseUrl { get; set; } = FromEnvironment("TER_VMP_BASE_URL") ?? DataApiUrl;

        /// <summary>
        /// The token that signing in yields; null leaves the API objects signed out.
        /// </summary>
        public static string AccessToken { get; set; } = FromEnvironment("TER_ACCESS_TOKEN");

        private static string FromEnvironment(string name)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? null : value;
        }
    }
}
