using System;

namespace ClrLib.Rest
{
    /// <summary>
    /// The server answered 404 Not Found.
    /// </summary>
    [Serializable]
    public class EntityNotFoundException : RestCallException
    {
        public EntityNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
