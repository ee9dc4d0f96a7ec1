/*
 * Launches external programs in three styles. They can be started through the shell with an
 * optional wait and elevation, run with standard output captured into a string, or run with output
 * streamed to a logger or appended to a file. The capturing methods set up the process the same
 * way: no shell, no window, both streams redirected and decoded as UTF-8. StartAndReturnOutput
 * throws on a nonzero exit code. The logger and file variants go through checkIfProcessFailed,
 * which also treats any error-stream text as failure.
 */
using System;
using System.Diagnostics;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using ClrLib.Interfaces;
using ClrLib.Logging.Intf;

namespace ClrLib.System_wrappers
{
    public class ProcessStarter : IProcessStarter
    {
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public void Start(string processName, string arguments = null, bool runAsAdmin = false)
        {
            start(processName, false, arguments, runAsAdmin);
        }

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public void StartAndWaitForExit(string processName, string arguments = null, bool runAsAdmin = false)
        {
            start(processName, true, arguments, runAsAdmin);
        }

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        private void start(string processName, bool waitForExit, string arguments = null, bool runAsAdmin = false)
        {
            // Start a new process using the operating-system shell
            var process = new Process();
            process.StartInfo.FileName = processName;
            // Whitespace-only arguments leave Arguments unset.
            if (!string.IsNullOrWhiteSpace(arguments))
                process.StartInfo.Arguments = arguments;
            // runas asks Windows for elevation, which only takes effect when the start goes
            // through the shell.
            if (runAsAdmin)
                process.StartInfo.Verb = "runas";
            process.Start();
            if (waitForExit)
                process.WaitForExit();
        }

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public string StartAndReturnOutput(string processName, string arguments = null)
        {
            // Runs in this process's current directory.
            return StartAndReturnOutput(processName, Environment.CurrentDirectory, arguments);
        }

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public string StartAndReturnOutput(string processName, string workingDirectory, string arguments = null)
        {
            var process = new Process();
            process.StartInfo.FileName = processName;
            process.StartInfo.WorkingDirectory = workingDirectory;
            process.StartInfo.Arguments = arguments;
            // Redirecting the streams requires UseShellExecute to be false, otherwise Start
            // throws.
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.StandardErrorEncoding = Encoding.UTF8;
            process.StartInfo.StandardOutputEncoding = Encoding.UTF8;

            var output = new StringBuilder();
            var error = new StringBuilder();
            // The 60000 ms applies separately to the exit wait and to each stream wait.
            const int TIMEOUT = 60000;

            using (AutoResetEvent outputWaitHandle = new AutoResetEvent(false))
            using (AutoResetEvent errorWaitHandle = new AutoResetEvent(false))
            {
                process.OutputDataReceived += (sender, e) =>
                {
                    // Null Data marks the end of the stream, and the handle tells the waiting
                    // thread that all lines have been appended. Set can run after the using block
                    // has disposed the handle, for example after a timeout, so
                    // ObjectDisposedException is ignored.
                    if (e.Data == null)
                    {
                        try { outputWaitHandle.Set(); } catch (ObjectDisposedException) { }
                        return;
                    }

                    output.AppendLine(e.Data);
                };

                process.ErrorDataReceived += (sender, e) =>
                {
                    if (e.Data == null)
                    {
                        try { errorWaitHandle.Set(); } catch (ObjectDisposedException) { }
                        return;
                    }

                    error.AppendLine(e.Data);
                };

                // The handlers are attached before Start, and the asynchronous reads can only
                // begin once the process has started.
                process.Start();
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();

                // WaitForExit with a timeout can return before the last output lines arrive, hence
                // the waits on both handles. The && chain throws only when the process exited and
                // both streams ended in time with a nonzero exit code. If any wait times out, the
                // output gathered so far is returned without an exception.
                if (process.WaitForExit(TIMEOUT) &&
                    outputWaitHandle.WaitOne(TIMEOUT) &&
                    errorWaitHandle.WaitOne(TIMEOUT) &&
                    process.ExitCode != 0)
                    throw new Exception("Executing of " + process.StartInfo.FileName + " failed with ExitCode: " + process.ExitCode + "\nError Message: " + error.ToString());
            }

            return output.ToString();
        }

        public void StartAndRedirectOutputToLog(string processName, string arguments, LoggerInterface logger)
        {
            var process = new Process();
            process.StartInfo.FileName = processName;
            process.StartInfo.WorkingDirectory = Environment.CurrentDirectory;
            process.StartInfo.Arguments = arguments;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.StandardErrorEncoding = Encoding.UTF8;
            process.StartInfo.StandardOutputEncoding = Encoding.UTF8;

            // Only standard output goes to the log, as Info lines. Standard error is read by
            // checkIfProcessFailed.
            process.OutputDataReceived += (s, e) =>
            {
                if (e.Data != null)
                    logger.Info(e.Data);
            };

            process.Start();
            process.BeginOutputReadLine();

            // Blocks until the process ends.
            checkIfProcessFailed(process);
        }

        public void StartAndSaveOutputToFile(string processName, string arguments, string outputFile)
        {
            var process = new Process();
            process.StartInfo.FileName = processName;
            process.StartInfo.WorkingDirectory = Environment.CurrentDirectory;
            process.StartInfo.Arguments = arguments;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.StandardErrorEncoding = Encoding.UTF8;
            process.StartInfo.StandardOutputEncoding = Encoding.UTF8;

            process.OutputDataReceived += (s, e) =>
            {
                // The file is opened and closed for each line and appended to, so earlier content
                // is kept.
                using (var sw = System.IO.File.AppendText(outputFile))
                {
                    sw.WriteLine(e.Data);
                }
            };

            process.Start();
            process.BeginOutputReadLine();

            checkIfProcessFailed(process);
        }

        private  void checkIfProcessFailed(Process process)
        {
            // Reading the error stream to its end before WaitForExit keeps a full error pipe from
            // stalling the child while this thread waits.
            string errors = process.StandardError.ReadToEnd();
            process.WaitForExit();
            // Any error-stream text counts as failure, even with exit code 0.
            if (!string.IsNullOrWhiteSpace(errors) || process.ExitCode != 0)
            {
                string errorMessage = "Executing of " + process.StartInfo.FileName + " failed:" +
                                      Environment.NewLine + process.StartInfo.Arguments;
                // When error text is present, it replaces the file name and arguments as the
                // message.
                if (!string.IsNullOrWhiteSpace(errors))
                    errorMessage = errors;
                
                throw new Exception(errorMessage);
            }
        }
    }
}
