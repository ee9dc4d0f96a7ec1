/*
 * Writes info, error and warning lines through the static Logger and reads its log file under the
 * local application data folder. A new GUID marks this run's lines, since the file may already
 * hold earlier runs. The lines are written under the logger name ZalviVia, and a warning's
 * exception type and message follow its text.
 */
using System;
using System.IO;
using ValroLor;
using Xunit;

public class LoggerTests
{
    [Fact]
    public void LoggedLinesReachTheConfiguredFile()
    {
        string marker = Guid.NewGuid().ToString();
        Logger.Info("info " + marker);
        Logger.ErrorFormat("error {0}", marker);
        Logger.Warn("warn " + marker, new InvalidOperationException("bad state"));
        // Waits up to 1 s for the appenders to write out what they hold.
        log4net.LogManager.Flush(1000);

        string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ValroLor", "ValroLor.log");
        string text;
        // FileShare.ReadWrite lets the file be read while the logger still has it open.
        using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            text = new StreamReader(stream).ReadToEnd();
        Assert.Contains("INFO  ZalviVia - info " + marker, text);
        Assert.Contains("ERROR ZalviVia - error " + marker, text);
        Assert.Contains("WARN  ZalviVia - warn " + marker + " System.InvalidOperationException: bad state", text);
    }
}
