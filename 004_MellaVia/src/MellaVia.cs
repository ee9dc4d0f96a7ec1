using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using BugSplat;
using ValroLor;
using System.Runtime.InteropServices;

namespace MellaVia
{
    public class MellaVia
    {
        /**
         * Initialize the BugSplat crash reporter

         * @param database - The name of the BugSplat database to inject the crash report
         * @param app - The name of the application for which the crash report is being generated
         * @param version - The version of the application for which the crash report is being generated
         * @param sessionId - The session id of the application for which the crash report is being generated
         */
        public static void Initialize(string database, string app, string version, string sessionId)
        {
            // Get this executable's path
            var processExeFileName = Process.GetCurrentProcess().MainModule.FileName;
            var processExeDirectoryName = Path.GetDirectoryName(processExeFileName);

            // Set the location of the BugSplat crash report sender to the same directory as the executable
            var crashReportSenderPath = Path.Combine(processExeDirectoryName, "BsSndRpt64.exe");

            // Initialize BugSplat
            CrashReporter.Init(database, app, version, crashReportSenderPath);

            // Set our application identifier so that user and crash report can be related in BugSplat
            CrashReporter.AppIdentifier = sessionId;

            // Keep quiet mode off
            CrashReporter.QuietMode = false;

            // Activate legacy mode
            CrashReporter.LegacyMode = true;

            // Exit the process after crash reporting
            CrashReporter.ExitOnError = true;

            // Register unhandled exception handlers so that we can provide a minidump to BugSplat
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
            // Application.ThreadException only fires for UI-thread exceptions when Windows Forms
            // routes them to it rather than rethrowing.
            Application.ThreadException += OnThreadException;
            // Unobserved task exceptions are raised when a faulted task is finalized, so this can
            // fire late and on the finalizer thread.
            TaskScheduler.UnobservedTaskException += TaskSchedulerUnobservedTaskExceptionHandler;

            // Log initialization
            Logger.Info("Initialized MellaVia version " + Assembly.GetExecutingAssembly().GetName().Version +
                          ", SessionId: " + sessionId);
        }

        /// <summary>
        /// These attributes let the handler still run for corrupted-state exceptions such as access
        /// violations, which would otherwise skip managed handlers.
        /// </summary>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // All three handlers lock on the same object, so a crash raised on several threads at
            // once writes and attaches dumps one at a time instead of interleaving them.
            lock (typeof(CrashReporter))
            {
                // Attach the minidump to the crash report before doing anything else
                AttachMiniDump();

                // Invoke handler
                CrashReporter.AppDomainUnhandledExceptionHandler(sender, e);
            }
        }

        // Define our unhandled thread exception handler so that we can provide a minidump to BugSplat
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            lock (typeof(CrashReporter))
            {
                // Attach the minidump to the crash report before doing anything else
                AttachMiniDump();

                // Invoke handler
                CrashReporter.ApplicationThreadException(sender, e);
            }
        }

        // Define our task scheduler handler so that we can provide a minidump to BugSplat
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        private static void TaskSchedulerUnobservedTaskExceptionHandler(object sender, UnobservedTaskExceptionEventArgs e)
        {
            lock (typeof(CrashReporter))
            {
                // Attach the minidump to the crash report before doing anything else
                AttachMiniDump();

                // Invoke handler
                CrashReporter.TaskSchedulerUnobservedTaskExceptionHandler(sender, e);
            }
        }

        /// <summary>
        /// Each call adds one more path to AdditionalFiles, so repeated handler calls in one
        /// process attach several dumps.
        /// </summary>
        private static void AttachMiniDump()
        {
            // Get a unique tempfile name for this exception handling session
            var dumpPath = Path.ChangeExtension(Path.GetTempFileName(), "dmp");

            // If the dump path exists, delete it
            if (File.Exists(dumpPath))
            {
                // Changing the extension of a fresh temp name gives a path that may already exist
                // from an earlier run, so it is cleared first.
                File.Delete(dumpPath);
            }

            // Write a Microsoft Minidump; without dbghelp/kernel32 (not Windows) the report goes on without one
            try { MiniDumper.Write(dumpPath); } catch (TypeLoadException) { return; }

            // Attach the dump path BugSplat minidump
            CrashReporter.AdditionalFiles.Add(dumpPath);
        }
    };

    internal sealed class MiniDumper
    {
        /// <summary>
        /// Sequential layout with Pack = 4 lays the fields out the way MiniDumpWriteDump expects,
        /// so on x64 the pointer sits right after the 4-byte thread id with no padding before it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)] // Pack=4 is important! So it works also for x64!
        private struct MiniDumpExceptionInformation
        {
            public uint ThreadId;
            public IntPtr ExceptioonPointers;
            [MarshalAs(UnmanagedType.Bool)] public bool ClientPointers;
        }

        [DllImport("dbghelp.dll", EntryPoint = "MiniDumpWriteDump", CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
        private static extern bool MiniDumpWriteDump(IntPtr hProcess, uint processId, IntPtr hFile, uint dumpType,
            ref MiniDumpExceptionInformation expParam, IntPtr userStreamParam, IntPtr callbackParam);

        [DllImport("kernel32.dll", EntryPoint = "GetCurrentThreadId", ExactSpelling = true)]
        private static extern uint GetCurrentThreadId();

        [DllImport("kernel32.dll", EntryPoint = "GetCurrentProcess", ExactSpelling = true)]
        private static extern IntPtr GetCurrentProcess();

        [DllImport("kernel32.dll", EntryPoint = "GetCurrentProcessId", ExactSpelling = true)]
        private static extern uint GetCurrentProcessId();

        /// <summary>
        /// Uses the dump type configured on CrashReporter so the dump matches its settings.
        /// </summary>
        public static bool Write(string fileName)
        {
            return Write(fileName, CrashReporter.MinidumpType);
        }

        public static bool Write(string fileName, MinidumpType dumpType)
        {
            // FileMode.Create truncates any existing file, and FileShare.None keeps other readers
            // out until the dump is written and the stream is disposed.
            using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                var currentProcess = GetCurrentProcess();
                var currentProcessId = GetCurrentProcessId();

                // Marshal.GetExceptionPointers only returns a non-zero pointer while an exception
                // is being handled on this thread, so the dump only carries exception context when
                // this runs from inside a handler.
                var exp = new MiniDumpExceptionInformation
                {
                    ThreadId = GetCurrentThreadId(),
                    ClientPointers = false,
                    ExceptioonPointers = Marshal.GetExceptionPointers()
                };

                // Returns the native success flag; a false result is not turned into an exception,
                // so callers that ignore it can attach an empty or partial dump file.
                return MiniDumpWriteDump(
                    currentProcess,
                    currentProcessId,
                    fs.SafeFileHandle.DangerousGetHandle(),
                    (uint)dumpType,
                    ref exp,
                    IntPtr.Zero,
                    IntPtr.Zero);
            }
        }
    }
}
