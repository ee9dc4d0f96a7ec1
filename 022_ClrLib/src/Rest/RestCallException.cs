using System;

namespace ClrLib.Rest
{
    /// <summary>
    /// A request that failed: no answer from the server, or an error status.
    /// </summary>
    [Serializable]
    public class RestCallException : Exception
    {
        public RestCallException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
