using System;
using System.IO;
using System.Linq;
using Archiver.Modules;
using Archiver.Util;
using weldavik.bridge;
using weldavik.bridge.ArchiverLogic;
using weldavik.module.archiver;

namespace Host
{
	/// <summary>
	/// The host's part for 020_Archiver: starts the automatic backups on the host's folders below a root,
	/// runs one job, and ends the session (the plug-in is disposed, which waits for an automatic backup).
	/// </summary>
	class ArchiverCommand : ICommand
	{
		public string Name => "archiver";
		public string Usage => "<root> start | autobackup [force] | backup <name> <description> | settings | copy";

		/// <summary>The host hands in where git is: the first `git` on the PATH.</summary>
		class GitLocation : IGitLocation
		{
			public string PathToGitExe => (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator)
				.Select(d => Path.Combine(d, "git")).FirstOrDefault(File.Exists);
		}

		public int Run(string[] args)
		{
			var directories = new Directories(args[0]);
			string job = args.Length > 1 ? args[1] : "start";
			using (var plugin = new BackupPlugin(new GitLocation()))
			{
				ArchiverModuleInterface archiver = plugin;
				archiver.StartAutomaticBackups(directories, new Localization());
				switch (job)
				{
					case "start": break;
					case "autobackup": archiver.AutoBackup(args.Length > 2 && args[2] == "force"); break;
					case "backup": archiver.DoBackup(args[2], args[3]); break;
					case "settings": archiver.AutomaticBackupsUI(new ArchiverBridge(directories)); break;
					case "copy": archiver.CopyFilesIntoProjectDirectory(); break;
					default: Console.Error.WriteLine("archiver: unknown job " + job); return 2;
				}
			}
			return 0;
		}
	}
}
