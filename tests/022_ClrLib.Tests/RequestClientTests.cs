/*
 * Runs RequestClient against a loopback HttpListener that echoes what each request carried, so the
 * test reads back the method, Authorization header, content type, content disposition and body the
 * client sent. It then checks how status codes map to exceptions, how an unreachable server is
 * reported, and how SanitizeUrl treats outer spaces and the scheme.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using ClrLib.Rest;
using Xunit;

public class RequestClientTests : IDisposable
{
    private readonly HttpListener m_listener = new HttpListener();
    private readonly string m_root;

    /// <summary>
    /// Loopback server: /echo answers with the method, authorization, content headers and body
    /// it got; /secret answers 401 and anything else 404.
    /// </summary>
    public RequestClientTests()
    {
        // Port 0 lets the system choose a free port, which is read back and released so the
        // HttpListener can take it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        m_root = "http://127.0.0.1:" + port + "/";
        m_listener.Prefixes.Add(m_root);
        m_listener.Start();
        // It is a background thread, so a blocked GetContext never keeps the test process alive.
        new Thread(serve) { IsBackground = true }.Start();
    }

    private void serve()
    {
        while (m_listener.IsListening)
        {
            HttpListenerContext context;
            // Stop or Close makes GetContext throw one of these, which ends the loop.
            try { context = m_listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            string path = context.Request.Url.AbsolutePath;
            context.Response.StatusCode = path == "/echo" ? 200 : path == "/secret" ? 401 : 404;
            // Fields are joined with "|" and empty ones are kept, so a plain GET with a token
            // gives "GET|Bearer t1|||".
            byte[] answer = Encoding.UTF8.GetBytes(string.Join("|", context.Request.HttpMethod, context.Request.Headers["Authorization"],
                context.Request.ContentType, context.Request.Headers["Content-Disposition"], body));
            context.Response.ContentType = "text/plain";
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }
    }

    public void Dispose() => m_listener.Close();

    [Fact]
    public void RequestClientSendsTokensAndBodiesAndMapsErrors()
    {
        var client = new RequestClient();
        Uri echo = RequestClient.SanitizeUrl(" " + m_root + "echo ");
        // OAuth2 sends the token as Bearer, Basic as Basic, and None sends the bare token, as
        // "PUT|t3|..." shows.
        Assert.Equal("GET|Bearer t1|||", client.CallRequestGet(echo, AuthenticationScheme.OAuth2, "t1"));
        Assert.Equal("POST|Basic t2|application/json||{\"a\":1}", client.CallRequestPost(echo, AuthenticationScheme.Basic, "t2", "{\"a\":1}"));
        Assert.Equal("PUT|t3|application/json||x", client.CallRequestPut(echo, AuthenticationScheme.None, "t3", "x"));
        // A byte body goes out with the given content type and an attachment disposition that
        // carries the file name.
        Assert.Equal("POST||application/octet-stream|attachment; filename=\"d.pdf\"|bin",
            client.CallRequestPost(echo, AuthenticationScheme.None, null, Encoding.UTF8.GetBytes("bin"), "d.pdf", "application/octet-stream"));
        StreamResult stream = client.CallRequestGetStream(echo, AuthenticationScheme.None, null);
        Assert.Equal("text/plain", stream.Type);
        Assert.Equal("GET||||", new StreamReader(stream.Stream).ReadToEnd());
        // Size must equal the byte count of the same response fetched as bytes.
        Assert.Equal(stream.Size, client.CallRequestGetBytes(echo, AuthenticationScheme.None, null).Length);

        // A 401 maps to AuthenticationException and a 404 to EntityNotFoundException.
        Assert.Throws<AuthenticationException>(() => client.CallRequestGet(new Uri(m_root + "secret"), AuthenticationScheme.OAuth2, "old"));
        Assert.Throws<EntityNotFoundException>(() => client.CallRequestDelete(new Uri(m_root + "gone"), AuthenticationScheme.OAuth2, "t"));
        m_listener.Stop();
        // With the listener stopped, the call cannot be served and surfaces as RestCallException.
        Assert.Throws<RestCallException>(() => client.CallRequestGet(echo));
        // Outer spaces are trimmed, but an ftp scheme is refused.
        Assert.Throws<UriFormatException>(() => RequestClient.SanitizeUrl("ftp://host/x"));
    }
}
