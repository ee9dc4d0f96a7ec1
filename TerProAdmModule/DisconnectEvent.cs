using System;

namespace TerProAdmModule
{
    /// <summary>
    /// Raised by SignalRConnection when the notification connection closes.
    /// </summary>
    public class DisconnectEvent
    {
        public DisconnectEvent(Exception exception)
        {
            Exception = exception;
        }

        /// <summary>
        /// Why the connection closed; null when it was stopped on purpose.
        /// </summary>
        public Exception Exception { get; private set; }
    }
}
