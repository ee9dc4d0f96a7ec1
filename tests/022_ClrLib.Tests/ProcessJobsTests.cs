using System;
using System.IO;
using System.Linq;
using ClrLib;
using ClrLib.GIT.Impl;
using ClrLib.System_wrappers;
using Xunit;

public class ProcessJobsTests
{
    [Fact]
    public void ProcessStarterReturnsOutputAndThrowsOnExitCode()
    {
        var starter = new ProcessStarter();
        Assert.Equal("hello" + Environment.NewLine, starter.StartAndReturnOutput("/bin/sh", "-c \"echo hello\""));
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
            new ProcessStarter().StartAndReturnOutput("/usr/bin/git", repo.Path, "config user.name Tester");
            File.WriteAllText(Path.Combine(repo.Path, "a.txt"), "1");
            var first = git.Commit("first \"one\"");
            File.WriteAllText(Path.Combine(repo.Path, "a.txt"), "2");
            git.Commit("second");

            var all = git.GetAllCommits();
            Assert.Equal(new[] { "second", "first \"one\"" }, all.Select(c => c.Comment));
            Assert.Equal(first.Id, all[1].Id);
            Assert.StartsWith("Tester <archiver@tmp.com>", first.Author);
            Assert.True((DateTime.Now - first.Time).Duration() < TimeSpan.FromMinutes(5));

            git.ResetTo(first.Id);
            Assert.Equal("1", File.ReadAllText(Path.Combine(repo.Path, "a.txt")));
        }
    }
}
