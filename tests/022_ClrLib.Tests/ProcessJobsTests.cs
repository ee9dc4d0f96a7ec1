/*
 * Runs ProcessStarter and GitWrapper against real /bin/sh and /usr/bin/git processes in temporary
 * folders. ProcessStarter is checked for returned output and for exceptions that carry the exit
 * code and stderr. It must also keep going when a child floods stderr while writing stdout.
 * GitWrapper is checked for commits, log order, message round trips and reset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ClrLib;
using ClrLib.GIT.Impl;
using ClrLib.Logging.Intf;
using ClrLib.System_wrappers;
using Xunit;

public class ProcessJobsTests
{
    [Fact]
    public void ProcessStarterReturnsOutputAndThrowsOnExitCode()
    {
        var starter = new ProcessStarter();
        // The output keeps the trailing newline that echo writes.
        Assert.Equal("hello" + Environment.NewLine, starter.StartAndReturnOutput("/bin/sh", "-c \"echo hello\""));
        // On a nonzero exit, the exception text holds the exit code and the stderr text.
        var e = Assert.Throws<Exception>(() => starter.StartAndReturnOutput("/bin/sh", "-c \"echo bad >&2; exit 3\""));
        Assert.Contains("ExitCode: 3", e.Message);
        Assert.Contains("bad", e.Message);
    }

    [Fact]
    public void GitWrapperCommitsAndReadsTheLogBack()
    {
        using (TempDir repo = new TempDir())
        {
            var git = new GitWrapper("/usr/bin/git", repo.Path, new ProcessStarter());
            git.ConfigDefaultSettings();
            // This overload takes the working folder as its second argument; the name is set so
            // the expected author line starts with Tester.
            new ProcessStarter().StartAndReturnOutput("/usr/bin/git", repo.Path, "config user.name Tester");
            File.WriteAllText(Path.Combine(repo.Path, "a.txt"), "1");
            var first = git.Commit("first \"one\"");
            File.WriteAllText(Path.Combine(repo.Path, "a.txt"), "2");
            git.Commit("second");

            var all = git.GetAllCommits();
            // The log lists the newest commit first, and the quoted message comes back unchanged.
            Assert.Equal(new[] { "second", "first \"one\"" }, all.Select(c => c.Comment));
            Assert.Equal(first.Id, all[1].Id);
            Assert.StartsWith("Tester <archiver@tmp.com>", first.Author);
            // The commit time must lie within five minutes of now, in either direction.
            Assert.True((DateTime.Now - first.Time).Duration() < TimeSpan.FromMinutes(5));

            git.ResetTo(first.Id);
            Assert.Equal("1", File.ReadAllText(Path.Combine(repo.Path, "a.txt")));
        }
    }

    private class ListLogger : LoggerInterface
    {
        public readonly List<string> Lines = new List<string>();
        public bool IsDebugEnabled() => true; public void Debug(string m) { }
        /// <summary>
        /// Only Info lines are recorded, so the stdout lines can be compared exactly.
        /// </summary>
        public bool IsInfoEnabled() => true; public void Info(string m) { lock (Lines) Lines.Add(m); }
        public bool IsWarnEnabled() => true; public void Warn(string m) { }
        public bool IsErrorEnabled() => true; public void Error(string m) { }
        public bool IsFatalEnabled() => true; public void Fatal(string m) { }
    }

    // 200 000 bytes on stderr: more than a pipe holds.
    private const string LotsOfStderr = "-c \"echo out; head -c 200000 /dev/zero | tr '\\\\0' x >&2; echo out2\"";

    [Fact]
    public void RedirectToLogReadsAChildThatWritesLotsOfStderr()
    {
        var logger = new ListLogger();
        var run = Task.Run(() => new ProcessStarter().StartAndRedirectOutputToLog("/bin/sh", LotsOfStderr, logger));
        // Waits at most 20 seconds on the task, so a child stuck on a full pipe fails the test as
        // "hangs" instead of stalling the run.
        Assert.True(((IAsyncResult)run).AsyncWaitHandle.WaitOne(20000), "hangs");
        // The shell exits with 0 from its last echo, so this throw comes from the non-empty
        // stderr; the message is exactly the 200000 x characters.
        var e = Assert.Throws<Exception>(() => run.GetAwaiter().GetResult());
        Assert.Equal(200000, e.Message.Length);
        // Both stdout lines are logged, including out2, which the child writes only after the
        // whole stderr flood has been taken.
        Assert.Equal(new[] { "out", "out2" }, logger.Lines);
    }

    [Fact]
    public void SaveToFileReadsAChildThatWritesLotsOfStderr()
    {
        using (var dir = new TempDir())
        {
            string file = Path.Combine(dir.Path, "o.txt");
            var run = Task.Run(() => new ProcessStarter().StartAndSaveOutputToFile("/bin/sh", LotsOfStderr, file));
            Assert.True(((IAsyncResult)run).AsyncWaitHandle.WaitOne(20000), "hangs");
            Assert.Throws<Exception>(() => run.GetAwaiter().GetResult());
            // out2 in the file shows that stdout kept being read past the stderr flood.
            Assert.Contains("out2", File.ReadAllText(file));
        }
    }

    [Fact]
    public void GitLogKeepsAMessageContainingCommitAndCommitsABlankMessage()
    {
        using (TempDir repo = new TempDir())
        {
            var git = new GitWrapper("/usr/bin/git", repo.Path, new ProcessStarter());
            git.ConfigDefaultSettings();
            new ProcessStarter().StartAndReturnOutput("/usr/bin/git", repo.Path, "config user.name Tester");
            var first = git.Commit("Initial commit of files");
            var blank = git.Commit("");
            // An empty message gives a commit whose Comment is null, and it also reads back as
            // null from the log.
            Assert.Null(blank.Comment);
            var all = git.GetAllCommits();
            // A message that contains the word commit must read back whole, after the blank one.
            Assert.Equal(new[] { null, "Initial commit of files" }, all.Select(c => c.Comment));
            Assert.Equal(first.Id, all[1].Id);
        }
    }
}
