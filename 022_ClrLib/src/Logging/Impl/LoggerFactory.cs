using ClrLib.Logging.Intf;

namespace ClrLib.Logging.Impl
{
    public static class LoggerFactory
    {
        /// <summary>
        /// Returns a SimpleConsoleLogger, which prints every message unchanged to the console.
        /// </summary>
        public static LoggerInterface CreateDefaultLogger()
        {
            return new SimpleConsoleLogger();
        }
    }
}
