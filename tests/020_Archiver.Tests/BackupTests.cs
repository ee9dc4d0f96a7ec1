using System;
using System.IO;
using System.Linq;
using Archiver.Modules;
using Archiver.Util;
using ClrLib;
using ClrLib.System_wrappers;
using weldavik.bridge;
using weldavik.module.archiver;
using Xunit;

public class BackupTests
{
    class GitLocation : IGitLocation
    {
        public string PathToGitExe => "/usr/bin/git";
    }

    static string Git(Directories dirs, string args)
    {
        return new ProcessStarter().StartAndReturnOutput("/usr/bin/git", dirs.projectDirectory(), args);
    }

    /// <summary>One host session: start, then the job; disposing waits for an automatic backup.</summary>
    static void Session(Directories dirs, Action<ArchiverModuleInterface> job)
    {
        using (var plugin = new BackupPlugin(new GitLocation()))
        {
            ArchiverModuleInterface archiver = plugin;
            archiver.StartAutomaticBackups(dirs, new Localization());
            job(archiver);
        }
    }

    public BackupTests()
    {
        Environment.SetEnvironmentVariable("GIT_AUTHOR_NAME", "Tester");
        Environment.SetEnvironmentVariable("GIT_COMMITTER_NAME", "Tester");
    }

    [Fact]
    public void StartMakesTheFirstAutobackupAndBackupNowCommitsWithTheUser()
    {
        using (TempDir root = new TempDir())
        {
            var dirs = new Directories(root.Path);
            File.WriteAllText(Path.Combine(dirs.projectDirectory(), "plan.dwg"), "1");
            Directory.CreateDirectory(Path.Combine(dirs.projectDirectory(), "backup"));
            File.WriteAllText(Path.Combine(dirs.projectDirectory(), "backup", "old.dwg"), "0");
            File.WriteAllText(Path.Combine(dirs.localUserDirectory(), "Archiver.json"), "{\"RunAutomaticBackup\":true,\"TrackUser\":true}");

            Session(dirs, a => { });
            Assert.Equal("Autobackup (" + Environment.UserName + ")", Git(dirs, "log --format=%s").Trim());
            Assert.Equal("plan.dwg", Git(dirs, "ls-files").Trim());

            File.WriteAllText(Path.Combine(dirs.projectDirectory(), "plan.dwg"), "2");
            Session(dirs, a => a.DoBackup("Plan", "second floor"));
            Assert.StartsWith("Plan: second floor", Git(dirs, "log -1 --format=%s"));
            Assert.Equal("", Git(dirs, "status --porcelain"));
        }
    }

    [Fact]
    public void AutoBackupCommitsWhenTheHeadIsOverAnHourOldOrWhenForced()
    {
        using (TempDir root = new TempDir())
        {
            var dirs = new Directories(root.Path);
            Session(dirs, a => a.AutoBackup(false));
            Assert.Single(Git(dirs, "log --format=%s").Trim().Split('\n'));

            Session(dirs, a => a.AutoBackup(true));
            Assert.Equal(2, Git(dirs, "log --format=%s").Trim().Split('\n').Length);

            Git(dirs, "commit --amend --allow-empty --no-edit --date=\"2 hours ago\"");
            Session(dirs, a => a.AutoBackup(false));
            Assert.Equal(3, Git(dirs, "log --format=%s").Trim().Split('\n').Length);
        }
    }
}
