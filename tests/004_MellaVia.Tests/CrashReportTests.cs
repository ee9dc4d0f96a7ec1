/*
 * Starts Host.exe in a child process with the arguments crash, testdb, TestApp, 4.5.6 and
 * session-77. CRASHREPORTER_FOLDER points at a new temp folder. The host must exit with code 1 and
 * leave exactly one report there. That report must name each argument value and show that the
 * exception came from the WinForms thread.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

public class CrashReportTests
{
    [Fact]
    public void WinFormsThreadExceptionIsReportedWithAppVersionAndSession()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        string host = Path.Combine(Path.GetDirectoryName(typeof(CrashReportTests).Assembly.Location), "Host.exe");
        var start = new ProcessStartInfo("mono", "\"" + host + "\" crash testdb TestApp 4.5.6 session-77") { UseShellExecute = false };
        start.EnvironmentVariables["CRASHREPORTER_FOLDER"] = folder;
        using (var process = Process.Start(start))
        {
            // The 60-second wait turns a hung host into a failed test rather than a stalled run.
            Assert.True(process.WaitForExit(60000));
            Assert.Equal(1, process.ExitCode);
        }

        string report = File.ReadAllText(Assert.Single(Directory.GetFiles(folder)));
        Assert.Contains("Database: testdb", report);
        Assert.Contains("Application: TestApp", report);
        Assert.Contains("Version: 4.5.6", report);
        Assert.Contains("AppIdentifier: session-77", report);
        Assert.Contains("Source: ApplicationThreadException", report);
        Assert.Contains("Crash on the WinForms thread", report);
        Directory.Delete(folder, true);
    }
}
