/*
 * xUnit class fixture that starts the stub server and signs a protocol module in once for all
 * tests of RestProtocolModuleTests. The constructor's order matters: the port, registry key, ini
 * files, certificate and browser script all exist before the server starts and the module is made;
 * then it waits for /health, inits the module with the new certificate, lists servers, starts the
 * login and polls for a token. The outcomes are kept in properties for the tests to assert on. Dir
 * hands out subfolders of one temp folder, which Dispose removes after killing the server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ClrLib;
using Microsoft.Win32;
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.rest.module;

/// <summary>
/// Starts stubs/BcfServer on a free port of 127.0.0.1 (tokens last 3 seconds), installs the broker
/// address as the host's setup does (registry key, WeldavikMain.ini, MarketConfiguration.ini), a
/// client certificate and a browser that opens the sign-in page, then signs a RestProtocolModule in
/// to the 3.0 server. Stops the server at the end.
/// </summary>
public class BcfServerFixture : IDisposable
{
    private readonly Process _server;
    private readonly TempDir _dir = new TempDir();

    public BcfServerFixture()
    {
        // Port 0 lets the OS choose a free port; the listener stops right away so the server can
        // bind it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        // Mono keeps its registry under this path, so the key written below lands in the temp
        // folder.
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Dir("registry"));
        // The key path includes the major version of the module's assembly.
        int major = typeof(RestProtocolModule).Assembly.GetName().Version.Major;
        using (var key = Registry.LocalMachine.CreateSubKey($@"SOFTWARE\Misazo\Terrain\{major}"))
            key.SetValue("IniFileLocation", Dir("ini"));
        File.WriteAllText(Path.Combine(Dir("ini"), "WeldavikMain.ini"), $"[FileLocations]\nSysDir={Dir("sys")}\n");
        File.WriteAllText(Path.Combine(Dir("sys"), "MarketConfiguration.ini"), $"[ServerUrls]\nBcfUrl={url}\n");
        // A self-signed key and certificate valid for one day, written as PEM and read back for
        // Module.Init.
        Run("openssl", $"req -x509 -newkey rsa:2048 -nodes -subj /CN=host -days 1 -keyout {Dir("cert")}/key.pem -out {Dir("cert")}/cert.pem");
        // An xdg-open script that fetches the URL it is given, put first on PATH, so opening the
        // sign-in page becomes a plain GET.
        File.WriteAllText(Path.Combine(Dir("bin"), "xdg-open"), "#!/usr/bin/env python3\nimport sys, urllib.request\nurllib.request.urlopen(sys.argv[1]).read()\n");
        Run("chmod", $"+x {Dir("bin")}/xdg-open");
        Environment.SetEnvironmentVariable("PATH", Dir("bin") + ":" + Environment.GetEnvironmentVariable("PATH"));

        string dll = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(BcfServerFixture).Assembly.Location),
            "..", "..", "..", "..", "stubs", "BcfServer", "bin", "Debug", "BcfServer.dll"));
        // A 3-second token lifetime lets the refresh test wait past expiry; output is read
        // asynchronously so full pipes cannot block the server.
        _server = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls {url} --token-seconds 3") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
        _server.BeginOutputReadLine();
        _server.BeginErrorReadLine();

        // Polls every 300 ms up to 100 times, about 30 seconds; Get gives null until the server
        // answers.
        for (int i = 0; Get(url + "/health") != "ok"; i++)
        {
            if (i == 100)
            {
                // Cleans up before throwing, since a fixture whose constructor throws is never
                // disposed.
                Dispose();
                throw new TimeoutException("BcfServer did not start");
            }
            Thread.Sleep(300);
        }

        // The module reads the broker address when it is made.
        Module = new RestProtocolModule();
        Module.Init("26.0", File.ReadAllText(Dir("cert") + "/cert.pem"), File.ReadAllText(Dir("cert") + "/key.pem"), Dir("backup"));
        Servers = Module.GetAvailableServers();
        // The login runs in the background; the loop gives it up to 50 × 200 ms, about 10 seconds,
        // to get a token.
        Module.LoginAsync("bcf30");
        for (int i = 0; i < 50 && !Module.TryGetToken(); i++)
            Thread.Sleep(200);
        SignedIn = Module.retrieveLoginResultIfDone().Result;
        // Single throws unless exactly one project is listed; ?. lets a null list give a null
        // Project.
        Project = Module.getProjectDTOs().Result?.Single();
    }

    public RestProtocolModule Module { get; }
    public ResultDTO<System.Collections.Generic.IList<AvailableServerDTO>> Servers { get; }
    public bool SignedIn { get; }
    public ProjectDTO Project { get; }

    public string Dir(string name)
    {
        // CreateDirectory also returns an existing folder, so repeated calls with one name give
        // the same path.
        return Directory.CreateDirectory(Path.Combine(_dir.Path, name)).FullName;
    }

    private static void Run(string program, string arguments)
    {
        using (var process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardError = true }))
        {
            // Reads the error stream to its end before waiting, so a full pipe cannot hang the
            // child.
            process.StandardError.ReadToEnd();
            process.WaitForExit();
        }
    }

    private static string Get(string url)
    {
        try
        {
            using (var client = new WebClient())
                return client.DownloadString(url);
        }
        catch (WebException)
        {
            return null;
        }
    }

    public void Dispose()
    {
        // Waits for the killed server to end before the temp folder is removed.
        _server.Kill();
        _server.WaitForExit();
        _dir.Dispose();
    }
}
