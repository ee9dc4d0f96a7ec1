using ClrLib.Logging.Intf;

namespace ClrLib.Logging.Impl
{
    public class SimpleConsoleAndFileLogger : LoggerDecorator
    {
        /// <summary>
        /// Registers a console logger and a file logger with its default size limit through the
        /// AddLogger inherited from LoggerDecorator.
        /// </summary>
        public SimpleConsoleAndFileLogger(string pathToLogFile)
        {
            AddLogger(new SimpleConsoleLogger());
            AddLogger(new FileLogger(pathToLogFile));
        }
    }
}
