using System.Collections.Generic;
using System.Linq;

namespace ClrLib.Logging.Intf
{
    /// <summary>
    /// Hands every message to each logger added, in the order they were added. A level counts as
    /// enabled when any of them has it enabled.
    /// </summary>
    public abstract class LoggerDecorator : LoggerInterface
    {
        private readonly List<LoggerInterface> m_loggers = new List<LoggerInterface>();

        protected void AddLogger(LoggerInterface logger)
        {
            m_loggers.Add(logger);
        }

        public bool IsDebugEnabled() { return m_loggers.Any(l => l.IsDebugEnabled()); }
        public void Debug(string message) { m_loggers.ForEach(l => l.Debug(message)); }
        public bool IsInfoEnabled() { return m_loggers.Any(l => l.IsInfoEnabled()); }
        public void Info(string message) { m_loggers.ForEach(l => l.Info(message)); }
        public bool IsWarnEnabled() { return m_loggers.Any(l => l.IsWarnEnabled()); }
        public void Warn(string message) { m_loggers.ForEach(l => l.Warn(message)); }
        public bool IsErrorEnabled() { return m_loggers.Any(l => l.IsErrorEnabled()); }
        public void Error(string message) { m_loggers.ForEach(l => l.Error(message)); }
        public bool IsFatalEnabled() { return m_loggers.Any(l => l.IsFatalEnabled()); }
        public void Fatal(string message) { m_loggers.ForEach(l => l.Fatal(message)); }
    }
}
