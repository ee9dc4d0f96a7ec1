/*
 * Runs the backup plugin against real git repositories in temporary directories. Each session
 * builds a BackupPlugin, starts automatic backups for a Directories root, runs a job and disposes
 * the plugin. Afterwards the tests read commit subjects and tracked files through the git command
 * line. They cover the start-up autobackup with its user suffix, settings from Archiver.json in
 * the local user directory, the one-hour age rule, copying files into the project, and a failed
 * save followed by a backup. Private fields are replaced by reflection to supply the dialogs and a
 * host whose save fails.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Archiver.Modules;
using Archiver.Util;
using ClrLib;
using ClrLib.Interfaces;
using ClrLib.System_wrappers;
using weldavik.bridge;
using weldavik.module.archiver;
using Xunit;

public class BackupTests
{
    class GitLocation : IGitLocation
    {
        /// <summary>
        /// The plugin and the Git helper both run the system git at this path.
        /// </summary>
        public string PathToGitExe => "/usr/bin/git";
    }

    /// <summary>The user's pick in the open-file dialog, and the messages shown.</summary>
    class UserAnswers : IWeldavikOpenFileDialog, IWeldavikMessageBox
    {
        /// <summary>
        /// Every Show overload ends here, so the test can count the copy confirmations.
        /// </summary>
        public List<string> Shown { get; } = new List<string>();
        public string DefaultExt { get; set; }
        public string Filter { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// FileNames always holds just FileName, so each dialog picks one file.
        /// </summary>
        public IList<string> FileNames => new[] { FileName };
        public string InitialDirectory { get; set; }
        public bool Multiselect { get; set; }
        public bool AddExtension { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// ShowDialog always answers OK, as if the user confirmed the pick.
        /// </summary>
        public DialogResult ShowDialog() => DialogResult.OK;
        public DialogResult Show(string message) { Shown.Add(message); return DialogResult.OK; }
        public DialogResult Show(string message, string caption, MessageBoxButtons buttons) => Show(message);
        public DialogResult Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => Show(message);
    }

    static string Git(Directories dirs, string args)
    {
        // Runs git in the project directory and returns its output, for checking commits and files
        // after a session.
        return new ProcessStarter().StartAndReturnOutput("/usr/bin/git", dirs.projectDirectory(), args);
    }

    /// <summary>One host session: start, then the job; disposing waits for an automatic backup.</summary>
    static void Session(Directories dirs, Action<ArchiverModuleInterface> job)
    {
        using (var plugin = new BackupPlugin(new GitLocation()))
        {
            // Calls go through the ArchiverModuleInterface view of the plugin, as the host's do.
            ArchiverModuleInterface archiver = plugin;
            archiver.StartAutomaticBackups(dirs, new Localization());
            job(archiver);
        }
    }

    public BackupTests()
    {
        // Sets the name git records as author and committer for the commits the plugin makes.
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
            // Files under backup stay out of the repository: ls-files lists only plan.dwg.
            File.WriteAllText(Path.Combine(dirs.projectDirectory(), "backup", "old.dwg"), "0");
            // With RunAutomaticBackup and TrackUser on, the start-up commit subject is Autobackup
            // followed by the user name in parentheses.
            File.WriteAllText(Path.Combine(dirs.localUserDirectory(), "Archiver.json"), "{\"RunAutomaticBackup\":true,\"TrackUser\":true}");

            Session(dirs, a => { });
            Assert.Equal("Autobackup (" + Environment.UserName + ")", Git(dirs, "log --format=%s").Trim());
            Assert.Equal("plan.dwg", Git(dirs, "ls-files").Trim());

            File.WriteAllText(Path.Combine(dirs.projectDirectory(), "plan.dwg"), "2");
            // A manual backup's subject starts with the title, a colon and the description, and it
            // leaves the work tree clean.
            Session(dirs, a => a.DoBackup("Plan", "second floor"));
            Assert.StartsWith("Plan: second floor", Git(dirs, "log -1 --format=%s"));
            Assert.Equal("", Git(dirs, "status --porcelain"));
        }
    }

    [Fact]
    public void StartWithoutDirectoriesReturnsAndABrokenSettingsFileLeavesTheDefaults()
    {
        using (var plugin = new BackupPlugin(new GitLocation()))
            plugin.vStartAutomaticBackups(null, new Localization(), new GitLocation());

        using (TempDir root = new TempDir())
        {
            var dirs = new Directories(root.Path);
            // The settings file is cut off mid-value. The defaults still make the start-up commit,
            // and its subject has no user suffix.
            File.WriteAllText(Path.Combine(dirs.localUserDirectory(), "Archiver.json"), "{\"RunAutomaticBackup\":");
            Session(dirs, a => { });
            Assert.Equal("Autobackup", Git(dirs, "log --format=%s").Trim());
        }
    }

    [Fact]
    public void AutoBackupCommitsWhenTheHeadIsOverAnHourOldOrWhenForced()
    {
        using (TempDir root = new TempDir())
        {
            var dirs = new Directories(root.Path);
            Session(dirs, a => a.AutoBackup(false));
            // After the first session the log holds exactly one commit.
            Assert.Single(Git(dirs, "log --format=%s").Trim().Split('\n'));

            // A forced autobackup commits even though the head is only moments old.
            Session(dirs, a => a.AutoBackup(true));
            Assert.Equal(2, Git(dirs, "log --format=%s").Trim().Split('\n').Length);

            // Moving the head commit two hours back makes it older than an hour, so the next
            // session adds exactly one commit.
            Git(dirs, "commit --amend --allow-empty --no-edit --date=\"2 hours ago\"");
            Session(dirs, a => a.AutoBackup(false));
            Assert.Equal(3, Git(dirs, "log --format=%s").Trim().Split('\n').Length);
        }
    }

    [Fact]
    public void CopyPutsAFileUnderItsOwnNameThenUnderTheDateSuffix()
    {
        using (TempDir root = new TempDir())
        using (TempDir source = new TempDir())
        {
            var dirs = new Directories(root.Path);
            // The picked file lies in a separate directory, so the copy has to go into the project
            // directory.
            var user = new UserAnswers { FileName = Path.Combine(source.Path, "siteplan.pdf") };
            File.WriteAllText(user.FileName, "plan");
            Session(dirs, a =>
            {
                const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
                typeof(BackupPlugin).GetField("m_OpenFileDialog", Private).SetValue(a, user);
                typeof(BackupPlugin).GetField("sMessageBox", Private).SetValue(null, user);
                // Setting sMessageBoxInitialized together with sMessageBox routes the plugin's
                // messages to UserAnswers, which the count at the end relies on.
                typeof(BackupPlugin).GetField("sMessageBoxInitialized", Private).SetValue(null, true);
                a.CopyFilesIntoProjectDirectory();
                // The second copy finds the name taken and is stored as siteplan, an underscore,
                // eight characters, an underscore and four characters, then .pdf.
                a.CopyFilesIntoProjectDirectory();
            });
            Assert.Equal("plan", File.ReadAllText(Path.Combine(dirs.projectDirectory(), "siteplan.pdf")));
            Assert.Single(Directory.GetFiles(dirs.projectDirectory(), "siteplan_????????_????.pdf"));
            // Each of the two copies shows one confirmation.
            Assert.Equal(2, user.Shown.Count(m => m.Contains("MessageBox_HasBeenCopiedTo")));
        }
    }

    class HostThatCannotSave : weldavik.bridge.csharp.ArchiverNetInterface
    {
        public void openHelp() { }
        public void closeProject() { }
        public void openProject() { }
        /// <summary>
        /// The save fails as it would for a read-only drawing.
        /// </summary>
        public void saveFiles() => throw new IOException("plan.dwg is read-only");
    }

    [Fact]
    public void AFailedSaveBeforeArchivingDoesNotBlockLaterBackups()
    {
        using (TempDir root = new TempDir())
        {
            var dirs = new Directories(root.Path);
            File.WriteAllText(Path.Combine(dirs.projectDirectory(), "plan.dwg"), "1");
            File.WriteAllText(Path.Combine(dirs.localUserDirectory(), "Archiver.json"), "{\"RunAutomaticBackup\":true}");
            // The first session makes the start-up commit with plan.dwg at 1.
            Session(dirs, a => { });

            File.WriteAllText(Path.Combine(dirs.projectDirectory(), "plan.dwg"), "2");
            Session(dirs, a =>
            {
                const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
                // The plugin's bridge is swapped for the failing host before its IBackup save step
                // is called directly.
                typeof(BackupPlugin).GetField("m_archiverBridge", Private).SetValue(a, new HostThatCannotSave());
                var backup = (IBackup)typeof(BackupPlugin).GetField("m_Backup", Private).GetValue(a);
                Assert.Throws<IOException>(() => backup.vSaveProjectFilesForArchiving());
                // The backup after the failed save must still commit under its own subject.
                a.DoBackup("Plan", "after a failed save");
            });
            Assert.StartsWith("Plan: after a failed save", Git(dirs, "log -1 --format=%s"));
        }
    }
}
