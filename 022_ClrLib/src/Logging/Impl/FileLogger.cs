/*
 * Appends timestamped messages to a text file and keeps the file bounded. A message is written
 * only when its level reaches the threshold set by SetLogLevel, which starts at DEBUG. After every
 * write the file size is checked, and once it passes the limit, the oldest half of the lines is
 * dropped. Errors during writing or shrinking are swallowed, so print never throws to the caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using ClrLib.Logging.Intf;

namespace ClrLib.Logging.Impl
{
    /// <summary>
    ///     Log to file. 
    ///     Old logging is truncted.
    /// </summary>
    public class FileLogger : LoggerInterface
    {
        private readonly string m_pathToLogFile;
        private readonly int m_maxSizeInKB;
        private LogLevel m_logLevel;

        /// <summary>
        /// The default times 1000 is 2,147,483,000, just under int.MaxValue, so the size product in
        /// logFileNeedsToBeShrinked stays in int range.
        /// </summary>
        public FileLogger(string pathToLogFile, int maxSizeInKB = 2147483)
        {
            m_pathToLogFile = pathToLogFile;
            m_maxSizeInKB = maxSizeInKB;
            m_logLevel = LogLevel.DEBUG;
        }

        public void Debug(string message)
        {
            print(LogLevel.DEBUG, message);
        }

        public void Error(string message)
        {
            print(LogLevel.ERROR, message);
        }

        public void Fatal(string message)
        {
            print(LogLevel.FATAL, message);
        }

        public void Info(string message)
        {
            print(LogLevel.INFO, message);
        }

        public void SetLogLevel(LogLevel logLevel)
        {
            m_logLevel = logLevel;
        }

        public bool IsDebugEnabled()
        {
            return IsLevelEnabled(LogLevel.DEBUG);
        }

        public bool IsErrorEnabled()
        {
            return IsLevelEnabled(LogLevel.ERROR);
        }

        public bool IsFatalEnabled()
        {
            return IsLevelEnabled(LogLevel.FATAL);
        }

        public bool IsInfoEnabled()
        {
            return IsLevelEnabled(LogLevel.INFO);
        }

        public bool IsWarnEnabled()
        {
            return IsLevelEnabled(LogLevel.WARN);
        }

        public void Warn(string message)
        {
            print(LogLevel.WARN, message);
        }

        private bool IsLevelEnabled(LogLevel level)
        {
            // Enum values are compared as numbers, so the order of the LogLevel members decides
            // which levels pass.
            return (int)level >= (int)m_logLevel;
        }

        private void print(LogLevel level, string message)
        {
            if (!IsLevelEnabled(level))
                return;
            
            try
            {
                // The timestamp uses the current culture's default date format.
                File.AppendAllText(m_pathToLogFile, DateTime.Now.ToString() + " : " + message + Environment.NewLine);

                if (logFileNeedsToBeShrinked())
                    shrinkLogFile();
            }
            catch
            { }
        }
        
        private bool logFileNeedsToBeShrinked()
        {
            var fileInfo = new FileInfo(m_pathToLogFile);

            // A kilobyte counts as 1000 bytes here.
            return fileInfo.Length > m_maxSizeInKB  * 1000;
        }

        private void shrinkLogFile()
        {
            var logLines = new List<string>(File.ReadAllLines(m_pathToLogFile));
            // Integer division: with 9 lines, the first 4 are removed and the newest 5 are kept.
            logLines.RemoveRange(0, logLines.Count / 2);

            File.WriteAllLines(m_pathToLogFile, logLines.ToArray());
        }
    }
}
