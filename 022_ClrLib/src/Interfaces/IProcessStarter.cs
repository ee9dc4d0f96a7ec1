/*
 * Starts external programs without waiting, waiting for exit, or capturing their output as a
 * string, into a logger or into a file; some overloads can run elevated or in a working directory.
 */
using ClrLib.Logging.Intf;

namespace ClrLib.Interfaces
{
    public interface IProcessStarter
    {
        void Start(string processName, string arguments = null, bool runAsAdmin = false);
        void StartAndWaitForExit(string processName, string arguments = null, bool runAsAdmin = false);
        string StartAndReturnOutput(string processName, string arguments = null);
        string StartAndReturnOutput(string processName, string workingDirectory, string arguments = null);
        void StartAndRedirectOutputToLog(string processName, string arguments, LoggerInterface logger);
        void StartAndSaveOutputToFile(string processName, string arguments, string outputFile);
    }
}
