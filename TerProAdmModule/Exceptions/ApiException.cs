using System;

namespace TerProAdmModule.Exceptions
{
    /// <summary>
    /// Thrown by BaseApi.Execute when a response code does not pass the request's validator. The
    /// caller's response code is already set when it is thrown.
    /// </summary>
    public class ApiException : Exception
    {
        public ApiException(string caller, int statusCode, string message)
            : base($"{caller} failed with {statusCode}: {message}")
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; private set; }
    }
}
