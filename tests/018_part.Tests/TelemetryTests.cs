/*
 * Checks that telemetry sent through the static Telemetry class reaches the ingestion endpoint
 * named in the TELEMETRY_CONNECTION_STRING environment variable. A local HttpListener serves as
 * that endpoint, unpacking gzip bodies and collecting them. The test then starts a session, sets a
 * tenant and a project, tracks one event and one exception, and polls the collected text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Xunit;

public class TelemetryTests
{
    [Fact]
    public void TrackedEventsAndExceptionsReachTheConfiguredEndpoint()
    {
        int port = FreePort();
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        var received = new StringBuilder();
        // Serves one request at a time until the listener stops; GetContext then throws and the
        // loop returns.
        var serve = Task.Run(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch { return; }
                Stream body = context.Request.InputStream;
                // Bodies may arrive gzip-compressed and are decompressed so the plain JSON can be
                // searched.
                if (context.Request.Headers["Content-Encoding"] == "gzip")
                    body = new GZipStream(body, CompressionMode.Decompress);
                string text = new StreamReader(body).ReadToEnd();
                lock (received) received.AppendLine(text);
                context.Response.StatusCode = 200;
                // The reply reports the item as received and accepted, with no errors.
                byte[] answer = Encoding.UTF8.GetBytes("{\"itemsReceived\":1,\"itemsAccepted\":1,\"errors\":[]}");
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        });

        // Set before Initialize, with the endpoint pointing at the local listener.
        Environment.SetEnvironmentVariable("TELEMETRY_CONNECTION_STRING",
            "InstrumentationKey=00000000-0000-0000-0000-000000000001;IngestionEndpoint=http://127.0.0.1:" + port + "/");
        Telemetry.Initialize("session-42");
        Telemetry.SetTenantUniqueId("tenant-7");
        Telemetry.SetProject("project-9");
        Telemetry.TrackEvent("FileSynced", new Dictionary<string, string> { { "File", "a.dwg" } });
        Telemetry.TrackException("Upload", new InvalidOperationException("disk full"), 409);

        string all = "";
        // Polls every 100 ms for at most 100 rounds, about 10 seconds, until both the event and
        // the exception text have arrived.
        for (int i = 0; i < 100 && !(all.Contains("FileSynced") && all.Contains("disk full")); i++)
        {
            System.Threading.Thread.Sleep(100);
            lock (received) all = received.ToString();
        }
        listener.Stop();

        Assert.Contains("FileSynced", all);
        Assert.Contains("session-42", all);
        Assert.Contains("tenant-7", all);
        Assert.Contains("project-9", all);
        Assert.Contains("disk full", all);
        // The status code passed to TrackException must appear as a Responsecode property whose
        // value is a string.
        Assert.Contains("\"Responsecode\":\"409\"", all);
    }

    static int FreePort()
    {
        // Binding to port 0 lets the system choose a free port, which is read back and released
        // for the HttpListener.
        var l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }
}
