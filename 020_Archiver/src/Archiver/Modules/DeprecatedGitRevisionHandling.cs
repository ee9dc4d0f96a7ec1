using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClrLib;
using ClrLib.GIT.Impl;
using ClrLib.GIT.Intf;
using ClrLib.Logging.Intf;
using ClrLib.System_wrappers;
using weldavik.bridge;
using Archiver.Domain;
using Archiver.Util;

namespace Archiver.Modules {
	/// <summary>
	/// The project's revisions in a git repository in the project directory. A restore copies the
	/// revision's files over the project, so the later revisions stay.
	/// </summary>
	internal class DeprecatedGitRevisionHandling : IDeprecatedGitRevisionHandling {
		private readonly IGitWrapper m_git;
		private readonly BackupPlugin m_BackupPlugin;
		private readonly LogHelper<DeprecatedGitRevisionHandling> m_LogHelper;
		private readonly string m_ProjectPath;

		/// <summary>
		/// Creates the repository when the project has none. The folders the plugin skips are left out
		/// of the revisions through the exclude file Archiver.gitignore in the user directory.
		/// </summary>
		public DeprecatedGitRevisionHandling(LoggerInterface log, IDirectories weldavikDirectories, string projectPath, string userPath, BackupPlugin backupPlugin) {
			m_LogHelper = new LogHelper<DeprecatedGitRevisionHandling>(log);
			m_BackupPlugin = backupPlugin;
			m_ProjectPath = projectPath;
			m_git = new GitWrapper(Configuration.Instance.PATH_TO_GIT_EXE, projectPath, new ProcessStarter(), log);

			string ignoreFile = Path.Combine(userPath, "Archiver.gitignore");
			if (!File.Exists(ignoreFile))
				File.WriteAllLines(ignoreFile, BackupPlugin.sSubDirsToSkip.Where(d => d != ".git").Select(d => d + "/"));
			m_git.ConfigDefaultSettings(ignoreFile);
		}

		public bool boBackup(string sName = "", string sComment = "") {
			try {
				string message = String.IsNullOrWhiteSpace(sComment) ? sName : $"{sName}: {sComment}";
				if (m_BackupPlugin.m_boTrackUser)
					message += $" ({Environment.UserName})";
				IGitCommit commit = m_git.Commit(message);
				m_LogHelper.log("boBackup", $"commit {commit.Id}");
				return true;
			} catch (Exception ex) {
				m_LogHelper.log("boBackup", ex.ToString());
				return false;
			}
		}

		/// <summary>
		/// Asks the user to close files that are in use, then replaces the project's files with the
		/// revision's.
		/// </summary>
		public bool boRestoreRevision(Revision revision) {
			if (revision == null || !m_BackupPlugin.boCheckForLockedFiles())
				return false;
			try {
				using (TempDir temp = new TempDir()) {
					string clone = Path.Combine(temp.Path, "revision");
					m_git.CloneTo(revision.Id, clone);
					vCleanDirForRestore(new DirectoryInfo(m_ProjectPath), f => m_LogHelper.log("boRestoreRevision", $"deleted {f}"));
					vCopyDirectoryWithCopyEvent(new DirectoryInfo(clone), new DirectoryInfo(m_ProjectPath), false, f => m_LogHelper.log("boRestoreRevision", $"restored {f}"));
				}
				return true;
			} catch (Exception ex) {
				m_LogHelper.log("boRestoreRevision", ex.ToString());
				return false;
			}
		}

		/// <summary>
		/// Writes the revision's files into backup/&lt;yyyyMMdd_HHmmss of the revision&gt; below the project.
		/// </summary>
		public bool boRestoreToSubDir(Revision revision) {
			if (revision == null)
				return false;
			try {
				m_git.CloneTo(revision.Id, Path.Combine(m_ProjectPath, "backup", revision.CreationTime.ToString("yyyyMMdd_HHmmss")));
				return true;
			} catch (Exception ex) {
				m_LogHelper.log("boRestoreToSubDir", ex.ToString());
				return false;
			}
		}

		public void vCopyDirectoryWithCopyEvent(DirectoryInfo source, DirectoryInfo target, bool boGit, Action<string> copyEvent) {
			target.Create();
			foreach (FileInfo file in source.GetFiles()) {
				string dst = Path.Combine(target.FullName, file.Name);
				file.CopyTo(dst, true);
				copyEvent(dst);
			}
			foreach (DirectoryInfo dir in source.GetDirectories().Where(d => boGit || d.Name != ".git"))
				vCopyDirectoryWithCopyEvent(dir, new DirectoryInfo(Path.Combine(target.FullName, dir.Name)), boGit, copyEvent);
		}

		/// <summary>
		/// Deletes the project's files and folders, keeping the repository and the folders the
		/// revisions leave out.
		/// </summary>
		public void vCleanDirForRestore(DirectoryInfo sDir, Action<string> deleteAction) {
			foreach (DirectoryInfo dir in sDir.GetDirectories().Where(d => !BackupPlugin.sSubDirsToSkip.Contains(d.Name))) {
				new FileSystem().DeleteDirectoryIgnoringReadOnlyFiles(dir.FullName);
				deleteAction(dir.FullName);
			}
			foreach (FileInfo file in sDir.GetFiles()) {
				file.Attributes = FileAttributes.Normal;
				file.Delete();
				deleteAction(file.FullName);
			}
		}

		/// <summary> Newest first. </summary>
		public IEnumerable<Revision> GetAllRevisions() {
			return m_git.GetAllCommits().Select(c => new Revision(c.Id, c.Comment, c.Author, c.Time)).ToList();
		}

		public Revision GetRevisionHead() {
			return GetAllRevisions().FirstOrDefault();
		}
	}
}
