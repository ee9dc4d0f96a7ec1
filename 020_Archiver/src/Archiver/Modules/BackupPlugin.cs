using ClrLib;
using ClrLib.Interfaces;
using ClrLib.Logging.Intf;
using ClrLib.System_wrappers;
using ClrLib.Wrappers;
using weldavik.bridge;
using weldavik.bridge.ArchiverLogic;
using weldavik.bridge.csharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Windows.Forms;
using Archiver.Domain;
using Archiver.UI;
using Archiver.UI.Interface;
using Archiver.Util;

namespace Archiver.Modules {
	/// <summary>
	/// This is the general plugin entry point of the project.
	/// </summary>
	public class BackupPlugin : IDisposable, weldavik.module.archiver.ArchiverModuleInterface {

		/// <summary>
		/// Holds the static backup object
		/// </summary>
		private IBackup m_Backup = null;

		/// <summary>   Indicate if we are currently creating a backup. </summary>
		internal bool m_boArchivingInProgress;

		/// <summary>   Indicate if we want to track the users login when creating backups. </summary>
		internal bool m_boTrackUser;

		/// <summary>   The localization. </summary>
		internal ILocalization m_localization;

		/// <summary>
		/// The archiver bridge for callbacks into WELDAVIK
		/// </summary>
		internal ArchiverNetInterface m_archiverBridge;

		/// <summary>   The error on start. 
		/// 0 = no error; 1..6 = error.</summary>
		internal int m_iErrorOnStart;

		/// <summary>
		/// When true, every startup call clears the previous state first, so calling
		/// vStartAutomaticBackups again starts from a fresh state.
		/// </summary>
		bool m_ResetOnStartup = true;
		bool m_Initialized = false;

		#region Logger
		/// <summary>
		/// Static because the message box singleton it guards is static and shared by all plugin
		/// instances.
		/// </summary>
		private static object sLock_MessageBox = new Object();
		private object m_Lock_Log = new Object();
		private LoggerInterface m_logger = null;
		private bool m_LogInitialized = false;
		private string m_LogPath = null;
		private LogHelper<BackupPlugin> m_LogHelper = null;
		private LoggerInterface LogInstance {
			//lazy instantiation
			get {
				if (!m_LogInitialized || m_logger == null) {
					lock (m_Lock_Log) {
						if (!m_LogInitialized || m_logger == null) {
							// Logging can only start after vStartAutomaticBackups has set
							// m_LogPath to an existing user directory; before that, any use of the
							// log throws.
							if (String.IsNullOrWhiteSpace(m_LogPath) || !Directory.Exists(m_LogPath))
								throw new InvalidOperationException("No information available about Weldavik user directory.");

							// The log file is placed in the user directory, not the project
							// directory.
							m_logger = new ClrLib.Logging.Impl.FileLogger(Path.Combine(m_LogPath, "MelvoRio.log"), 10000);
							m_LogInitialized = true;
						}
					}
				}
				return m_logger;
			}
		}
		private LogHelper<BackupPlugin> LogHelper {
			//lazy instantiation
			get {
				// Not locked. Reading it before the log path is set throws through LogInstance.
				if (m_LogHelper == null)
					m_LogHelper = new LogHelper<BackupPlugin>(LogInstance);
				return m_LogHelper;
			}
		}
		#endregion

		#region FileSystemInstance
		private object m_Lock_FileSystemInstance = new object();
		private IFileSystem m_FileSystem = null;
		private bool m_FileSystemInitialized = false;
		private IFileSystem FileSystemInstance {
			//lazy instantiation
			get {
				if (!m_FileSystemInitialized || m_FileSystem == null) {
					lock (m_Lock_FileSystemInstance) {
						if (!m_FileSystemInitialized || m_FileSystem == null) {
							m_FileSystem = new ClrLib.FileSystem();
							m_FileSystemInitialized = true;
						}
					}
				}
				return m_FileSystem;
			}
		}
		#endregion

		#region MessageBox
		private static IWeldavikMessageBox sMessageBox = null;
		private static bool sMessageBoxInitialized = false;
		/// <summary>
		/// A single message box instance is shared by every plugin instance and by every Backup
		/// created here.
		/// </summary>
		private static IWeldavikMessageBox GetMessageBoxSingleton() {
			//lazy instantiation with thread safety
			if (!sMessageBoxInitialized || sMessageBox == null) {
				lock (sLock_MessageBox) {
					if (!sMessageBoxInitialized || sMessageBox == null) {
						sMessageBox = new ClrLib.WeldavikMessageBox();
						sMessageBoxInitialized = true;
					}
				}
			}
			return sMessageBox;
		}
		#endregion

		#region WeldavikDirectories
		/// <summary> Object containing weldavik directories </summary>
		private IDirectories m_weldavikDirectories = null;
		#endregion

		#region DeprecatedGitRevisionHandling
		private object m_Lock_DeprecatedGitRevisionHandlingInstance = new object();
		private IDeprecatedGitRevisionHandling m_DeprecatedGitRevisionHandling = null;
		private bool m_DeprecatedGitRevisionHandlingInitialized = false;
		internal virtual IDeprecatedGitRevisionHandling DeprecatedGitRevisionHandlingInstance {
			//lazy instantiation with thread safety
			get {
				if (!m_DeprecatedGitRevisionHandlingInitialized || m_DeprecatedGitRevisionHandling == null) {
					lock (m_Lock_DeprecatedGitRevisionHandlingInstance) {
						if (!m_DeprecatedGitRevisionHandlingInitialized || m_DeprecatedGitRevisionHandling == null) {
							// Reads m_Backup's paths, so this must not be accessed before m_Backup
							// is created in vStartAutomaticBackups; any earlier access throws.
							m_DeprecatedGitRevisionHandling = new DeprecatedGitRevisionHandling(LogInstance, m_weldavikDirectories, m_Backup.ProjectPath, m_Backup.UserPath, this);
							m_DeprecatedGitRevisionHandlingInitialized = true;
						}
					}
				}
				return m_DeprecatedGitRevisionHandling;
			}
		}
		#endregion

		#region AutomaticBackupsUI
		private object m_Lock_AutomaticBackupsUI = new object();
		private IAutomaticBackupsUI m_AutomaticBackupsUI = null;
		private bool m_AutomaticBackupsUIInitialized = false;
		private IAutomaticBackupsUI AutomaticBackupsUIInstance {
			//lazy instantiation with thread safety
			get {
				if (!m_AutomaticBackupsUIInitialized || m_AutomaticBackupsUI == null) {
					lock (m_Lock_AutomaticBackupsUI) {
						if (!m_AutomaticBackupsUIInitialized || m_AutomaticBackupsUI == null) {
							// The error flag is fixed when the dialog is first created, so a later
							// change to m_iErrorOnStart does not affect a dialog that already
							// exists.
							m_AutomaticBackupsUI = new AutomaticBackupsUI(m_localization, this.m_Backup, (m_iErrorOnStart > 0));
							m_AutomaticBackupsUIInitialized = true;
						}
					}
				}
				return m_AutomaticBackupsUI;
			}
		}
		#endregion

		/// <summary>
		/// File open dialog for Copy file...
		/// </summary>
		private IWeldavikOpenFileDialog m_OpenFileDialog = null;

		/// <summary>
		/// Thread for autobackup.
		/// </summary>
		private Thread m_thread = null;
		/// <summary>
		/// Clears only the initialized flags; the cached objects stay in place until each lazy
		/// getter rebuilds them. A fresh open-file dialog is created on each reset.
		/// </summary>
		private void ResetInstance() {
			m_boArchivingInProgress = false;
			m_boTrackUser = false;
			m_localization = null;
			m_iErrorOnStart = 0;
			m_Initialized = false;

			m_LogInitialized = false;
			m_FileSystemInitialized = false;
			// This is a static flag, so resetting one plugin also makes every plugin build a new
			// shared message box on next use.
			sMessageBoxInitialized = false;
			m_DeprecatedGitRevisionHandlingInitialized = false;
			m_AutomaticBackupsUIInitialized = false;

			m_Backup = null;

			m_OpenFileDialog = new WeldavikOpenFileDialog() {
				Multiselect = false,
				AddExtension = true,
				Filter = "DWG, DXF, IFC, ZIP, PDF|*.dwg; *.dxf; *.ifc; *.zip; *.pdf|" +
						 "3DS, CFI, VEC|*.3ds;*.cfi;*.vec|" +
						 "All files (*.*)|*.*"
			};
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BackupPlugin"/> class.
		/// </summary>
		public BackupPlugin() {
			ResetInstance();
		}

		/// <summary> The host's entry: it hands in where git is. </summary>
		public BackupPlugin(IGitLocation gitLocation) : this() {
			m_gitLocation = gitLocation;
		}

		private readonly IGitLocation m_gitLocation;

		void weldavik.module.archiver.ArchiverModuleInterface.AutomaticBackupsUI(ArchiverNetInterface archiverBridge) => vAutomaticBackupsUI(archiverBridge);
		void weldavik.module.archiver.ArchiverModuleInterface.StartAutomaticBackups(IDirectories directories, ILocalization localization) => vStartAutomaticBackups(directories, localization, m_gitLocation);
		void weldavik.module.archiver.ArchiverModuleInterface.AutoBackup(bool forceBackup) => vAutoBackup(forceBackup);
		void weldavik.module.archiver.ArchiverModuleInterface.DoBackup(string revisionName, string description) => vDoBackup(revisionName, description);
		void weldavik.module.archiver.ArchiverModuleInterface.CopyFilesIntoProjectDirectory() => vCopyFilesIntoPrj();

		#region Startup / First use / First steps
		/// <summary>
		/// This function is called on startup from C++/WELDAVIK.
		/// It needs to run through without interrupt.
		/// 
		/// </summary>
		/// <param name="weldavikDirectories">The weldavik directories.</param>
		/// <param name="localization">The localization.</param>
		/// <param name="gitLocation">The location of git.</param>
		public void vStartAutomaticBackups(IDirectories weldavikDirectories, ILocalization localization, IGitLocation gitLocation) {
			// The whole method is wrapped in a try block: the application calls it on startup and
			// it must return without throwing. Failures only leave m_Initialized false or set
			// m_iErrorOnStart.
			if (m_ResetOnStartup)
				ResetInstance();
			try {
				#region Retrieve important values and prepare usage
				if (weldavikDirectories == null)
					throw new ArgumentNullException("Weldavik directories must not be null.", "weldavikDirectories");
				if (localization == null)
					throw new ArgumentNullException("Localization must not be null.", "localization");

				m_weldavikDirectories = weldavikDirectories;
				m_localization = localization;

				string userDir = weldavikDirectories.userDirectories().FirstOrDefault();
				if (String.IsNullOrWhiteSpace(userDir))
					throw new ArgumentException("WeldavikFile contains no information about user directory.", "weldavikDirectories");

				// The check is repeated after stripping, because a path that was only a trailing
				// slash becomes empty.
				userDir = Str.sStripLastSlash(userDir);
				if (String.IsNullOrWhiteSpace(userDir))
					throw new ArgumentException("WeldavikFile contains no information about user directory.", "weldavikDirectories");

				if (!Directory.Exists(userDir))
					throw new ArgumentException(String.Format("User directory '{0}' does not exist.", userDir), "weldavikDirectories");

				// Must be set before the first LogHelper call, because the log file lives in this
				// directory.
				m_LogPath = userDir;

				this.LogHelper.log("vStartAutomaticBackups", "begin");

				string projDir = weldavikDirectories.projectDirectory();
				if (String.IsNullOrWhiteSpace(projDir))
					throw new ArgumentException("WeldavikFile contains no information about project directory.", "weldavikDirectories");

				projDir = Str.sStripLastSlash(projDir);
				if (String.IsNullOrWhiteSpace(projDir))
					throw new ArgumentException("WeldavikFile contains no information about project directory.", "weldavikDirectories");

				if (!Directory.Exists(projDir))
					throw new ArgumentException(String.Format("Project directory '{0}' does not exist.", projDir), "weldavikDirectories");

				#endregion

				#region Create Backup object

				// The network check is made once, here, and that value is kept for the lifetime of
				// this Backup.
				m_Backup = new Backup(this.LogInstance, this, GetMessageBoxSingleton(), m_localization, projDir, userDir, this.FileSystemInstance.IsNetworkPath(projDir));
				try {
					Configuration.Instance.PATH_TO_GIT_EXE = gitLocation.PathToGitExe;
				} catch (Exception ex) {
					// Code 3 means git.exe could not be located; vAutomaticBackupsUI shows the git
					// message for codes 1 and 3.
					m_iErrorOnStart = 3;
					this.LogHelper.log("vStartAutomaticBackups", $"ERROR 3: Failed while searching for git.exe:\n{ex.ToString()}");
					return;
				}
				// The defaults are auto-backup on and user tracking off; they stay in effect when
				// Archiver.json is missing or unreadable.
				this.m_Backup.boRunAutoRevision = true;
				this.m_boTrackUser = false;
				try {
					using (var stream = File.OpenRead(weldavikDirectories.localUserDirectory() + @"\Archiver.json")) {
						var deserializer = new DataContractJsonSerializer(typeof(Settings));
						Settings settings = (Settings) deserializer.ReadObject(stream);
						this.m_Backup.boRunAutoRevision = settings.RunAutomaticBackup;
						m_boTrackUser = settings.TrackUser;
					}
				} catch (IOException) { /* don't care. */ } catch (SerializationException) { /* defaults stay. */ }

				#region Init GitRevisionHandling and backup
				try {
					// Forces the lazy revision handling to be created now, so that a repository
					// failure is reported as error 2 at startup instead of on first use.
					_ = DeprecatedGitRevisionHandlingInstance;

					this.LogHelper.log("vStartAutomaticBackups", $"RevisionedBackup initialized.");
				} catch (Exception ex) {
					this.LogHelper.log("vStartAutomaticBackups", $"Error: Failed trying to create repositories for project in {projDir} and user in {userDir}:\n{ex.ToString()}");
					m_iErrorOnStart = 2;
					return;
				}
				// Runs before the first backup, because a leftover index.lock would make the git
				// operations fail.
				vRemoveLockFile();
				// An empty history gets one automatic backup at startup, so that later automatic
				// backups have a head revision to compare against.
				if (m_iErrorOnStart == 0 && m_Backup.boRunAutoRevision && !this.DeprecatedGitRevisionHandlingInstance.GetAllRevisions().Any()) {
					//no revisions yet => create initial auto-backup
					m_Backup.boBackup($"Autobackup", String.Empty);
				}

				m_Initialized = true;
				#endregion

				#endregion
			} catch (Exception ex) {
				// Like the end entry below, skipped when startup failed before the log path was known.
				if (!String.IsNullOrWhiteSpace(m_LogPath))
					this.LogHelper.log("vStartAutomaticBackups", $"Error during startup of archiver: {ex.ToString()}");
				return;
			} finally {
				// Skips the end entry when startup failed before the log path was known, because
				// LogInstance would throw inside the finally block.
				if (!String.IsNullOrWhiteSpace(m_LogPath) && this.LogInstance != null)
					this.LogHelper.log("vStartAutomaticBackups", "end");
			}
		}
		#endregion

		#region Opening / Access methods
		/// <summary>
		/// Show the settings for the archiver.
		/// </summary>
		/// <param name="archiverBridge">The backup bridge.</param>
		public void vAutomaticBackupsUI(ArchiverNetInterface archiverBridge) {
			try {
				this.LogInstance.Info("-------------  AutomaticBackupsUI  -----------------");

				if (archiverBridge == null)
					throw new ArgumentNullException("iWeldavikPmnBackupWeldavik");
				m_archiverBridge = archiverBridge;

				#region Info for error codes above 0

				//Show info when backup class cannot be created
				string sErrorMessage = null;
				// Codes 1 and 3 are git-location errors; codes 2, 4, 5 and 6 are repository
				// errors. For any of these the settings dialog is replaced by the message.
				switch (m_iErrorOnStart) {
					case 0: sErrorMessage = null; break;
					case 1:
					case 3: sErrorMessage = String.Format("{0}{1}{2}", m_localization.localize("Archiver", "MessageBox_FailedToLocateGit"), Environment.NewLine, m_localization.localize("Archiver", "MessageBox_UnableToCreateOrRestore")); break;
					case 2:
					case 4:
					case 5:
					case 6: sErrorMessage = String.Format("{0}{1}{2}", m_localization.localize("Archiver", "MessageBox_FailedToInitiateRepository"), Environment.NewLine, m_localization.localize("Archiver", "MessageBox_UnableToCreateOrRestore")); break;
					default: sErrorMessage = null; break;
				}

				if (sErrorMessage != null) {
					this.LogInstance.Error(sErrorMessage);
					GetMessageBoxSingleton().Show(sErrorMessage);
					return;
				}

				#endregion

				#region Show dialog
				if (AutomaticBackupsUIInstance.ShowDialog(new WindowsWrapper(Process.GetCurrentProcess().MainWindowHandle)) == DialogResult.OK) {
					// Settings are written only when the dialog is confirmed; cancelling leaves
					// Archiver.json unchanged.
					saveSettings();
				}
				#endregion
			} catch (Exception ex) {
				try {
					this.LogInstance.Error("Error during opening of settings dialog: " + ex.ToString());
				} catch (Exception) {
					//nothing to do: no log before a successful start.
				}
				return;
			} finally {
				// The bridge is valid only for this call, so it is cleared on every exit path.
				m_archiverBridge = null;
			}
		}

		/// <summary>
		/// Run automatic backup at the end of a WELDAVIK session.
		/// </summary>
		/// <param name="boDoAlways">Should we create a revision in any case.</param>
		public void vAutoBackup(bool boDoAlways) {
			// The check and the set of m_boArchivingInProgress are not atomic; they only stop
			// overlapping backups started one after another.
			if (m_boArchivingInProgress == false) {
				if (m_Initialized) {
					m_boArchivingInProgress = true;

					// Use thread for automatic backup
					m_thread = new Thread(() => {
						try {
							if (DeprecatedGitRevisionHandlingInstance != null) {
								var head = DeprecatedGitRevisionHandlingInstance.GetRevisionHead();
								// With no head revision there is nothing to compare against, so no
								// automatic backup is made here; startup creates the first one.
								if (head != null) {
									//only backup if
									if (m_Backup.boRunAutoRevision) {

										//a) created always or
										//b) outdated (minimum 1 hour old)
										if (boDoAlways || (DateTime.Now - head.CreationTime).TotalHours > 1) {
											// The age test is strict: a head 59 minutes old is
											// skipped, and one 61 minutes old is backed up unless
											// boDoAlways is true.
											m_Backup.boBackup("Autobackup", "");
										}
									}
								}
							}
						} catch (Exception ex) {
							try {
								// Logging itself may throw, for example before the log path is
								// set, so its failure is ignored to keep the thread from crashing
								// the process.
								this.LogInstance.Error(String.Format("Error: {0}", ex.Message));
							} catch (Exception) {
								//nothing to do.
							}
						}
						// Runs after both success and failure, so the next automatic backup is not
						// blocked.
						m_boArchivingInProgress = false;
					});
					m_thread.Start();
				}
			}
		}

		/// <summary>
		/// Create a backup of a project revision.
		/// </summary>
		public void vDoBackup(string name, string description) {

			//Are we already initialized?
			if (!m_Initialized)
				return;

			//Should we create a backup on WELDAVIK exit or only if anything changed since last backup?
			//Check if it is set to on.
			if (!m_Backup.boRunAutoRevision)
				return;

			//Only backup if user is not in the save process
			if (m_boArchivingInProgress)
				return;
			// Guards against starting another backup while this one runs; the flag is cleared
			// after the call even if the backup throws.
			m_boArchivingInProgress = true;

			try {
				m_Backup.boBackup(name, description);
			} catch (Exception ex) {
				try {
					this.LogInstance.Error(String.Format("Error: {0}", ex.Message));
				} catch (Exception) {
					//nothing to do.
				}
			}
			m_boArchivingInProgress = false;
		}

		/// <summary>
		/// Copies a file into the project directory.
		/// </summary>
		public void vCopyFilesIntoPrj() {

			m_OpenFileDialog.Title = m_localization.localize("Archiver", "Dialog_Title_SelectFileCopyToProjectDir");
			// The dialog opens in the project's backup subfolder, but the chosen file is copied to
			// the project root.
			m_OpenFileDialog.InitialDirectory = m_Backup.ProjectPath + @"\backup\";

			if (m_OpenFileDialog.ShowDialog() == DialogResult.OK) {

				string message = string.Empty;
				try {
					string fileName = m_OpenFileDialog.FileName;

					//Copy the file to the projects folder
					if (fileName.EndsWith("zip", StringComparison.CurrentCultureIgnoreCase)) {
						ZipSystem zip = new ZipSystem();

						zip.vLoad(fileName);
						zip.vExtract(m_Backup.ProjectPath);

						message = $"{fileName}{Environment.NewLine}{m_localization.localize("Archiver", "MessageBox_HasBeenUnzippedInto")}{Environment.NewLine}{m_Backup.ProjectPath}";
					} else {
						string dstName = Path.Combine(m_Backup.ProjectPath, Str.sFilenameFromPath(fileName));

						if (File.Exists(dstName)) {
							//Never Overwite someone elses file, alwys add a postfix, where you need to keep both versions
							dstName = Path.Combine(m_Backup.ProjectPath, String.Format("{0}{1}{2}", Path.GetFileNameWithoutExtension(dstName), DateTime.Now.ToString("_yyyyMMdd_HHmm"), Path.GetExtension(dstName)));
						}

						File.Copy(fileName, dstName);

						message = $"{fileName}{Environment.NewLine}{m_localization.localize("Archiver", "MessageBox_HasBeenCopiedTo")}{Environment.NewLine}{dstName}";
					}

					return;
				} catch (Exception) {
					message = m_localization.localize("Archiver", "MessageBox_FailedToCopyFile");
					return;
				} finally {
					// The finally block shows exactly one message for both success and failure.
					GetMessageBoxSingleton().Show(message);
				}
			}
		}
		#endregion

		#region Private class methods
		/// <summary>
		/// Folder names compared against the last path segment only; bsp plus the current Windows
		/// user name excludes that user's own folder. If USERNAME is unset, the entry is just
		/// "bsp".
		/// </summary>
		internal static IEnumerable<String> sSubDirsToSkip = new List<String>() { ".git", "backup", "offline", "archiv", "tmpsup", $"bsp{System.Environment.GetEnvironmentVariable("USERNAME")}" };

		/// <summary>
		/// Gets the files from the passed dir and all subdirs.
		/// </summary>
		/// <param name="dir">The dir.</param>
		/// <returns>All files in passed dir and all subdirs recursively.</returns>
		private static IEnumerable<string> GetFilesFromDir(string dir) {
			List<string> files = new List<string>();
			try {
				// Recurses depth-first; skipped folders are excluded together with their whole
				// subtree.
				foreach (string subDir in Directory.GetDirectories(dir).Where(d => !sSubDirsToSkip.Contains(Str.sFilenameFromPath(d)))) {
					files.AddRange(GetFilesFromDir(subDir));
				}
				files.AddRange(Directory.GetFiles(dir));
			} catch (Exception ex) {
				// A listing error shows a message and returns the files gathered so far, so the
				// check goes on with a partial list.
				GetMessageBoxSingleton().Show(ex.ToString());
			}
			return files.ToArray();
		}

		/// <summary>
		/// Removes the lock file.
		/// Some older WELDAVIK version created a lock file accidentially, but kept it after quitting WELDAVIK 
		/// which prevents our archiver to access the files in the project directory.
		/// </summary>
		private void vRemoveLockFile() {
			// Git leaves index.lock behind when a process is killed, and later git commands refuse
			// to run while it exists.
			string lockFile = Path.Combine(m_Backup.ProjectPath, @".git\index.lock");
			if (File.Exists(lockFile)) {
				string logMsg = String.Format("Git lock file removed: {0}", lockFile);
				try {
					// Clears read-only and other attributes, because File.Delete fails on a
					// read-only file.
					File.SetAttributes(lockFile, FileAttributes.Normal);
					File.Delete(lockFile);
				} catch (Exception ex) {
					logMsg = String.Format("Unable to remove Git lock file ('{1}'): {0}", ex.ToString(), lockFile);
				}
				this.LogInstance.Info(logMsg);
			}
		}

		/// <summary>
		/// Does nothing before startup has succeeded, because the settings path and current values
		/// come from the startup objects.
		/// </summary>
		private void saveSettings() {
			if (m_Backup == null)
				return;
			if (m_weldavikDirectories == null)
				return;

			Settings settings = new Settings();

			settings.RunAutomaticBackup = m_Backup.boRunAutoRevision;
			settings.TrackUser = m_boTrackUser;

			var serializer = new DataContractJsonSerializer(typeof(Settings));

			// File.Create replaces any existing Archiver.json completely.
			using (var stream = File.Create(m_weldavikDirectories.localUserDirectory() + @"\Archiver.json")) {
				serializer.WriteObject(stream, settings);
			}
		}

		/// <summary>
		/// Determines whether [is file locked] [the specified exception].
		/// </summary>
		/// <param name="exception">The exception.</param>
		/// <returns>
		///   <c>true</c> if [is file locked] [the specified exception]; otherwise, <c>false</c>.
		/// </returns>
		private static bool boFileLocked(IOException exception) {
			// Keeps the low 16 bits of the HRESULT, which hold the Win32 code: 0x80070020 gives
			// 32, a sharing violation, and 33 is a lock violation.
			int errorCode = System.Runtime.InteropServices.Marshal.GetHRForException(exception) & ((1 << 16) - 1);
			return errorCode == 32 || errorCode == 33;
		}

		internal virtual bool boCheckForLockedFiles() {
			List<string> files = new List<string>();

			foreach (string fileName in GetFilesFromDir(m_Backup.ProjectPath)) {
				try {
					// Opening for read and write fails when another process has the file open in a
					// conflicting mode; the stream is closed at once.
					using (FileStream fs = File.Open(fileName, FileMode.Open, FileAccess.ReadWrite)) {
						//Just try to open
					}
				} catch (UnauthorizedAccessException) {
					// A read-only file is not in use; the restore clears its attribute.
				} catch (IOException exception) {
					if (boFileLocked(exception)) {
						// The separator is stored inside each entry, so the list is joined with an
						// empty string, for example "a.dwg" and ", b.dwg".
						files.Add(String.Format("{0}{1}", files.Any() ? ", " : "", fileName));
					} else {
						// IO errors other than locking stop the whole check and reach the caller.
						throw;
					}
				}
			}

			if (files.Any()) {
				this.LogInstance.Info($"{files.Count()} locked file(s) found.");
				var message = (files.Count() > 1) ?
					$"{m_localization.localize("Archiver", "MessageBox_CannotRestore")}{String.Join(String.Empty, files.ToArray())}{m_localization.localize("Archiver", "MessageBox_FilesUsedOtherProgram")}" :
					$"{m_localization.localize("Archiver", "MessageBox_CannotRestore")}{String.Join(String.Empty, files.ToArray())}{m_localization.localize("Archiver", "MessageBox_FileUsedOtherProgram")}";

				//Do you want to try again?
				return (GetMessageBoxSingleton().Show(message, m_localization.localize("Archiver", ""), MessageBoxButtons.RetryCancel) == DialogResult.Retry && boCheckForLockedFiles());
			} else {
				this.LogInstance.Info("No locked file(s) found.");
				return true;
			}
		}
		#endregion

		#region IDisposable interface implementation
		public void Dispose() {
			// Waits for a running automatic backup to finish before the plugin goes away: it needs m_Backup.
			if (this.m_thread != null)
				this.m_thread.Join();
			// Saves settings first, while m_Backup still holds the current auto-backup setting.
			saveSettings();
			if (m_Backup != null) {
				m_Backup.Dispose();
				m_Backup = null;
			}
			if (m_AutomaticBackupsUIInitialized) {
				m_AutomaticBackupsUI.Dispose();
				m_AutomaticBackupsUI = null;
				m_AutomaticBackupsUIInitialized = false;
				m_Lock_AutomaticBackupsUI = null;
			}
		}
		#endregion
	}
}
