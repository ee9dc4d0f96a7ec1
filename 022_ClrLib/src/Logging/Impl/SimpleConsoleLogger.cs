/*
 * Prints every message unchanged to standard output, with no name, level or timestamp. All level
 * methods pass through print, and isLevelEnabled returns true for each level. So every
 * Is...Enabled check reports true and nothing is filtered.
 */
using System;
using ClrLib.Logging.Intf;

namespace ClrLib.Logging.Impl
{
    /// <summary>
    ///     Simple logger printing just to console.
    ///     Log levels are not available.
    /// </summary>
    public class SimpleConsoleLogger : LoggerInterface
    {
        public bool IsDebugEnabled()
        {
            return this.isLevelEnabled(LogLevel.DEBUG);
        }

        public void Debug(string message)
        {
            this.print(LogLevel.DEBUG, message);
        }

        public bool IsInfoEnabled()
        {
            return this.isLevelEnabled(LogLevel.INFO);
        }

        public void Info(string message)
        {
            this.print(LogLevel.INFO, message);
        }

        public bool IsWarnEnabled()
        {
            return this.isLevelEnabled(LogLevel.WARN);
        }

        public void Warn(string message)
        {
            this.print(LogLevel.WARN, message);
        }

        public bool IsErrorEnabled()
        {
            return this.isLevelEnabled(LogLevel.ERROR);
        }

        public void Error(string message)
        {
            this.print(LogLevel.ERROR, message);
        }

        public bool IsFatalEnabled()
        {
            return this.isLevelEnabled(LogLevel.FATAL);
        }

        public void Fatal(string message)
        {
            this.print(LogLevel.FATAL, message);
        }

        /// <summary>
        /// The level argument is not inspected.
        /// </summary>
        private bool isLevelEnabled(LogLevel level)
        {
            return true;
        }

        private void print(LogLevel level, string message)
        {
            if (!this.isLevelEnabled(level)) return;

            Console.Out.WriteLine(message);
        }
    }
}
