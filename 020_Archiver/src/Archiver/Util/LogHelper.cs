using ClrLib.Logging.Intf;

namespace Archiver.Util {
	/// <summary>
	/// Writes a method's steps to the log, each prefixed with the class and method name.
	/// </summary>
	public class LogHelper<T> {
		private readonly LoggerInterface m_logger;

		public LogHelper(LoggerInterface logger) {
			m_logger = logger;
		}

		public void log(string sMethod, string sMessage) {
			m_logger.Info($"{typeof(T).Name}.{sMethod}: {sMessage}");
		}
	}
}
