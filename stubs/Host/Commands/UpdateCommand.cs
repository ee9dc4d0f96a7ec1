using System;
using System.Threading;
using Updater;

namespace Host
{
	/// <summary>
	/// 002_Updater's WPF windows don't run under Mono: this runs its downloaders the way its App does, with the
	/// dialogs' answers taken as yes and the progress printed. Web: the update server named by UPDATER_WEB_URL.
	/// </summary>
	class UpdateCommand : ICommand, IUpdateViewsUpdater, IProgress<int>
	{
		public string Name => "update";
		public string Usage => "web <product>.html <installed version> [language] [channel] | share <setup on the share> <installed version>";

		public int Run(string[] args)
		{
			if (args.Length < 3)
			{
				Console.Error.WriteLine("usage: update " + Usage);
				return 2;
			}
			bool share = args[0] == "share";
			var query = new UpdateQueryInfo
			{
				Environment = share ? Updater.Environment.InternalFileServer : Updater.Environment.Production,
				ProductNameHtml = share ? null : args[1],
				RemoteSetupFilePath = share ? args[1] : null,
				Version = new Version(args[2]),
				Language = args.Length > 3 && LanguageExtensions.TryParseLanguage(args[3], out Language language) ? language : Language.INT,
				Channel = args.Length > 4 && ChannelExtensions.TryParseChannel(args[4], out Channel channel) ? channel : Channel.Regular,
			};
			Version installed = query.Version;
			IUpdateDownloader downloader = share ? new FileSystemUpdateDownloader(null, this) : (IUpdateDownloader)new WebUpdateDownloader(null, this);
			try { query = downloader.CheckForUpdateAsynch(query).Result; }
			catch (AggregateException e)
			{
				Console.Error.WriteLine("Update check failed: " + e.InnerException.Message);
				return 1;
			}
			if (query.Version == null || !(query.Version > installed))
			{
				Console.WriteLine("No update available.");
				return 0;
			}
			Console.WriteLine($"Update {query.Version} ({query.SizeInMB} MB) at {query.RemoteSetupFilePath}");
			if (!downloader.DownloadFileAsync(query, this, CancellationToken.None).Result)
			{
				Console.Error.WriteLine("Download failed.");
				return 1;
			}
			Console.WriteLine("Downloaded " + downloader.GetTempUpdateSetupFilePath(query));
			Console.WriteLine("Version file " + downloader.GetTempUpdateVersionInfoFilePath(query));
			return 0;
		}

		public void Report(int value) => Console.WriteLine($"{value}%");
		public void UpdateDownloadedMB(int downloadedMB) => Console.Write($"{downloadedMB} MB, ");
		public void UpdateDownloadTotalMB(int downloadTotalMB) { }
		public void UpdateDownloadSpeedMBperSecond(int downloadSpeedMBperSecond) => Console.Write($"{downloadSpeedMBperSecond} MB/s, ");
		public void UpdateDownloadTimeRemaining(int downloadTimeRemaining) => Console.Write($"{downloadTimeRemaining} s left, ");
		public void UpdateDownloadURI(string downloadURI) { }
	}
}
