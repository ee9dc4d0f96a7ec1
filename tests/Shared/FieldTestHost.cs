using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GalleTraCommon;

/// <summary>The host's side in the field program's tests: records the dialog's messages, finds its window and controls.</summary>
class RecordingCallback : ITerManagedUICallback
{
    public List<string> Messages { get; } = new List<string>();
    public void HandleEvent(string data) => Messages.Add(data);
    public string Last => Messages.LastOrDefault();
}

static class Ui
{
    public static Form Window() => Application.OpenForms.Cast<Form>().Last();

    public static T Find<T>(Control root, string name) where T : Control => root.Controls.Find(name, true).OfType<T>().First();

    public static void Click(Control root, string name)
    {
        Find<Button>(root, name).PerformClick();
        Application.DoEvents();
    }

    /// <summary>Pumps the window's messages until the condition holds or the time is up.</summary>
    public static bool WaitFor(Func<bool> condition, int milliseconds)
    {
        var watch = Stopwatch.StartNew();
        while (!condition() && watch.ElapsedMilliseconds < milliseconds)
        {
            Application.DoEvents();
            Thread.Sleep(50);
        }
        return condition();
    }
}

/// <summary>A GPS receiver on a pseudo-terminal: socat repeats the given NMEA sentences on it until disposed.</summary>
class NmeaPty : IDisposable
{
    private readonly Process socat;
    private readonly string folder;

    public NmeaPty(params string[] sentences) : this(Path.Combine(Path.GetTempPath(), "nmea-" + Guid.NewGuid().ToString("N"), "gps"), sentences)
    {
    }

    /// <summary>Makes the pseudo-terminal at the given path, in a folder of its own that Dispose removes.</summary>
    public NmeaPty(string port, string[] sentences)
    {
        folder = Path.GetDirectoryName(port);
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "nmea.txt"), string.Join("\r\n", sentences) + "\r\n");
        Port = port;
        socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={Port} \"SYSTEM:while cat {folder}/nmea.txt; do sleep 0.3; done\"") { UseShellExecute = false });
        Ui.WaitFor(() => File.Exists(Port), 5000);
    }

    public string Port { get; }

    public void Dispose()
    {
        if (!socat.HasExited)
            socat.Kill();
        socat.WaitForExit(2000);
        Directory.Delete(folder, true);
    }
}
