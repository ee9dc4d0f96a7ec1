/*
 * Five levels, each with a write call and an enabled check; LoggerDecorator forwards both to
 * several loggers.
 */
namespace ClrLib.Logging.Intf
{
    public interface LoggerInterface
    {
        bool IsDebugEnabled();
        void Debug(string message);
        bool IsInfoEnabled();
        void Info(string message);
        bool IsWarnEnabled();
        void Warn(string message);
        bool IsErrorEnabled();
        void Error(string message);
        bool IsFatalEnabled();
        void Fatal(string message);
    }
}
