/*
 * A minimal log with a single call that writes one message.
 */
namespace ClrLib.Logging
{
    public interface ILog
    {
        void vWriteLine(string message);
    }
}
