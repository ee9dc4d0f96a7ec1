// Stand-in for the product's update web server, which can't be had here. It serves the setups held in
// one folder, each "<setup>.exe" with its ProductVersion JSON "<setup>.exe.json" beside it (the pair a
// file share holds for the updater):
//   GET /<product>.html?version=&lang=&install=&channel=  the UpdateInfo JSON of the newest setup whose
//       ProductName is <product> and whose Version is above version; with no such setup, one without
//       full_version (no update).
//   GET /setups/<setup>  the setup file, at the given bytes per second when a pace is set (a remote link).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace UpdateServer
{
	public class UpdateWebServer : IDisposable
	{
		private readonly HttpListener m_listener = new HttpListener();
		private readonly string m_folder;
		private readonly int m_bytesPerSecond;

		public UpdateWebServer(string setupsFolder, string url, int bytesPerSecond = 0)
		{
			m_folder = Path.GetFullPath(setupsFolder);
			m_bytesPerSecond = bytesPerSecond;
			m_listener.Prefixes.Add(url.TrimEnd('/') + "/");
		}

		public void Start()
		{
			m_listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public void Dispose() => m_listener.Close();

		private void Serve()
		{
			while (m_listener.IsListening)
			{
				HttpListenerContext context;
				try { context = m_listener.GetContext(); } catch (Exception) { return; }
				ThreadPool.QueueUserWorkItem(_ => Answer(context));
			}
		}

		private void Answer(HttpListenerContext context)
		{
			string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
			try
			{
				if (path.StartsWith("/setups/"))
					SendSetup(context.Response, Path.Combine(m_folder, Path.GetFileName(path)));
				else if (path.EndsWith(".html"))
					SendUpdateInfo(context, Path.GetFileNameWithoutExtension(path));
				else
					context.Response.StatusCode = 404;
				context.Response.Close();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(path + ": " + e.Message);
				context.Response.Abort();
			}
		}

		private void SendUpdateInfo(HttpListenerContext context, string product)
		{
			var query = context.Request.QueryString;
			Version asked = Version.TryParse(query["version"], out Version v) ? v : new Version(0, 0);
			var answer = new Dictionary<string, object> { ["channel"] = query["channel"], ["lang"] = query["lang"], ["install"] = query["install"] };
			var newest = Directory.GetFiles(m_folder, "*.exe.json")
				.Select(json => (setup: json.Substring(0, json.Length - 5), info: JsonDocument.Parse(File.ReadAllText(json)).RootElement.Clone()))
				.Where(s => File.Exists(s.setup) && string.Equals(s.info.GetProperty("ProductName").GetString(), product, StringComparison.OrdinalIgnoreCase))
				.Select(s => (s.setup, s.info, version: new Version(string.Join(".", s.info.GetProperty("Version").EnumerateArray().Select(n => n.GetInt32())))))
				.Where(s => s.version > asked)
				.OrderByDescending(s => s.version)
				.FirstOrDefault();
			if (newest.setup != null)
			{
				var file = new FileInfo(newest.setup);
				answer["full_version"] = newest.version.ToString();
				answer["major"] = newest.version.Major;
				answer["minor"] = newest.version.Minor;
				answer["hotfix"] = newest.version.Build;
				answer["build"] = newest.version.Revision;
				answer["filename"] = file.Name;
				answer["dl_link"] = $"{context.Request.Url.GetLeftPart(UriPartial.Authority)}/setups/{Uri.EscapeDataString(file.Name)}";
				answer["dl_size"] = (int)(file.Length / 1024 / 1024);
				answer["last_changed"] = file.LastWriteTime.ToString("yyyy-MM-dd HH:mm");
				answer["comment"] = newest.info.TryGetProperty("LastCommits", out JsonElement commits) && commits.ValueKind == JsonValueKind.Array
					? string.Join("; ", commits.EnumerateArray().Select(c => c.GetString())) : "";
			}
			byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer));
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(body, 0, body.Length);
		}

		private void SendSetup(HttpListenerResponse response, string file)
		{
			if (!File.Exists(file))
			{
				response.StatusCode = 404;
				return;
			}
			var started = DateTime.Now;
			byte[] buffer = new byte[64 * 1024];
			long sent = 0;
			using (var stream = File.OpenRead(file))
			{
				response.ContentType = "application/octet-stream";
				response.ContentLength64 = stream.Length;
				int read;
				while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
				{
					response.OutputStream.Write(buffer, 0, read);
					sent += read;
					if (m_bytesPerSecond > 0)
					{
						var due = started.AddSeconds((double)sent / m_bytesPerSecond) - DateTime.Now;
						if (due > TimeSpan.Zero)
							Thread.Sleep(due);
					}
				}
			}
		}
	}
}
