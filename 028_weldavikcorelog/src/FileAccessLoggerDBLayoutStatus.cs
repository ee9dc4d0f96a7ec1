/*
 * Log4net layout that writes a status built from the logger name, adding the level for Error and
 * above.
 */
using System;
using System.Linq;
using log4net.Core;
using System.IO;
using log4net.Util;
using log4net.Layout;



namespace weldavik.core.log
{
    public class FileAccessLoggerDBLayoutStatus : PatternLayout
    {
        public override void Format(TextWriter writer, LoggingEvent loggingEvent)
        {
            string status = GetStatus(loggingEvent);
            if (loggingEvent.Level >= Level.Error)
                status += " " + loggingEvent.Level?.ToString();

            
            writer.Write(status);
        }

        private string GetStatus(LoggingEvent loggingEvent)
        {
            // Logger Access.Open.Denied gives Open Denied and Access.Open gives Open; a name with
            // fewer than two segments makes ElementAt throw.
            var split = loggingEvent.LoggerName.Split(new[] { "." }, StringSplitOptions.RemoveEmptyEntries);

            var status = split.ElementAt(1);
            if (split.Length > 2)
                status += " " + split.Last();

            return status;
        }

    
    }
}
