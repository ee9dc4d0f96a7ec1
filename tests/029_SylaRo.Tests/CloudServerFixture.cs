using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TerProAdmModule.Utils;

/// <summary>
/// Starts stubs/CloudServer with its example data on a free port of 127.0.0.1, points the module's
/// settings at it (signed in as its user Ada), and stops it at the end.
/// </summary>
public class CloudServerFixture : IDisposable
{
    public const string Token = "token-ada";
    private readonly Process _server;

    public CloudServerFixture() : this("")
    {
    }

    /// <summary>
    /// arguments are added to the server's command line.
    /// </summary>
    protected CloudServerFixture(string arguments)
    {
        Url = $"http://127.0.0.1:{FreePort()}/";

        string dll = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(CloudServerFixture).Assembly.Location),
            "..", "..", "..", "..", "stubs", "CloudServer", "bin", "Debug", "CloudServer.dll"));
        _server = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls {Url.TrimEnd('/')} {arguments}")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
        });
        _server.BeginOutputReadLine();
        for (int i = 0; Get("health") != "ok"; i++)
        {
            if (i == 100)
                throw new TimeoutException("CloudServer did not start");
            Thread.Sleep(300);
        }
        TerSettings.DataApiUrl = Url;
        TerSettings.AccessToken = Token;
    }

    public string Url { get; }

    protected static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// The server's answer to a GET with the user's token, or null when it gives none.
    /// </summary>
    public string Get(string path)
    {
        try
        {
            using (var client = new WebClient())
            {
                client.Headers.Add("Authorization", "Bearer " + Token);
                return client.DownloadString(Url + path);
            }
        }
        catch (WebException)
        {
            return null;
        }
    }

    public virtual void Dispose()
    {
        _server.Kill();
        _server.WaitForExit();
    }
}
