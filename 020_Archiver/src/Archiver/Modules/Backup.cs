using ClrLib;
using ClrLib.Interfaces;
using ClrLib.Logging.Intf;
using ClrLib.System_wrappers;
using ClrLib.Wrappers;
using weldavik.bridge;
using weldavik.bridge.ArchiverLogic;
using weldavik.bridge.csharp;
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;
using Archiver.Domain;
using Archiver.UI;
using Archiver.UI.Interface;
using Archiver.Util;

namespace Archiver.Modules {
	/// <summary>
	/// Encapsulates the methods to backup a project.
	/// </summary>
	public class Backup : IBackup, IDisposable {

		/// <summary>
		/// Set once the first Dispose call has run, so later calls and the finalizer do nothing.
		/// </summary>
		private bool m_IAmDisposed = false;

		/// <summary>
		/// Automatic backups should be run at all.
		/// </summary>
		public bool boRunAutoRevision { get; set; } = true;

		/// <summary>
		/// Gets the project path.
		/// </summary>
		/// <value>
		/// The project path.
		/// </value>
		public string ProjectPath { private set; get; }

		/// <summary>
		/// Gets the user path.
		/// </summary>
		/// <value>
		/// The user path.
		/// </value>
		public string UserPath { private set; get; }

		/// <summary> Links to BackupPlugin functions, written into the constructor for this class, that are needed. </summary>
		private BackupPlugin m_BackupPlugin = null;

		private LoggerInterface m_logger = null;
		private LogHelper<Backup> m_LogHelper = null;

		private ILocalization m_localization = null;

		#region SelectRevisionUI
		private IWeldavikMessageBox m_MessageBox = null;
		/// <summary>
		/// Passed unchanged to the revision dialog; it is filled from the constructor's
		/// projectDirIsOnNetwork argument.
		/// </summary>
		private bool m_ProjectDirIsOnNetwork = false;

		private ISelectRevisionUI m_SelectRevisionUI = null;
		private bool m_SelectRevisionUIInitialized = false;
		private object m_Lock_SelectRevisionUI = new object();
		/// <summary>
		/// Creates the revision dialog on first use and then reuses it, so restore and
		/// restore-to-subfolder share one dialog whose title is set before each showing.
		/// </summary>
		private ISelectRevisionUI SelectRevisionUIInstance {
			get {
				if (!m_SelectRevisionUIInitialized || m_SelectRevisionUI == null) {
					lock (m_Lock_SelectRevisionUI) {
						// Checked a second time inside the lock so that two threads racing past
						// the first check build only one dialog.
						if (!m_SelectRevisionUIInitialized || m_SelectRevisionUI == null) {
							// Needs the plugin's revision handling, which itself needs this
							// object's ProjectPath and UserPath, so this must not run before
							// construction has finished.
							m_SelectRevisionUI = new SelectRevisionUI(m_BackupPlugin.DeprecatedGitRevisionHandlingInstance, m_localization, m_ProjectDirIsOnNetwork);
							m_SelectRevisionUIInitialized = true;
						}
					}
				}
				return m_SelectRevisionUI;
			}
		}
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="Backup"/> class.
		/// </summary>
		/// <param name="log">The log.</param>
		/// <param name="backupPlugin">The backup plugin.</param>
		/// <param name="messageBox">The message box.</param>
		/// <param name="localization">The localization class.</param>
		/// <param name="projectPath">The project path.</param>
		/// <param name="userPath">The user path.</param>
		/// <param name="projectDirIsOnNetwork">Indicator whether project directory is on network</param>
		public Backup(LoggerInterface log, BackupPlugin backupPlugin, IWeldavikMessageBox messageBox, ILocalization localization, string projectPath, string userPath, bool projectDirIsOnNetwork) {
			m_LogHelper = new LogHelper<Backup>(log);
			m_logger = log;
			m_localization = localization;
			m_MessageBox = messageBox;
			m_BackupPlugin = backupPlugin;
			this.ProjectPath = projectPath;
			this.UserPath = userPath;
			this.m_ProjectDirIsOnNetwork = projectDirIsOnNetwork;
		}

		/// <summary>
		/// Runs only if Dispose was never called; it passes false, so no managed objects are
		/// touched from the finalizer thread.
		/// </summary>
		~Backup() {
			Dispose(false);
		}

		/// <summary>
		/// Prepare the help window.
		/// </summary>
		public void ShowHelp() {
			//show help
			if (m_BackupPlugin.m_archiverBridge != null)
				m_BackupPlugin.m_archiverBridge.openHelp();
		}

		/// <summary>
		/// Performs the backup.
		/// </summary>
		/// <param name="sName">The 'Manual backup' or 'Auto backup' name.</param>
		/// <param name="sComment">The comment of the backup.</param>
		/// <returns>Result of commit.</returns>
		public bool boBackup(string sName, string sComment) {
			// Each step writes begin and end entries, and the finally block writes end even when
			// the call throws.
			this.m_LogHelper.log("boBackup", $"begin (sName={sName}, sComment={sComment})");
			try {
				var result = m_BackupPlugin.DeprecatedGitRevisionHandlingInstance.boBackup(sName, sComment);
				// Only the exact name "Autobackup" is logged as an automatic backup; any other
				// name is logged as manual.
				this.m_LogHelper.log("boBackup", $"{(("Autobackup".Equals(sName)) ? "Auto backup" : "Manual backup")}: {((result) ? "success" : "failed")}");
				return result;
			} finally { this.m_LogHelper.log("boBackup", "end"); }
		}

		/// <summary>
		/// Restores the version to a sub-folder.
		/// </summary>
		/// <returns> true = success; false = error </returns>
		public bool restoreToSubFolder() {
			this.m_LogHelper.log("restoreToSubFolder", "begin");
			try {
				// Without revision handling the user gets the same failure message as a failed
				// restore, and no dialog is shown.
				if (m_BackupPlugin.DeprecatedGitRevisionHandlingInstance != null) {

					SelectRevisionUIInstance.SetDialogText(this.m_localization.localize("Archiver", "Dialog_Title_RestoreIntoArchive"));

					//User input
					if (SelectRevisionUIInstance.ShowDialog(new WindowsWrapper(Process.GetCurrentProcess().MainWindowHandle)) == DialogResult.OK) {
						// Restores into a subfolder, so the open project is not closed first,
						// unlike in vRestoreRevision.
						if (m_BackupPlugin.DeprecatedGitRevisionHandlingInstance.boRestoreToSubDir(SelectRevisionUIInstance.SelectedRevision)) {
							this.m_LogHelper.log("restoreToSubFolder", "Restore revision to subfolder success");

							m_MessageBox.Show(this.m_localization.localize("Archiver", "MessageBox_SuccessfullyRestoredProject"));
							return true;
						}
						this.m_LogHelper.log("restoreToSubFolder", "Restore revision to subfolder failed");

						m_MessageBox.Show(this.m_localization.localize("Archiver", "MessageBox_FailedToRestoreProject"));
						return false;
					}
					// Cancelling the dialog returns false without showing a message.
					this.m_LogHelper.log("restoreToSubFolder", "Restore revision to subfolder canceled");
					return false;
				}
				this.m_LogHelper.log("restoreToSubFolder", "Restore revision to subfolder failed");

				m_MessageBox.Show(this.m_localization.localize("Archiver", "MessageBox_FailedToRestoreProject"));
				return false;
			} finally { this.m_LogHelper.log("restoreToSubFolder", "end"); }
		}

		/// <summary>
		/// Restores the revision.
		/// Revision is restored via UserInterface within the Dialog Window.
		/// </summary>
		public void vRestoreRevision() {
			this.m_LogHelper.log("vRestoreRevision", "begin");
			try {
				if (m_BackupPlugin.DeprecatedGitRevisionHandlingInstance != null) {

					// Caches the dialog once so the title, the dialog shown and the selected
					// revision all come from the same instance.
					var ui = SelectRevisionUIInstance;
					ui.SetDialogText(this.m_localization.localize("Archiver", "Dialog_Title_Restore"));

					//User input
					if (ui.ShowDialog(new WindowsWrapper(Process.GetCurrentProcess().MainWindowHandle)) == DialogResult.OK) {
						// The project must be closed before its files are overwritten. If closing
						// fails, the method returns without restoring or reopening and shows the
						// exception text to the user.
						try {
							m_BackupPlugin.m_archiverBridge.closeProject();
							this.m_LogHelper.log("vRestoreRevision", "close project");
						} catch (Exception e) {
							this.m_LogHelper.log("vRestoreRevision", $"restore revision failed: Error during closing project:\n{e.ToString()}");
							m_MessageBox.Show(e.ToString());
							return;
						}
						this.m_LogHelper.log("vRestoreRevision", "start restoring");

						//Restore the revision
						if (m_BackupPlugin.DeprecatedGitRevisionHandlingInstance.boRestoreRevision(ui.SelectedRevision)) {
							this.m_LogHelper.log("vRestoreRevision", "restore revision successful");

							m_MessageBox.Show(this.m_localization.localize("Archiver", "MessageBox_SuccessfullyRestoredProject"));
						} else {
							this.m_LogHelper.log("vRestoreRevision", "restore revision failed");

							m_MessageBox.Show(this.m_localization.localize("Archiver", "MessageBox_FailedToRestoreProject"));
						}
						// Reopens the project whether the restore worked or failed, so the
						// application is never left without the project open after a restore
						// attempt.
						m_BackupPlugin.m_archiverBridge.openProject();
						return;
					}
					// DialogResult.Cancel ... no action
					return;
				}
				this.m_LogHelper.log("vRestoreRevision", "restore revision failed");

				m_MessageBox.Show(this.m_localization.localize("Archiver", "MessageBox_FailedToRestoreProject"));
			} finally { this.m_LogHelper.log("vRestoreRevision", "end"); }
		}

		/// <summary>
		/// Prepare for the archive of a project.
		/// </summary>
		public void vSaveProjectFilesForArchiving() {

			// Marks archiving as in progress while files are saved, so vAutoBackup and vDoBackup
			// skip their backup during the save.
			m_BackupPlugin.m_boArchivingInProgress = true;

			try {
				//Save all files
				this.m_BackupPlugin.m_archiverBridge.saveFiles();
			} finally {
				// Cleared in a finally block, so the flag is reset even if saveFiles throws.
				m_BackupPlugin.m_boArchivingInProgress = false;
			}
		}

		#region IDisposable interface and members.
		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Dispose(bool disposeWasCalled) executes in two distinct scenarios.
		/// <br/>
		/// If disposeWasCalled is true, the method has been called directly
		/// or indirectly by a user's code. Managed and unmanaged resources
		/// can be disposed.
		/// <br/>
		/// If disposeWasCalled is false, the method is called by the runtime from inside the
		/// finalizer and should not reference other objects. Only unmanaged resources can be disposed.
		/// </summary>
		/// <param name="disposeWasCalled">flag, if method was called directly or by the finalizer thread</param>
		private void Dispose(bool disposeWasCalled) {
			// If you need thread safety, use a lock around these
			// so that the cleanup code will only run once.
			if (m_IAmDisposed) return;

			//Cleanup managed references when Dispose has been called programmatically
			if (disposeWasCalled) {
				// The dialog is disposed only if it was ever created; if it was never shown there
				// is nothing to release.
				if (m_SelectRevisionUIInitialized) {
					m_SelectRevisionUI.Dispose();
					m_SelectRevisionUIInitialized = false;
					m_SelectRevisionUI = null;

					this.m_Lock_SelectRevisionUI = null;
				}
			}

			// Set even when called from the finalizer, so the cleanup runs at most once.
			m_IAmDisposed = true;
		}// Dispose(Boolean)
		#endregion IDisposable interface and members

	}
}
