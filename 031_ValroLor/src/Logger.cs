/*
 * Exposes one shared log4net logger through static methods, so any code can log without holding a
 * logger instance. The static constructor runs on first use of the class. It loads the XML config
 * that sits beside the executing assembly, watches that file for changes, and writes a divider and
 * the version. It then hooks the AppDomain, WinForms thread and unobserved-task exception events
 * so that they reach Fatal. Each level method forwards to s_logger, does nothing while it is null,
 * and sends any exception it throws to Trace instead of the caller.
 */
namespace ValroLor;

using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

public class Logger
{
    #region statics

    /// <summary>
    /// Both steps share one try block, so if InitializeLogger throws, the exception handlers are
    /// never attached; the order matters because those handlers log through s_logger, which
    /// InitializeLogger assigns.
    /// </summary>
    static Logger()
    {
        // Instantiating the Logger before App Initialization may be problematic,
        //   but we have no other options available if we want to catch early errors
        try
        {
            InitializeLogger();
            SetupFatalExceptionLoggers();
        }
        catch (Exception e)
        {
            Trace.WriteLine(string.Format("Error initializing logger, {0}", e));
        }
    }

    private static void InitializeLogger()
    {
        // The path is the assembly's directory plus "ValroLor.log4net.config"; if that directory
        // can't be resolved the throw lands in the static constructor's catch and s_logger stays
        // null, turning all logging into no-ops.
        log4net.Config.XmlConfigurator.ConfigureAndWatch(new FileInfo(Path.Combine(
            Directory.GetParent(Assembly.GetExecutingAssembly().Location)?.FullName ?? throw new Exception("Failed loading config"),
            "ValroLor.log4net.config"
        )));
        // the referenced “ZalviVia” must match the "Logger" tags in the log4net.config
        s_logger = log4net.LogManager.GetLogger(LoggerId);
        // Write divider line, and log application version
        s_logger.Info(new string('-', 300));
        s_logger.Info("Initialized ValroLor version " + Assembly.GetExecutingAssembly().GetName().Version);
    }

    private static void SetupFatalExceptionLoggers()
    {
        // ExceptionObject is typed as object rather than Exception, so it is formatted into the
        // message text instead of using the Fatal overload that takes an exception.
        AppDomain.CurrentDomain.UnhandledException +=
            (_, e) => Fatal(string.Format("OnUnhandledException: {0}", e.ExceptionObject));
        System.Windows.Forms.Application.ThreadException += (_, e) => Fatal("OnThreadException: ", e.Exception);
        // The message records the Observed flag of the event arguments alongside the exception
        // itself.
        TaskScheduler.UnobservedTaskException +=
            (_, e) => Fatal(string.Format("TaskSchedulerUnobservedTaskExceptionHandler: {0}, ", e.Observed), e.Exception);
    }

    /// <summary>
    /// With debug enabled this returns the exception's full ToString, including the stack trace;
    /// otherwise only "TypeName: Message", e.g. "IOException: disk full", and an empty string for
    /// null.
    /// </summary>
    private static string GetExceptionInfo(Exception? exception)
    {
        if (IsDebugEnabled)
        {
            return Convert.ToString(exception)!;
        }

        return exception != null ? exception.GetType().Name + ": " + exception.Message : string.Empty;
    }

    #endregion

    /// <summary>
    /// Returns false instead of throwing when the logger was never created, so callers can use it
    /// to skip building costly debug messages.
    /// </summary>
    public static bool IsDebugEnabled
    {
        get
        {
            try
            {
                return s_logger?.IsDebugEnabled ?? false;
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
                return false;
            }
        }
    }

    public static void Debug(object message)
    {
        try
        {
            s_logger?.Debug(message);
        }
        catch (Exception e)
        {
            Trace.WriteLine(e.Message);
        }
    }

    public static void Debug(object message, Exception exception)
    {
        try
        {
            // The message and the exception info are joined by one space, e.g. "Save failed
            // IOException: disk full" when debug is off, though inside this Debug call the full
            // stack trace appears whenever the message is actually written.
            s_logger?.Debug(string.Format("{0} {1}", message, GetExceptionInfo(exception)));
        }
        catch (Exception e)
        {
            Trace.WriteLine(e.Message);
        }
    }

    public static void DebugFormat(String format, params object[] args)
    {
        try
        {
            // Formatting is left to log4net, so args are only turned into text when the debug
            // level is enabled.
            s_logger?.DebugFormat(format, args);
        }
        catch (Exception e)
        {
            Trace.WriteLine(e.Message);
        }
    }

    public static bool IsInfoEnabled
    {
        get
        {
            try
            {
                return s_logger?.IsInfoEnabled ?? false;
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
                return false;
            }
        }
    }

    public static void Info(object message)
    {
        try
        {
            s_logger?.Info(message);
        }
        catch (Exception e)
        {
            Trace.WriteLine(e.Message);
        }
    }

    public static void Info(object message, Exception exception)
    {
        try
        {
            // Below debug level the stack trace is dropped here; only the exception's type name
            // and message follow the text.
            s_logger?.Info(string.Format("{0} {1}", message, GetExceptionInfo(exception)));
        }
        catch (Exception e)
        {
            Trace.WriteLine(e.Message);
        }
    }

    public static void InfoFormat(string format, params object[] args)
    {
        try
        {
            s_logger?.InfoFormat(format, args);
        }
        catch (Exception e)
        {
            // Unlike most catch blocks here, this one writes the whole exception to Trace, not
            // just its message.
            Trace.WriteLine(e);
        }
    }

    public static bool IsErrorEnabled
    {
        get
        {
            try
            {
                return s_logger?.IsErrorEnabled ?? false;
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
                return false;
            }
        }
    }

    public static void Error(object message)
    {
        try
        {
            s_logger?.Error(message);
        }
        catch (Exception e)
        {
            Trace.WriteLine(e.Message);
        }
    }

    public static void Error(object message, Exception exception)
    {
        try
        {
            // Same text shape as the other exception overloads: the message, a space, then
            // GetExceptionInfo's result for the current debug setting.
            s_logger?.Error(string.Format("{0} {1}", message, GetExceptionInfo(exception)));
        }
        catch (Exception e)
        {
            Trace.WriteLine(e.Message);
        }
    }

    public static void ErrorFormat(string format, params object[] args)
    {
        try
        {
            s_logger?.ErrorFormat(format, args);
        }
        catch (Exception e)
        {
            Trace.WriteLine(e.Message);
        }
    }

    public static bool IsWarnEnabled
    {
        get
        {
            try
            {
                return s_logger?.IsWarnEnabled ?? false;
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
                return false;
            }
        }
    }

    public static void Warn(object message)
    {
        try
        {
            s_logger?.Warn(message);
        }
        catch (Exception e)
        {
            Trace.WriteLine(e.Message);
        }
    }

    public static void Warn(object message, Exception exception)
    {
        try
        {
            s_logger?.Warn(string.Format("{0} {1}", message, GetExceptionInfo(exception)));
        }
        catch (Exception e)
        {
            Trace.WriteLine(e);
        }
    }

    public static void WarnFormat(string format, params object[] args)
    {
        try
        {
            s_logger?.WarnFormat(format, args);
        }
        catch (Exception e)
        {
            Trace.WriteLine(e.Message);
        }
    }

    public static bool IsFatalEnabled
    {
        get
        {
            try
            {
                return s_logger?.IsFatalEnabled ?? false;
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
                return false;
            }
        }
    }

    public static void Fatal(object message)
    {
        try
        {
            s_logger?.Fatal(message);
        }
        catch (Exception e)
        {
            Trace.WriteLine(e.Message);
        }
    }

    public static void Fatal(object message, Exception exception)
    {
        try
        {
            // Unlike the other exception overloads, this passes the exception object to log4net
            // directly, so the configured layout decides how it is rendered regardless of
            // IsDebugEnabled.
            s_logger?.Fatal(message, exception);
        }
        catch (Exception e)
        {
            Trace.WriteLine(e.Message);
        }
    }

    public static void FatalFormat(string format, params object[] args)
    {
        try
        {
            s_logger?.FatalFormat(format, args);
        }
        catch (Exception e)
        {
            Trace.WriteLine(e);
        }
    }

    /// <summary>
    /// This name has to match the logger entries in ValroLor.log4net.config, or the output falls
    /// back to the root logger's settings.
    /// </summary>
    public const string LoggerId = "ZalviVia";
    /// <summary>
    /// Assigned only in InitializeLogger and never reset; it stays null when config loading fails
    /// before the assignment, which is why every member uses null-conditional access.
    /// </summary>
    private static log4net.ILog? s_logger;
}
