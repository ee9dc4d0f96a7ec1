/*
 * Runs the web and file-share update downloaders through a check followed by a download. Each test
 * writes setups, each with a JSON version file beside it, into its own temp folder. These are
 * either served over HTTP on a free loopback port or handed over as a path. The tests then compare
 * the downloaded bytes, the versions and what Views recorded. Views' OnReport hook lets a test act
 * on the first progress value. Dispose deletes every download folder used and the setups folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Updater;
using UpdateServer;
using Xunit;
using Environment = Updater.Environment;

/// <summary>
/// The updater's downloaders as App joins them: a check, then the download into the temp setups folder.
/// The setups lie in a temp folder, served by the update server stand-in or read as the file share.
/// </summary>
public class DownloaderTests : IDisposable
{
	private const int MB = 1024 * 1024;
	/// <summary>
	/// A GUID in "N" form, with no dashes, keeps the setups folder unique for each test instance.
	/// </summary>
	private readonly string m_setups = Path.Combine(Path.GetTempPath(), "updater-tests-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// Download adds each query's temp download folder before starting, so Dispose removes it even
	/// after a failed or cancelled download.
	/// </summary>
	private readonly List<string> m_downloadDirs = new List<string>();
	private readonly Views m_views = new Views();

	public DownloaderTests()
	{
		Directory.CreateDirectory(m_setups);
	}

	public void Dispose()
	{
		foreach (string dir in m_downloadDirs)
			if (Directory.Exists(dir))
				Directory.Delete(dir, true);
		Directory.Delete(m_setups, true);
	}

	/// <summary>
	/// What App's views get: the state of the download and the progress.
	/// </summary>
	private class Views : IUpdateViewsUpdater, IProgress<int>
	{
		public readonly List<int> Reported = new List<int>();
		public string Uri;
		public int DownloadedMB;
		public Action OnReport;

		/// <summary>
		/// Each value is added under a lock on the list. OnReport then runs, which the cancel test
		/// uses to cancel at the first progress value.
		/// </summary>
		public void Report(int value) { lock (Reported) Reported.Add(value); OnReport?.Invoke(); }
		public void UpdateDownloadedMB(int downloadedMB) => DownloadedMB = downloadedMB;
		public void UpdateDownloadTotalMB(int downloadTotalMB) { }
		public void UpdateDownloadSpeedMBperSecond(int downloadSpeedMBperSecond) { }
		public void UpdateDownloadTimeRemaining(int downloadTimeRemaining) { }
		public void UpdateDownloadURI(string downloadURI) => Uri = downloadURI;
	}

	/// <summary>
	/// A setup of the given size with its ProductVersion JSON beside it.
	/// </summary>
	private string AddSetup(string name, int bytes, string version)
	{
		string setup = Path.Combine(m_setups, name);
		var data = new byte[bytes];
		// Seeding with the size gives setups of the same size the same bytes. In the JSON, the
		// dots of the version become commas; for example, "2026.1.0.5" becomes [2026,1,0,5].
		new Random(bytes).NextBytes(data);
		File.WriteAllBytes(setup, data);
		File.WriteAllText(setup + ".json", "{\"ProductName\":\"cad\",\"Version\":[" + version.Replace('.', ',') + "],\"LastCommits\":[\"Faster export\"]}");
		return setup;
	}

	/// <summary>
	/// The stand-in on a free port of 127.0.0.1, which the rule service names to the updater.
	/// </summary>
	private UpdateWebServer StartServer(int bytesPerSecond)
	{
		// Port 0 lets the system pick a free port. The probe is stopped just before the server is
		// built on that URL.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		// The last argument, bytesPerSecond, is passed to the server as given.
		var server = new UpdateWebServer(m_setups, url, bytesPerSecond);
		server.Start();
		// The variable is set for the whole process and stays set after the server is disposed.
		// The second check in the no-update test relies on it still naming the stopped server.
		System.Environment.SetEnvironmentVariable("UPDATER_WEB_URL", url);
		return server;
	}

	private static UpdateQueryInfo WebQuery(string installed) => new UpdateQueryInfo
	{
		Environment = Environment.Production,
		ProductNameHtml = "cad.html",
		Version = new Version(installed),
		Language = Language.GER,
		Channel = Channel.Regular,
	};

	private async Task<bool> Download(IUpdateDownloader downloader, UpdateQueryInfo query, CancellationToken token)
	{
		m_downloadDirs.Add(Helpers.GetTempDownloadDir(query));
		return await downloader.DownloadFileAsync(query, m_views, token);
	}

	[Fact]
	public async Task WebDownloaderFindsTheNewerSetupAndDownloadsItWithProgressAndItsVersionFile()
	{
		string setup = AddSetup("cad-2026.1.0.5.exe", 3 * MB, "2026.1.0.5");
		AddSetup("cad-2026.0.0.9.exe", 10, "2026.0.0.9");
		using (StartServer(2 * MB))
		{
			var downloader = new WebUpdateDownloader(null, m_views);
			// The installed version is 2026.0.0.9, so the 3 MB setup 2026.1.0.5 is chosen and
			// reported with SizeInMB 3. The 10-byte setup equals the installed version. The remote
			// path is also passed to the view as the URI.
			UpdateQueryInfo query = await downloader.CheckForUpdateAsynch(WebQuery("2026.0.0.9"));
			Assert.Equal(new Version(2026, 1, 0, 5), query.Version);
			Assert.Equal(3, query.SizeInMB);
			Assert.EndsWith("/setups/cad-2026.1.0.5.exe", query.RemoteSetupFilePath);
			Assert.Equal(query.RemoteSetupFilePath, m_views.Uri);

			// After the download, the bytes and the version file must match the served ones. The
			// first progress value lies between 1 and 100, and DownloadedMB between 1 and 3.
			Assert.True(await Download(downloader, query, CancellationToken.None));
			Assert.Equal(File.ReadAllBytes(setup), File.ReadAllBytes(downloader.GetTempUpdateSetupFilePath(query)));
			var versionFile = new ProductVersionFile(downloader.GetTempUpdateVersionInfoFilePath(query));
			Assert.Equal("2026.1.0.5", versionFile.GetVersionString());
			Assert.Equal("cad", versionFile.m_ProductVersionInfo.ProductName);
			Assert.NotEmpty(m_views.Reported);
			Assert.InRange(m_views.Reported[0], 1, 100);
			Assert.InRange(m_views.DownloadedMB, 1, 3);
		}
	}

	[Fact]
	public async Task WebDownloaderFindsNoUpdateWhenTheVersionsMatchOrTheServerIsDown()
	{
		AddSetup("cad-2026.1.0.5.exe", 10, "2026.1.0.5");
		var downloader = new WebUpdateDownloader(null, m_views);
		using (StartServer(0))
			Assert.Null((await downloader.CheckForUpdateAsynch(WebQuery("2026.1.0.5"))).Version);
		// After the using block the server is stopped. A check that cannot reach it yields a null
		// Version instead of throwing.
		Assert.Null((await downloader.CheckForUpdateAsynch(WebQuery("2026.0.0.1"))).Version);
	}

	[Fact]
	public async Task WebDownloadCancelledFromTheProgressDialogReportsFailure()
	{
		AddSetup("cad-2026.1.0.5.exe", 3 * MB, "2026.1.0.5");
		using (StartServer(MB))
		{
			var downloader = new WebUpdateDownloader(null, m_views);
			UpdateQueryInfo query = await downloader.CheckForUpdateAsynch(WebQuery("2026.0.0.9"));
			var cancel = new CancellationTokenSource();
			// The source is cancelled on the first progress report while the 3 MB download is
			// still running. The download returns false and no version file appears.
			m_views.OnReport = cancel.Cancel;
			Assert.False(await Download(downloader, query, cancel.Token));
			Assert.False(File.Exists(downloader.GetTempUpdateVersionInfoFilePath(query)));
		}
	}

	[Fact]
	public async Task FileSystemDownloaderCopiesTheSetupAndItsVersionFileFromTheShare()
	{
		string setup = AddSetup("WeldavikSetup.exe", 2 * MB, "2026.2.0.1");
		IUpdateDownloader downloader = new FileSystemUpdateDownloader(null, m_views);
		// For the file share, RemoteSetupFilePath is the setup itself and its version comes from
		// the .json beside it. The 2 MB setup gives SizeInMB 2, and the local path is what the
		// view receives as its URI.
		UpdateQueryInfo query = await downloader.CheckForUpdateAsynch(new UpdateQueryInfo
		{
			Environment = Environment.InternalFileServer,
			RemoteSetupFilePath = setup,
			ProductNameHtml = "cad.html",
			Version = new Version(2026, 1, 0, 0),
		});
		Assert.Equal(new Version(2026, 2, 0, 1), query.Version);
		Assert.Equal(2, query.SizeInMB);
		Assert.Equal(setup, m_views.Uri);

		Assert.True(await Download(downloader, query, CancellationToken.None));
		Assert.Equal(File.ReadAllBytes(setup), File.ReadAllBytes(downloader.GetTempUpdateSetupFilePath(query)));
		// The version file is copied unchanged.
		Assert.Equal(File.ReadAllText(setup + ".json"), File.ReadAllText(downloader.GetTempUpdateVersionInfoFilePath(query)));
	}

	[Fact]
	public async Task FileSystemDownloaderFindsNoVersionWithoutTheJsonAndFailsWithoutTheSetup()
	{
		string setup = AddSetup("WeldavikSetup.exe", 10, "2026.2.0.1");
		File.Delete(setup + ".json");
		IUpdateDownloader downloader = new FileSystemUpdateDownloader(null, m_views);
		var query = new UpdateQueryInfo { Environment = Environment.InternalFileServer, RemoteSetupFilePath = setup, Version = new Version(2026, 1, 0, 0) };
		// Without the .json the check finds no Version. With a setup path that does not exist, the
		// check itself throws FileNotFoundException.
		Assert.Null((await downloader.CheckForUpdateAsynch(query)).Version);
		query.RemoteSetupFilePath = setup + ".missing";
		await Assert.ThrowsAsync<FileNotFoundException>(() => downloader.CheckForUpdateAsynch(query));
	}
}
