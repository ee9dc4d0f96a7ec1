/*
 * Writes log messages to standard output, each prefixed with the logger's name in square brackets.
 * Every level method passes through print, which asks isLevelEnabled first. isLevelEnabled returns
 * true for every level, so each Is...Enabled check reports true and every message is printed. The
 * level itself does not appear in the output.
 */
using System;
using ClrLib.Logging.Intf;

namespace ClrLib.Logging.Impl
{
    /// <summary>
    ///     Logger printing messages to Console.Out.
    ///     Hint: Use SimpleConsoleLogger if you do not need log levels.
    /// </summary>
    public class ConsoleLogger : ClrLib.Logging.Intf.LoggerInterface
    {
        private readonly string m_name;

        /// <summary>
        ///     Construction.
        /// </summary>
        /// <param name="name">
        ///     Mandatory. Will be included in each message log.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        ///     Thrown, if name is null or empty.
        /// </exception>
        public ConsoleLogger(string name)
        {
            // Whitespace-only names are rejected, just as null and empty ones are.
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentNullException("name", "Name is mandatory. In other cases use SimpleConsoleLogger!");
            }

            this.m_name = name;
        }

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
        /// No threshold is kept, so every level passes.
        /// </summary>
        private bool isLevelEnabled(LogLevel level)
        {
            return true;
        }

        private void print(LogLevel level, string message)
        {
            if (!this.isLevelEnabled(level)) return;

            // Example: the name Git and the message done print [Git] done.
            var b = new System.Text.StringBuilder("[" + this.m_name + "] ");
            b.Append(message);

            Console.Out.WriteLine(b.ToString());
        }
    }
}
