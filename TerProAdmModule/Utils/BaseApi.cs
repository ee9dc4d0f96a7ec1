using System;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using RestSharp;
using TerProAdmModule.Exceptions;
using TerProAdmModule.Logger;

namespace TerProAdmModule.Utils
{
    /// <summary>
    /// Base of the REST clients of the cloud services: one client per API object, the tenant its
    /// requests address, the sign-in token, and whether the service answered last time.
    /// </summary>
    public abstract class BaseApi
    {
        /// <summary>
        /// The project id that stands for the tenant directory, which is not a project.
        /// </summary>
        public static readonly string GlobalProjectId = "global";

        private readonly RestClient _client;
        private readonly string _apiVersion;
        private string _accessToken;
        private bool _serviceAvailable = true;

        protected BaseApi(string baseUrl, string apiVersion)
        {
            BaseUrl = baseUrl;
            _apiVersion = apiVersion;
            _client = new RestClient(baseUrl);
            _client.UseSerializer(new JsonNetRestSerializer());
        }

        public string BaseUrl { get; private set; }

        /// <summary>
        /// Fills the {tenantId} segment of the requests.
        /// </summary>
        public string TenantUniqueId { get; protected set; }

        /// <summary>
        /// The sign-in token, signing in first when there is none.
        /// </summary>
        internal string AccessToken
        {
            get
            {
                if (_accessToken == null)
                {
                    Login();
                }
                return _accessToken;
            }
        }

        /// <summary>
        /// Stand-in for the sign-in to the product's identity service, which can't be had here: it
        /// takes the token set in TerSettings.AccessToken (a token the data server accepts).
        /// </summary>
        private void Login()
        {
            _accessToken = TerSettings.AccessToken;
        }

        public bool IsLoggedIn()
        {
            return _accessToken != null;
        }

        /// <summary>
        /// Drops the token; the next request signs in again.
        /// </summary>
        public void Logout()
        {
            _accessToken = null;
        }

        public bool ServiceAvailable()
        {
            return _serviceAvailable;
        }

        /// <summary>
        /// Asks the service whether it is up and keeps the answer for ServiceAvailable.
        /// </summary>
        public void UpdateConnectionStatus(out int responsecode)
        {
            IRestResponse response = _client.Execute(new RestRequest("health", Method.GET));
            responsecode = StatusCode(response);
            _serviceAvailable = responsecode == (int)HttpStatusCode.OK;
        }

        /// <summary>
        /// Fills one {name} segment of the request's resource. An unset value stops the request,
        /// naming the calling method.
        /// </summary>
        protected void AddUrlSegment(RestRequest request, string name, string value, [CallerMemberName] string caller = "")
        {
            if (value == null)
            {
                throw new ArgumentException($"{caller}: {name} is not set", name);
            }
            request.AddUrlSegment(name, value);
        }

        protected T Execute<T>(RestRequest request, out int responsecode, ResponseValidator validator = null, bool throwOnError = true, [CallerMemberName] string caller = "")
        {
            return Execute<T>(request, out responsecode, out _, validator, throwOnError, caller);
        }

        /// <summary>
        /// Sends the request and reads the JSON answer as T; etag gets the answer's ETag header.
        /// A code the validator accepts outside 2xx gives default(T).
        /// </summary>
        protected T Execute<T>(RestRequest request, out int responsecode, out string etag, ResponseValidator validator = null, bool throwOnError = true, [CallerMemberName] string caller = "")
        {
            IRestResponse response = Send(request, out responsecode, validator, throwOnError, caller);
            etag = response.Headers.FirstOrDefault(h => string.Equals(h.Name, "ETag", StringComparison.OrdinalIgnoreCase))?.Value?.ToString();
            if (responsecode < 200 || responsecode >= 300 || string.IsNullOrEmpty(response.Content))
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(response.Content);
        }

        protected void Execute(RestRequest request, out int responsecode, ResponseValidator validator = null, bool throwOnError = true, [CallerMemberName] string caller = "")
        {
            Send(request, out responsecode, validator, throwOnError, caller);
        }

        /// <summary>
        /// Sends the request with the API version and the token. The response code is set before a
        /// failure is logged and thrown.
        /// </summary>
        private IRestResponse Send(RestRequest request, out int responsecode, ResponseValidator validator, bool throwOnError, string caller)
        {
            request.AddHeader("Api-Version", _apiVersion);
            string token = AccessToken;
            if (token != null)
            {
                request.AddHeader("Authorization", "Bearer " + token);
            }

            IRestResponse response = _client.Execute(request);
            responsecode = StatusCode(response);
            _serviceAvailable = response.ResponseStatus == ResponseStatus.Completed;

            Func<int, bool> isValid = validator?.Validator ?? (code => code >= 200 && code < 300);
            if (!isValid(responsecode))
            {
                var exception = new ApiException(caller, responsecode, response.ErrorMessage ?? response.Content);
                ApiLogger.LogFailure(caller, request.Method.ToString(), _client.BuildUri(request), responsecode, exception);
                if (throwOnError)
                {
                    throw exception;
                }
            }
            return response;
        }

        /// <summary>
        /// A request that got no answer counts as 503 (service unavailable).
        /// </summary>
        private static int StatusCode(IRestResponse response)
        {
            return response.ResponseStatus == ResponseStatus.Completed
                ? (int)response.StatusCode
                : (int)HttpStatusCode.ServiceUnavailable;
        }
    }
}
