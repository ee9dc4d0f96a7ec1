// Stand-in for the BugSplat .NET crash-reporting SDK (not served; its crash service can't be had).
// Each report is written as a text file into the folder named by the setting CRASHREPORTER_FOLDER
// (environment), else into <temp>/BugSplat, instead of being posted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BugSplat
{
	public enum MinidumpType
	{
		MiniDumpNormal = 0,
		MiniDumpWithDataSegs = 1,
		MiniDumpWithFullMemory = 2
	}

	public static class CrashReporter
	{
		private static string s_database, s_application, s_version, s_sender;

		public static string AppIdentifier { get; set; }
		public static bool QuietMode { get; set; }
		public static bool LegacyMode { get; set; }
		public static bool ExitOnError { get; set; }
		public static MinidumpType MinidumpType { get; set; } = MinidumpType.MiniDumpNormal;
		public static List<string> AdditionalFiles { get; } = new List<string>();

		public static void Init(string database, string application, string version, string senderPath)
		{
			s_database = database;
			s_application = application;
			s_version = version;
			s_sender = senderPath;
		}

		public static void AppDomainUnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
		{
			Report("AppDomainUnhandledException", e.ExceptionObject as Exception);
		}

		public static void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
		{
			Report("ApplicationThreadException", e.Exception);
		}

		public static void TaskSchedulerUnobservedTaskExceptionHandler(object sender, UnobservedTaskExceptionEventArgs e)
		{
			Report("TaskSchedulerUnobservedTaskException", e.Exception);
		}

		/// <summary>
		/// Unlike the BugSplat SDK, which captures a minidump of the chosen MinidumpType and sends
		/// it with the additional files, this stub takes no dump and writes only the settings, the
		/// exception text and the additional files' paths.
		/// </summary>
		private static void Report(string source, Exception exception)
		{
			string folder = Environment.GetEnvironmentVariable("CRASHREPORTER_FOLDER") ?? Path.Combine(Path.GetTempPath(), "BugSplat");
			Directory.CreateDirectory(folder);
			var lines = new List<string>
			{
				"Database: " + s_database,
				"Application: " + s_application,
				"Version: " + s_version,
				"AppIdentifier: " + AppIdentifier,
				"Sender: " + s_sender,
				"QuietMode: " + QuietMode,
				"LegacyMode: " + LegacyMode,
				"MinidumpType: " + MinidumpType,
				"Source: " + source,
				"Exception: " + exception
			};
			lines.AddRange(AdditionalFiles.Select(f => "AdditionalFile: " + f));
			File.WriteAllLines(Path.Combine(folder, "crash-" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".txt"), lines);
			if (ExitOnError)
			{
				Environment.Exit(1);
			}
		}
	}
}
