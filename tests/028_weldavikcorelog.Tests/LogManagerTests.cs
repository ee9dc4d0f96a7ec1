/*
 * Initialises LogManager with the configuration next to its assembly and a fresh temp log folder,
 * then writes through a logger taken by type and one taken by the name "A::B". The log shows that
 * name as "A.B", and the exception's message is logged with the warning.
 */
using System;
using System.IO;
using weldavik.core.log;
using Xunit;

public class LogManagerTests
{
    [Fact]
    public void InitWithShippedConfigLogsIntoTheLogFolder()
    {
        string logFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        string configFolder = Path.GetDirectoryName(typeof(LogManager).Assembly.Location);

        LogManager.Init(configFolder, logFolder);
        LogManager.GetLogger(typeof(LogManagerTests)).Info("first line");
        LogManager.GetLogger("A::B").Warn("second line", new InvalidOperationException("boom"));
        // Shutting log4net down closes its appenders, so the file is complete before it is read.
        log4net.LogManager.Shutdown();

        string text = File.ReadAllText(Path.Combine(logFolder, "weldavik.log"));
        Assert.Contains("INFO  LogManagerTests - first line", text);
        Assert.Contains("WARN  A.B - second line", text);
        Assert.Contains("boom", text);
    }
}
