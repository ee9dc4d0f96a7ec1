/*
 * Log4net layout that writes only the quoted file name found at the start of a rendered message.
 */
using System;
using System.Collections.Generic;
using log4net.Core;
using System.IO;
using log4net.Util;
using log4net.Layout;

namespace weldavik.core.log
{
    public class FileAccessLoggerDBLayoutFileName : PatternLayout
    {
        public override void Format(TextWriter writer, LoggingEvent loggingEvent)
        {
            string fileName = loggingEvent.RenderedMessage;
            // For the message "a.txt" x, the closing quote is at index 6, so this gives a.txt"
            // before the next line drops the quote; a message with no closing quote throws.
            fileName = fileName.Substring(1, fileName.IndexOf("\"", 1));
            fileName = fileName.Remove(fileName.Length - 1);
          
            writer.Write(fileName);
        }


    }
}
