/*
 * Sends usage events and exceptions to Application Insights through one shared static client,
 * which Initialize builds once from a connection string and a session id. If Enabled is false at
 * that point, or building the client fails, the client stays null and every later call does
 * nothing. Set methods stamp tenant, project, partition and user values onto the client context,
 * so they ride along with every later item. Exception tracking also runs from process-wide
 * handlers for unhandled, UI-thread and unobserved task exceptions. All access to the client goes
 * through one lock, and exception reports are flushed straight away.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.Channel;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;
using Microsoft.ApplicationInsights.WindowsServer.TelemetryChannel;

using ValroLor;

public static class Telemetry
{
#region Public Properties

    public static bool Enabled { get; set; } = true;

#endregion

#region Public Methods

    /// <summary>
    /// Handlers are hooked only when the client is requested, so a disabled run leaves the process
    /// events untouched.
    /// </summary>
    public static void Initialize(string sessionId)
    {
        // Turning Enabled on after this point does not start sending, because the client is never
        // built.
        if (Enabled)
        {
            _telemetry = GetAppInsightsClient(sessionId);
            SetupFatalExceptionTelemetry();

            // Hook to flush when process exits
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                Flush();
            };
        }
    }

    public static void SetTenantUniqueId(string tenantUniqueId)
    {
        // SetProperty takes the same lock again; Monitor locks are reentrant, so the nested lock
        // cannot deadlock.
        lock (_telemetryMutex)
        {
            SetProperty("TenantUniqueId", tenantUniqueId);
        }
    }

    public static void SetProviderSpecificTenantId(string providerSpecificTenantId)
    {
        lock (_telemetryMutex)
        {
            SetProperty("ProviderSpecificTenantId", providerSpecificTenantId);
        }
    }

    public static void SetProject(string projectId)
    {
        lock (_telemetryMutex)
        {
            SetProperty("ProjectId", projectId);
        }
    }

    public static void SetPartition(string partitionId)
    {
        lock (_telemetryMutex)
        {
            SetProperty("PartitionId", partitionId);
        }
    }

    public static void SetUser(string user)
    {
        lock (_telemetryMutex)
        {
            // Null when Initialize was skipped, disabled, or failed to build the client.
            if (_telemetry != null)
            {
                _telemetry.Context.User.AuthenticatedUserId = user;
            }
        }
    }

    public static void TrackEvent(
        string key,
        IDictionary<string, string> properties = null,
        IDictionary<string, double> metrics = null)
    {
        lock (_telemetryMutex)
        {
            // Enabled is read on every call, so clearing it pauses tracking without dropping the
            // client.
            if (Enabled && _telemetry != null)
            {
                _telemetry.TrackEvent(key, properties, metrics);
            }
        }
    }

    public static void TrackException(
        string functionName,
        Exception ex,
        int? responsecode = null,
        IDictionary<string, string> properties = null,
        IDictionary<string, double> metrics = null)
    {
        lock (_telemetryMutex)
        {
            if (ex != null && Enabled && _telemetry != null)
            {
                ExceptionTelemetry telemetry = new ExceptionTelemetry(ex);
                // This key goes in before the caller's properties, so a caller entry with the same
                // key makes Add throw.
                telemetry.Properties.Add("Tracked from", functionName);
                if (responsecode.HasValue)
                {
                    // converting to int to string just to use UI filter "Property: Responsecode=<someNumber>"
                    telemetry.Properties.Add("Responsecode", responsecode.ToString());
                }

                if (properties != null)
                {
                    foreach (KeyValuePair<string, string> pair in properties)
                    {
                        telemetry.Properties.Add(pair);
                    }
                }

                if (metrics != null)
                {
                    foreach (KeyValuePair<string, double> pair in metrics)
                    {
                        telemetry.Metrics.Add(pair);
                    }
                }

                _telemetry.TrackException(telemetry);
                // Each exception is flushed at once so it can leave before a crash ends the
                // process.
                Flush();
            }
        }
    }

    public static void TrackCppException(
        string functionName,
        string exceptionType,
        string exceptionMessage,
        IDictionary<string, string> properties,
        IDictionary<string, double> metrics)
    {
        lock (_telemetryMutex)
        {
            if (Enabled && _telemetry != null)
            {
                // For example, type "X" from function "Run" gives "X tracked from Run".
                string exceptionIdentifier = exceptionType + " tracked from " + functionName;

                // Builds one exception detail with zero ids, no outer exception and an empty
                // stack, since only a type name and message are known.
                ExceptionTelemetry telemetry = new ExceptionTelemetry(
                   new List<ExceptionDetailsInfo>{
                        new ExceptionDetailsInfo(
                            0,
                            0,
                            exceptionType,
                            exceptionMessage,
                            false,
                            "",
                            new List<Microsoft.ApplicationInsights.DataContracts.StackFrame>()) },
                   null,
                   exceptionIdentifier,
                   properties,
                   metrics);
                // Added after the caller's properties were passed in, so a caller key of "Tracked
                // from" makes Add throw.
                telemetry.Properties.Add("Tracked from", functionName);

                _telemetry.TrackException(telemetry);
                Flush();
            }
        }
    }

    public static void Flush()
    {
        lock (_telemetryMutex)
        {
            // Does nothing before a client exists.
            _telemetry?.Flush();
        }
    }

#endregion

#region Private Methods

    private static void SetupFatalExceptionTelemetry()
    {
        AppDomain.CurrentDomain.UnhandledException += (s, e) =>
        {
            TrackException(
                "OnUnhandledException",
                e.ExceptionObject as Exception,
                null,
                new Dictionary<string, string> { { "ExceptionObject", e.ExceptionObject?.ToString() } });
        };

        // Raised only for exceptions on Windows Forms UI threads.
        Application.ThreadException += (s, e) =>
        {
            TrackException("OnThreadException", e.Exception);
        };

        TaskScheduler.UnobservedTaskException += (s, e) =>
        {
            TrackException(
                "TaskSchedulerUnobservedTaskExceptionHandler",
                e.Exception,
                null,
                new Dictionary<string, string> { { "Observed", e.Observed.ToString() } });
        };
    }

    private static TelemetryClient GetAppInsightsClient(string sessionId)
    {
        try
        {
            // The OR adds TLS 1.2 to the protocols already enabled rather than replacing them.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            var config = new TelemetryConfiguration();
            config.ConnectionString = ConnectionString;
            config.TelemetryChannel = new ServerTelemetryChannel();
            // With a debugger attached, items are sent without batching.
            config.TelemetryChannel.DeveloperMode = Debugger.IsAttached;
            string productversion = string.Format(
                "{0}.{1}.{2}.{3}",
                Process.GetCurrentProcess().MainModule.FileVersionInfo.FileMajorPart,
                Process.GetCurrentProcess().MainModule.FileVersionInfo.FileMinorPart,
                Process.GetCurrentProcess().MainModule.FileVersionInfo.FileBuildPart,
                Process.GetCurrentProcess().MainModule.FileVersionInfo.FilePrivatePart);

            TelemetryClient telemetryClient = new TelemetryClient(config)
            {
                Context =
                {
                    Session = { Id = sessionId }
                }
            };

            telemetryClient.Context.Component.Version = Process.GetCurrentProcess().MainModule.FileVersionInfo.FileMajorPart.ToString();
            telemetryClient?.Context.GlobalProperties?.Add("Build version", productversion);
            // The user id is the hash of the user name joined to the machine name, so the names
            // themselves are not sent.
            telemetryClient.Context.User.Id = (Environment.UserName + Environment.MachineName).GetHashCode().ToString();
            telemetryClient.Context.Device.OperatingSystem = Environment.OSVersion.ToString();

            Logger.Info("Initialized NordeRel version " + Assembly.GetExecutingAssembly().GetName().Version?.ToString()
                + ", SessionId: " + sessionId);
            return telemetryClient;
        }
        catch
        {
            // Any failure yields null, which turns every tracking and set call into a no-op.
            return null;
        }
    }

    private static void SetProperty(string propertyName, string propertyData)
    {
        lock (_telemetryMutex)
        {
            var globalProperties = _telemetry?.Context.GlobalProperties;
            if (globalProperties != null)
            {
                // The indexer overwrites an existing value, so calling a setter again replaces the
                // earlier one.
                globalProperties[propertyName] = propertyData;
            }
        }
    }

#endregion

#region Private Members

    /// <summary>
    /// Guards every read and write of the client below.
    /// </summary>
    private static object _telemetryMutex = new object();
    /// <summary>
    /// Stays null until Initialize succeeds.
    /// </summary>
    private static TelemetryClient _telemetry = null;
    // The setting TELEMETRY_CONNECTION_STRING (environment) replaces the built-in endpoint.
    private static readonly string ConnectionString = Environment.GetEnvironmentVariable("TELEMETRY_CONNECTION_STRING") ?? "InstrumentationKey=<instrumentation-key>;" +
        "IngestionEndpoint=https://westeurope-0.in.applicationinsights.azure.com/;" +
        "LiveEndpoint=https://westeurope.livediagnostics.monitor.azure.com/";

#endregion
}
