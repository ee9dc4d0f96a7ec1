/*
 * Checks whether a newer installer is available and, if the user agrees, copies it to the temp
 * folder and launches it. The startup handler awaits Application_Startup_Asynch, which first sets
 * up the logger. It then finds the main ini file, reads the installer location and compares the
 * version in the installer's JSON sidecar with the running executable's file version. The copy
 * runs on a background task and reports progress to a ProgressDialog. The dialog's cancel button
 * reaches the shared CancellationTokenSource through CancelCopyOperation.
 */
using ClrLib;
using System;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Reflection;

namespace Updater
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Set only by InitializeLogger; it stays null until then, and the helper methods below log
        /// through it without null checks.
        /// </summary>
        public weldavik.core.log.ILogger Logger { get; private set; }

        /// <summary>
        /// The startup event needs a void-returning handler, so the real work sits in the awaited
        /// Task method.
        /// </summary>
        private async void Application_Startup(object sender, StartupEventArgs e)
        {
            await Application_Startup_Asynch(e);
        }

        /// <summary>
        /// Created only after the user accepts the download, and before the copy starts, because
        /// the copy loop writes progress into it from the dispatcher.
        /// </summary>
        private ProgressDialog _progressDialog;
        /// <summary>
        /// Null until a download begins, so a cancel request before that does nothing.
        /// </summary>
        private System.Threading.CancellationTokenSource _downloadCancellationTokenSource;

        /// <summary>
        /// Cancellation is noticed at the next chunk check in the copy loop, which then makes
        /// CopyFileWithProgress return false.
        /// </summary>
        public void CancelCopyOperation()
        {
            _downloadCancellationTokenSource?.Cancel();
        }

        private async Task Application_Startup_Asynch(StartupEventArgs e)
        {
            // Must run first, because every later step logs through Logger.
            InitializeLogger();

            Logger.Info("Updater started, Commandline: " + String.Join(" ", e.Args));

            // A null result means neither the fixed location file nor the command-line argument
            // exists, which selects the else branch below.
            var iniFileLocation = GetIniFileLocation(new CmdArgs(e.Args));
            if (iniFileLocation != null)
            {
                var fileSystem = new FileSystem();
                var fileLocations = new WeldavikFileLocations(fileSystem, iniFileLocation);

                // Get the path to the WELDAVIKCad installer from either an *.exe file or a directory passed as an argument
                var dictionaryIni = new IniFile(fileSystem, fileLocations.sIniPath + "\\WeldavikMain.ini");
                var exePath = fileLocations.ExePath;

                string installerPath;
                try
                {
                    // A missing key is logged and rethrown, so it leaves the startup handler
                    // before any version check or Shutdown call.
                    installerPath = dictionaryIni.sGetValue("Updates", "InstallerPath");
                }
                catch (IniFile.IniFileEntryDoesNotExistException ex)
                {
                    Logger.Error("Error reading InstallerPath from WeldavikMain.ini Updates Section: " + ex.Message);
                    throw;
                }

                // Accepts either an exe path or a directory; for a directory the first exe found
                // in it is used.
                string onlineInstallerExePath = GetSetupExeFileName(installerPath);

                // Read the Product version from the InstallerPath's <WeldavikCad...Setup.exe>.json file
                Version onlineVersion = null;
                // The sidecar sits next to the installer, e.g. X\Setup.exe has its version info in
                // X\Setup.exe.json.
                var versionFile = onlineInstallerExePath + ".json";
                if (File.Exists(versionFile))
                {
                    var productVersionFile = new ProductVersionFile(versionFile, Logger);
                    onlineVersion = new Version(productVersionFile.GetVersionString());
                }
                else
                {
                    // onlineVersion stays null here, so the comparison below skips the update
                    // prompt.
                    Logger.Error("Update Info file not found: " + versionFile);
                }

                // Get the version info of the currently running process
                var runningProcessVersion = new Version(GetRunningProcessFileVersion());

                Logger.Info($"Online Version: {onlineVersion}, Installed Version: {runningProcessVersion}");

                if (onlineVersion != null && onlineVersion > runningProcessVersion)
                {
                    // Ask user for download
                    var result = MessageBox.Show("Update available. Do you want to download it now?", "Update Available", MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Yes)
                    {
                        _progressDialog = new ProgressDialog();
                        _progressDialog.Show();
                        _progressDialog.Text = "Downloading from " + onlineInstallerExePath;

                        // Keeps the installer's file name inside a fixed temp subfolder, e.g.
                        // \\server\setups\Setup.exe becomes <temp>\WELDAVIKCadSetups\Setup.exe;
                        // the copy creates the folder.
                        string tempFile = Path.Combine(Path.GetTempPath(), "WELDAVIKCadSetups", Path.GetFileName(onlineInstallerExePath));
                        Logger.Info("Start download from " + onlineInstallerExePath + " to " + tempFile);
                        // A fresh source for each download; the dialog's cancel button triggers it
                        // through CancelCopyOperation.
                        _downloadCancellationTokenSource = new System.Threading.CancellationTokenSource();
                        bool success = await CopyFileWithProgress(onlineInstallerExePath, tempFile, _downloadCancellationTokenSource.Token);
                        if (success)
                        {
                            Logger.Info("Download SUCCESS. Starting " + tempFile + " in seperate process.");
                            // Started without waiting, so the installer keeps running after the
                            // updater shuts down below.
                            System.Diagnostics.Process.Start(tempFile);
                        }
                        else
                        {
                            Logger.Error("Download ERROR or Canceled. Delete " + tempFile);
                            // Removes a partial copy after an error or cancellation.
                            fileSystem.Delete(tempFile);
                        }
                    }
                    else
                    {
                        Logger.Warn("User declined download.");
                    }
                }

                // Reached for every outcome once an ini location is found: no newer version,
                // declined, copied or failed.
                Application.Current.Shutdown();
            }
            else
            {
                // This branch only logs and does not call Shutdown.
                Logger.Error("No ini file location found. Quit.");
            }
        }

        /// <summary>
        /// The result is passed to new Version, so the file version must be in dotted numeric form.
        /// </summary>
        private static string GetRunningProcessFileVersion()
        {
            using (var process = Process.GetCurrentProcess())
            {
                return process.MainModule.FileVersionInfo.FileVersion;
            }
        }

        private void InitializeLogger()
        {
            // Default Logging Directory
            var assembly = Assembly.GetExecutingAssembly();
            // For an assembly at C:\X\Y\Updater.exe this is C:\X\Y, the install directory is C:\X,
            // and logDir becomes C:\X\Configurations\Log.
            var mainAssemblyDirectory = Directory.GetParent(assembly.Location).FullName;
            var weldaVikCadInstallDir = Directory.GetParent(assembly.Location).Parent.FullName;
            var logDir = Path.Combine(weldaVikCadInstallDir, "Configurations", "Log");

            string logFileTemplateDirectory = "";
            // Find a sub directory containing "BELRITRO"
            // 2024-06-28_10:00:00: Wenn der Updater in C:\Program Files\BELRITRO\UPDATER gestartet wird, landet man falsch.
            // DDSCAD/Archicad Options/Logging-Dir ändert dann nichts oben
            if (weldaVikCadInstallDir.IndexOf("BELRITRO") != -1)
            {
                // Takes the part of the path after the marker segment and one separator. Math.Min
                // keeps the start index inside the string when the path ends with the marker. For
                // C:\P\<marker>\Suite\18 the remainder is Suite\18, which is then placed under
                // ApplicationData\<marker>.
                logFileTemplateDirectory = weldaVikCadInstallDir.Substring(Math.Min(weldaVikCadInstallDir.IndexOf("BELRITRO") + "BELRITRO".Length + 1, weldaVikCadInstallDir.Length));
                string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                // Change the base directory, if the DDScad-Install Dir contains BELRITRO
                logFileTemplateDirectory = Path.Combine(appData, "BELRITRO", logFileTemplateDirectory);
            }
            else
            {
                // Use WELDAVIKCad-Log Directory as fallback

                string core = "DDScad";
                // The label depends on which executable sits next to the updater, checked in this
                // order, plus the updater assembly's major version, e.g. 18 for version
                // 18.0.0.240.
                string productLine = "UNKWON ";
                if (File.Exists(mainAssemblyDirectory + "\\Bsp.exe"))
                    productLine = "MEP " + assembly.GetName().Version.Major;
                else
                if (File.Exists(mainAssemblyDirectory + "\\WeldavikViewer.exe"))
                    productLine = "Viewer " + assembly.GetName().Version.Major;

                // Builds ApplicationData\<marker>\core\product line\<name of the assembly's own
                // folder>.
                logFileTemplateDirectory = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "BELRITRO",
                    core,
                    productLine,
                    Directory.GetParent(assembly.Location).Name); // 'WeldaVikCadSetup' folder is the version string, e.g. '18.0.0.240'
            }

            weldavik.core.log.LogManager.Init(logDir, logFileTemplateDirectory);
            Logger = weldavik.core.log.LogManager.GetLogger(typeof(App));
        }

        /// <summary>
        /// Gets the first *.exe file found in the specified directory or returns a *.exe-File as it is
        /// </summary>
        /// <param name="fileOrDirectory">A directory or path to an exe file</param>
        /// <returns>the specified file name of an exe-File or the first one found in the specified direcgtory</returns>
        private string GetSetupExeFileName(string fileOrDirectory)
        {
            // An existing file is used as it is; anything else is treated as a directory.
            if (File.Exists(fileOrDirectory))
                return fileOrDirectory;
            else
            {
                try
                {
                    // Returns null for a directory with no exe; "first" follows the order GetFiles
                    // returns.
                    return Directory.GetFiles(fileOrDirectory, "*.exe").FirstOrDefault();
                }
                catch (Exception ex)
                {
                    Logger.Error("Error getting *.exe file from \"" + fileOrDirectory + "\": " + ex.Message);
                    // On an exception, e.g. a missing directory, the input comes back unchanged,
                    // and the later sidecar File.Exists check decides whether an update is
                    // offered.
                    return fileOrDirectory; // Return the original path if there's an error
                }
            }
        }
        /// <summary>
        /// Copies in 1 MB chunks on a thread-pool task and returns true once done. Cancellation and
        /// any other exception are logged and give false, and the caller then deletes the target.
        /// </summary>
        private async Task<bool> CopyFileWithProgress(string sourceFile, string destinationFile, System.Threading.CancellationToken cancellationToken)
        {
            byte[] buffer = new byte[1024 * 1024]; // 1MB buffer size fürs Downloaden

            FileInfo sourceFileInfo = new FileInfo(sourceFile);
            // Read before the try blocks, so an exception here reaches the caller rather than
            // producing false.
            long totalBytes = sourceFileInfo.Length;
            long totalBytesCopied = 0;
            try
            {
                // Removes any leftover from an earlier run; failures are ignored, and
                // FileMode.Create below truncates in any case.
                File.Delete(destinationFile); // Delete the destination file before copying
            }
            catch (Exception)
            {
            }
            try
            {
                try
                {
                    // The token passed to Task.Run only stops a task that has not started yet; a
                    // running copy is stopped by the per-chunk check.
                    await Task.Run(() =>
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(destinationFile)); // Ensure the directory exists
                        using (FileStream sourceStream = new FileStream(sourceFile, FileMode.Open, FileAccess.Read))
                        using (FileStream destinationStream = new FileStream(destinationFile, FileMode.Create, FileAccess.Write))
                        {
                            int bytesRead;
                            while ((bytesRead = sourceStream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                // Checked after each read and before the write, so a chunk read
                                // after cancellation is never written.
                                cancellationToken.ThrowIfCancellationRequested();
                                destinationStream.Write(buffer, 0, bytesRead);
                                totalBytesCopied += bytesRead;

                                // E.g. 50 MB copied of 200 MB gives 25.
                                int progressPercentage = (int)((double)totalBytesCopied / totalBytes * 100);

                                // Update Progress on GUI-Thread
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    // Invoke runs on the UI thread, which owns the dialog.
                                    _progressDialog.Text = $"Copied {toMegaByte(totalBytesCopied)} MB of {toMegaByte(totalBytes)} MB";
                                    _progressDialog.ProgressValue = progressPercentage;
                                });
                            }
                        }
                    }, cancellationToken);
                }
                catch (Exception e)
                {
                    // Passes every exception to the outer catch clauses, which tell cancellation
                    // from other errors by type.
                    throw e;
                }

                return true;
            }
            catch (OperationCanceledException) 
            {
                // Reached both from the per-chunk check and from Task.Run when the token is
                // already cancelled.
                Logger.Warn("File copy operation was cancelled by user.");
                return false;
            }
            catch (Exception ex)
            {
                Logger.Error("Error copying file from \"" + sourceFile + "\" to \"" + destinationFile + "\": " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Gets the CommandLine IniFileLocation either from FixedLocation File or from CmdArgs
        /// </summary>
        /// <param name="cmdArgs"></param>
        /// <returns></returns>
        private static string GetIniFileLocation(CmdArgs cmdArgs)
        {
            // The fixed file is looked up relative to the current working directory and takes
            // precedence over the iniFileLocation argument.
            if (!File.Exists("MainIniFileLocation.txt") && cmdArgs.boContains("iniFileLocation"))
            {
                return cmdArgs.sGetValue("iniFileLocation");
            }
            else if (File.Exists("MainIniFileLocation.txt"))
            {
                // The whole file content is returned unchanged as the location.
                return File.ReadAllText("MainIniFileLocation.txt");
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Integer division truncates, e.g. 1,572,864 bytes gives 1.
        /// </summary>
        private long toMegaByte(long bytes)
        {
            return bytes / 1024 / 1024;
        }        
    }
}
