using System;
using ClrLib.Logging;
using ClrLib.Logging.Impl;

namespace ClrLib
{
  // This whole thing is here just to have an easy peasy migration step without introducing "public." into all the codes automatically
  [Obsolete("Use ClrLib.Logging.Impl.FileLogger")]
  public class Log : ILog
  {
    private readonly FileLogger m_logger;

    public Log(string pathToLogFile, int maxSizeInKB = 2147483)
    {
      m_logger = new FileLogger(pathToLogFile, maxSizeInKB);
    }

    /// <summary>
    /// Writes at Info level, and only when that level is enabled in the FileLogger.
    /// </summary>
    public void vWriteLine(string message)
    {
      if (m_logger.IsInfoEnabled())
      {
        m_logger.Info(message);
      }
    }
  }
}
