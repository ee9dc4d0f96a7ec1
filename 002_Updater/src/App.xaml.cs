/*
 * Runs the updater as a WPF application that, in one startup pass, checks for a newer setup of the
 * installed product, downloads it and starts it. Application_Startup passes the command-line
 * arguments to Application_Startup_Asynch. That method finds the ini directory, sets up logging
 * and the installed product's name, path and version, and uses a named mutex to stop a second
 * updater from running. Settings read from the main ini file fill an UpdateQueryInfo, which a
 * file-system or web downloader compares against the updater's own file version. The downloader
 * reports progress through the IUpdateViewsUpdater setters, and the nested localization wrapper
 * writes those values into the dialog text.
 */
namespace Updater
{
    using ClrLib;
    using weldavik.bridge;
    using weldavik.core.log;
    using LocalizationClr;
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;

    public partial class App : Application, IUpdateViewsUpdater
    {
        /// <summary>
        /// Created only after the user accepts the download; the progress callback writes the
        /// percentage and the refreshed second line into it.
        /// </summary>
        private ProgressDialog _progressDialog;
        private CmdArgs _cmdArgs;
        /// <summary>
        /// Stays null until a download starts, so CancelCopyOperation does nothing before that.
        /// </summary>
        private CancellationTokenSource _downloadCancellationTokenSource;
        private ILocalizationWrapper _localizationWrapper;
        private IUpdateDownloader _updateDownloader;
        /// <summary>
        /// Null when no ini directory was found, which makes Directories return null and leaves
        /// logging uninitialised.
        /// </summary>
        private DirectoriesInstantiation _directoriesInstance;

        /// <summary>
        /// Stays null when no ini directory exists, so every log call goes through the
        /// null-conditional operator.
        /// </summary>
        public ILogger _logger { get; private set; }
        public string _installedProductName { get; private set; }
        public string _installedProductExePath { get; private set; }
        public Version _installedProductVersion { get; private set; }
        /// <summary>
        /// This property and the four below it are set only through the IUpdateViewsUpdater methods
        /// or the size check; the localization wrapper reads them when it replaces the placeholders
        /// in a localized string.
        /// </summary>
        public int _downloaded_MB { get; private set; }
        public int _download_total_MB { get; private set; }
        public int _download_Speed_MBperSecond { get; private set; }
        public int _download_Time_Remaining { get; private set; }
        public string _download_URI { get; private set; }
        /// <summary>
        /// Comes from a command-line flag; when set, the error dialog is skipped and the no-updates
        /// dialog returns Yes without showing.
        /// </summary>
        public bool _suppressNoUpdateAvailableDialog { get; private set; }
        private Directories Directories
        {  get
            {
                return _directoriesInstance?.directories();
            }
        }

        /// <summary>
        /// Creates the wrapper on first access, so dialogs can localize text even if initialisation
        /// has not run yet.
        /// </summary>
        public ILocalizationWrapper LocalizationWrapper
        {
            get
            {
                if(_localizationWrapper == null) {
                    InitializeLocalizationWrapper();
                }
                return _localizationWrapper;
            }
        }

        /// <summary>
        /// These setters only store the value; text already shown changes only when Localize is
        /// called again, as the progress callback does for Line2.
        /// </summary>
        public void UpdateDownloadedMB(int downloadedMB)
        {
            _downloaded_MB = downloadedMB;
        }

        public void UpdateDownloadTotalMB(int downloadTotalMB)
        {
            _download_total_MB = downloadTotalMB;
        }

        public void UpdateDownloadSpeedMBperSecond(int downloadSpeedMBperSecond)
        {
            _download_Speed_MBperSecond = downloadSpeedMBperSecond;
        }

        public void UpdateDownloadTimeRemaining(int downloadTimeRemaining)
        {
            _download_Time_Remaining = downloadTimeRemaining;
        }

        public void UpdateDownloadURI(string downloadURI)
        {
            _download_URI = downloadURI;
        }

        /// <summary>
        /// Awaits the Task-returning startup logic so that it can use await while the handler keeps
        /// the void signature that the WPF Startup event needs.
        /// </summary>
        private async void Application_Startup(object sender, StartupEventArgs e)
        {
            await Application_Startup_Asynch(e);
        }

        /// <summary>
        /// Cancels a running download; the downloader sees the token, and the startup logic then
        /// treats the false result as a cancellation rather than an error.
        /// </summary>
        public void CancelCopyOperation()
        {
            _downloadCancellationTokenSource?.Cancel();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            _logger?.Info("Updater Closing");
            base.OnExit(e);
        }

        // get the file name of the current process by using the process class
        private static string GetCurrentProcessFileName()
        {
            // Disposes the Process object once the main module path has been read.
            using(Process currentProcess = Process.GetCurrentProcess()) {
                return currentProcess.MainModule.FileName;
            }
        }

        // main application logic is in this async method
        // when running C# WELDAVIK code: check for msreference exceptions in eventlog.
        // it also can cause a complete termination of the exe without any information in log files or visibal messages
        private async Task Application_Startup_Asynch(StartupEventArgs e)
        {
            _cmdArgs = new CmdArgs(e.Args);
            // Returns null when neither the text file nor the command-line argument is present;
            // the update check is then skipped.
            string iniDirectoryPath = GetIniFileLocation(_cmdArgs);
            if(iniDirectoryPath != null) {
                _directoriesInstance = new DirectoriesInstantiation(iniDirectoryPath);
            }
            // Must come after _directoriesInstance is assigned, because logger setup reads
            // Directories.
            InitializeLoggerAndLocalState(e);
            _logger?.Info("Updater started, Commandline: " + string.Join(" ", e.Args));
            // allow the updater only once running at the same time. A named mutex is used for interprocess communication.
            string event_id = "Global\\" + GetCurrentProcessFileName().Replace("\\", "_");
            // The out flag is true only when this call created the mutex. The using block keeps
            // the handle open across every await until the flow below finishes, so a second start
            // during a download still sees it.
            using(new Mutex(false, event_id, out bool onlyOneInstanceRunning)) {
                if(onlyOneInstanceRunning) {
                    // to display error messages, otherwise localization is not yet isntantiated
                    InitializeLocalizationWrapper();
                    //if ini directory is not found, we quit the updater.
                    if(iniDirectoryPath != null) {
                        FileSystem fileSystem = new FileSystem();
                        WeldavikFileLocations weldavikFileLocations = new WeldavikFileLocations(fileSystem, Path.Combine(iniDirectoryPath, "WeldavikMain.ini"));
                        IniFile weldavikMainIni = new IniFile(fileSystem, weldavikFileLocations.sIniPath + "\\" + "WeldavikMain.ini");
                        string platformExePath = weldavikFileLocations.ExePath;
                        string installerPath;
                        try {
                            // A missing or unreadable key leaves an empty installer path.
                            installerPath = weldavikMainIni.sGetValue("Updates", "InstallerPath");
                        } catch(Exception exc) {
                            installerPath = "";
                            _logger?.Info("Error reading InstallerPath from WeldavikMain.ini Updates Section: " + exc.Message);
                        }

                        // The updater's own file version serves as the installed version that the
                        // online version is compared with.
                        Version versionInfoInstalledUpdater = new Version(GetRunningProcessFileVersion());
                        // Decides below which downloader is used; a non-empty InstallerPath forces
                        // the file-server environment.
                        Environment environment = InitializeEnvironment(weldavikMainIni);
                        _logger?.Info($"Environment: {environment}");

                        // The HTML page name depends on whether the installed product name
                        // contains the word checked, and a null name picks the second page.
                        UpdateQueryInfo updateQueryInfo = new UpdateQueryInfo() {
                            Environment = environment,
                            ProductNameHtml = _installedProductName?.Contains("Viewer") == true ? "ddscadviewer.html" : "ddscad.html",
                            RemoteSetupFilePath = installerPath,
                            Language = InitializeGSLanguage(weldavikMainIni),
                            Version = versionInfoInstalledUpdater,
                            Install = InitializeVariant(weldavikMainIni),
                            Channel = InitializeChannel(weldavikMainIni),
                        };
                        _logger?.Info($"UpdateQueryInfo: {updateQueryInfo}"); 


                        // The file-server environment reads setups from a directory; every other
                        // environment uses the web downloader.
                        if(environment == Environment.InternalFileServer) {
                            _updateDownloader = new FileSystemUpdateDownloader(_logger, this);
                        } else {
                            _updateDownloader = new WebUpdateDownloader(_logger, this);
                        }
                        try {
                            // The downloader returns the query filled with the online version and
                            // size. Any exception here shows the error dialog and stops the
                            // updater.
                            updateQueryInfo = await _updateDownloader.CheckForUpdateAsynch(updateQueryInfo);
                            _download_total_MB = updateQueryInfo.SizeInMB;
                        } catch(Exception exc) {
                            _logger?.Error("Error getting file size of " + _download_URI + ": " + exc.Message);
                            ShowErrorDialogAndShutdownApplication();
                            return;
                        }
                        _logger?.Info($"Online Version: {updateQueryInfo.Version}, Installed Version: {versionInfoInstalledUpdater}");
                        if(updateQueryInfo.Version != null && (updateQueryInfo.Version > versionInfoInstalledUpdater)) {
                            // there is an update available
                            // check if the is already in temp dir available
                            string updateversionInfoFilePath = _updateDownloader.GetTempUpdateVersionInfoFilePath(updateQueryInfo);
                            string updateSetupFilePath = _updateDownloader.GetTempUpdateSetupFilePath(updateQueryInfo);
                            // A cached download is reused only when both temp files exist and the
                            // cached version file matches the online version exactly; otherwise
                            // the setup is downloaded again.
                            if(File.Exists(updateversionInfoFilePath) && File.Exists(updateSetupFilePath)) {
                                ProductVersionFile updateProductVersion = new ProductVersionFile(updateversionInfoFilePath, _logger);
                                if(updateProductVersion.m_ProductVersionInfo != null && new Version(updateProductVersion.GetVersionString()) == updateQueryInfo.Version)
                                {
                                    _logger?.Info("Update already downloaded. Starting " + updateSetupFilePath + " in seperate process.");
                                    // Starts the cached installer without any prompt and ends the
                                    // updater at once.
                                    Process.Start(updateSetupFilePath);
                                    Application.Current.Shutdown();
                                    return;
                                }
                            }
                            // show update notification dialog
                            if(ShowUpdateAvailableNotificationDialog(_updateDownloader.GetProductVersionFile()) == MessageBoxResult.Yes) {
                                // show download now dialog
                                if (ShowQueryDownloadNowDialog() == MessageBoxResult.Yes) {
                                    // The dialog is modeless (Show, not ShowDialog), so the await
                                    // below keeps the UI responsive and the cancel button can
                                    // reach CancelCopyOperation.
                                    _progressDialog = new ProgressDialog();
                                    _progressDialog.Line1 = LocalizationWrapper.Localize("DownloadProgressDialog_Line1");
                                    _progressDialog.Line2 = LocalizationWrapper.Localize("DownloadProgressDialog_Line2");
                                    _progressDialog.ProgressValue = 0;
                                    _progressDialog.CancelButton.Content = LocalizationWrapper.Localize("DownloadProgressDialog_CancelButtonText");
                                    _progressDialog.Show();
                                    // Progress<int> posts to the context it was created on, here
                                    // the UI thread. Re-localizing Line2 pulls in the latest MB,
                                    // speed and time values stored by the setters.
                                    Progress<int> progress = new Progress<int>(value => {
                                        _progressDialog.ProgressValue = value;
                                        _progressDialog.Line2 = LocalizationWrapper.Localize("DownloadProgressDialog_Line2");
                                    });
                                    _downloadCancellationTokenSource = new CancellationTokenSource();
                                    // A false result covers both failure and cancellation; the
                                    // token state tells them apart below.
                                    bool downloadResult = await _updateDownloader.DownloadFileAsync(updateQueryInfo, progress, _downloadCancellationTokenSource.Token);
                                    string tempFilePathSetup = _updateDownloader.GetTempUpdateSetupFilePath(updateQueryInfo);
                                    string tempFilePathVersionInfo = _updateDownloader.GetTempUpdateVersionInfoFilePath(updateQueryInfo);
                                    if (downloadResult) {
                                        _logger?.Info("Download SUCCESS. Starting " +  tempFilePathSetup + " in seperate process.");
                                        // After starting the installer, control falls through to
                                        // the shutdown at the end of the method.
                                        Process.Start(tempFilePathSetup);
                                    } else {
                                        _logger?.Warn("Download ERROR or Canceled. Delete " + tempFilePathSetup + " and " + tempFilePathVersionInfo);
                                        // Deletes the partial files so a later run does not find a
                                        // mismatched pair at the cache check.
                                        fileSystem.Delete(tempFilePathSetup);
                                        fileSystem.Delete(tempFilePathVersionInfo);
                                        // download cancelled by user must not be an error
                                        if (!_downloadCancellationTokenSource.Token.IsCancellationRequested) {
                                            // Only a failure that was not cancelled shows the
                                            // error dialog.
                                            _logger?.Error("Download ERROR.");
                                            ShowErrorDialogAndShutdownApplication();
                                        } else {
                                            _logger?.Info("Download Canceled. Shutdown.");
                                            Application.Current.Shutdown();
                                        }
                                    }
                                } else {
                                    // Declining leaves the updater to shut down at the end of the
                                    // method without a download.
                                    _logger?.Warn("User denied download.");
                                }
                            } else {
                                _logger?.Warn("User closed NotificationDialog without clicking hyperlink.");
                            }
                        } else {
                            // no update available 
                            _logger?.Info("No update available.");
                            // show no updates available dialog
                            Process runningProductProcess = GetRunningProcessByExePath(_installedProductExePath);
                            // The dialog returns No only through its left button, which exists
                            // only when the product is not running. With the suppress flag it
                            // returns Yes, so the product is never started then.
                            if(ShowNoUpdatesAvailableDialog(runningProductProcess) == MessageBoxResult.No &&
                                                                                    runningProductProcess == null) {
                                _logger?.Info("Start installed product: \"" + _installedProductExePath + "\"");
                                Process.Start(_installedProductExePath);
                            }                        
                        }
                    } else {
                        // The logger is null on this path, so this message is not written
                        // anywhere.
                        _logger?.Error("No ini file location found. Quit.");
                    }
                } else {
                    _logger?.Info("Updater already running. Quit.");
                }
            }
            // Reached by every branch that did not return early, including a second instance and a
            // missing ini directory.
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Returns null when the Installation section has no readable Variant.
        /// </summary>
        private string InitializeVariant(IniFile weldavikMainIni)
        {
            string value = null;
            try {
                value = weldavikMainIni.sGetValue("Installation", "Variant");
            }
            catch (Exception exc) {
                _logger?.Info("Clould not reading Variant from WeldavikMain.ini Installation Section, Default to null: " + exc.Message);
            }

            return value;
        }

        private Channel InitializeChannel(IniFile weldavikMainIni)
        {
            // The default depends on WmiData.isInternal. Its string form is parsed again below
            // when the ini key is missing, so the default survives that case.
            Channel channel = WmiData.isInternal() ? Channel.Internal : Channel.Regular;
            string valueString = ChannelExtensions.ToString(channel);

            try
            {
                valueString = weldavikMainIni.sGetValue("Updates", "Channel");
            }
            catch (Exception exc)
            {
                _logger?.Info("Channel not set in WeldavikMain.ini Updates Section, Default to null: " + exc.Message);
            }

            // TryParseChannel overwrites channel through its out parameter, so the value returned
            // on failure is whatever the parser leaves there.
            if (!ChannelExtensions.TryParseChannel(valueString, out channel))
            {
                _logger?.Warn("Invalid Channel value: " + valueString + ". Defaulting to Regular.");
            }
            else
            {
                _logger?.Info("Channel: " + valueString);
            }

            return channel;
        }

        /// <summary>
        /// Updater started from WELDAVIKCad exe, with Language variable given from the ini file
        /// Language values are currently inconsistant among all Belritro products
        /// In GS songs and update html there could be different
        /// </summary>
        /// <param name="weldavikMainIni">The ini file to read the languge from</param>
        /// <returns>Langauge enum GS conform language</returns>
        private Language InitializeGSLanguage(IniFile weldavikMainIni)
        {
            // Stays the fallback when the key cannot be read.
            string value = "int"; // default value INT International English
            Language language;
            try {
                value = weldavikMainIni.sGetValue("Installation", "Language");
            } catch(Exception exc) {
                _logger?.Error("Error reading Language from WeldavikMain.ini Installation Section, Default to int: " + exc.Message);
            }
            //adapt to web/ini/setup/ddscad GS value to Updater GS value
            switch(value.ToLower()) {
                // Maps the ini codes to the codes the updater expects; other values pass through
                // unchanged. For example, "ENG" becomes "eng" after ToLower and then "int".
                case "eng": value = "int"; break; //USA (Ver DS-Install)
                case "nld": value = "ned"; break; //NLD (Ver DS-Install)
                case "csy": value = "cze"; break; //CSY (Ver DS-Install)
                case "plk": value = "pol"; break; //PLK (Ver DS-Install)
            }
            // Any code the parser rejects falls back to INT.
            if(!LanguageExtensions.TryParseLanguage(value, out language)) {
                _logger?.Warn("Invalid environment value: " + value + ". Defaulting to INT.");
                language = Language.INT;
            } else {
                _logger?.Info("Language: " + language.ToString());
            }
            return language;
        }

        /// <summary>
        /// Initialize the environment for the updater.
        /// This method checks the environment value from the MainIni.
        /// If the value is not specified or not valid, it defaults to Production.
        ///
        /// It then checks if the installer directory
        /// is specified in the Ini file. If it is, then the environment
        /// is set to InternalFileServer.
        /// </summary>
        /// <param name="weldavikMainIni">The Ini file.</param>
        /// <returns>The environment to run the updater in.</returns>
        private Environment InitializeEnvironment(IniFile weldavikMainIni)
        {
            // check for the ini entry if it is specified
            // if it is not specified, default to Production
            string value = "Production";
            Environment environment;

            try {
                value = weldavikMainIni.sGetValue("Updates", "Environment");
            } catch(Exception exc) {
                _logger?.Info("Error reading Environment from WeldavikMain.ini Updates Section, Default to Production: " + exc.Message);
            }
            if(!EnvironmentExtensions.TryParseEnvironment(value, out environment)) {
                // A missing key keeps "Production", which parses; this branch covers keys that are
                // present but not valid.
                _logger?.Error("Invalid environment value: " + value + ". Defaulting to Production.");
                environment = Environment.Production;
            }

            // check if we need to override the environment
            // in case the installer directory is specified in the Ini file
            string installerPath = "";

            try {
                installerPath = weldavikMainIni.sGetValue("Updates", "InstallerPath");
            } catch(Exception) {
                // deliberately catching to go with the assumption the installer path is not set
            }
            // A non-empty InstallerPath overrides the parsed value; for example,
            // Environment=Production together with an InstallerPath gives InternalFileServer, and
            // so FileSystemUpdateDownloader.
            if(!string.IsNullOrEmpty(installerPath)) {
                environment = Environment.InternalFileServer;
            }

            return environment;
        }

        /// <summary>
        /// Shows a modal box with only the right button visible, which just closes it.
        /// </summary>
        private void ShowErrorDialog()
        {
            if(_suppressNoUpdateAvailableDialog) {
                return;  // for unit test only
            }
            TwoChoiceMessageBox messagebox = new TwoChoiceMessageBox();
            messagebox.Caption = LocalizationWrapper.Localize("ErrorDialog_Caption");
            messagebox.Line1 = LocalizationWrapper.Localize("ErrorDialog_Line1");
            messagebox.Line1FontWeight = FontWeights.Normal;
            messagebox.Line2 = LocalizationWrapper.Localize("ErrorDialog_Line2");
            messagebox.LeftButtonVisible = Visibility.Hidden;
            messagebox.RightButtonText = LocalizationWrapper.Localize("ErrorDialog_RightButtonText");
            messagebox.OnRightButtonClick += () => {
                messagebox.Close();
            };
            messagebox.ShowDialog();
        }

        /// <summary>
        /// The dialog is modal, so shutdown runs only after the user closes it.
        /// </summary>
        private void ShowErrorDialogAndShutdownApplication()
        {
            ShowErrorDialog();
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Closing the box any way other than the left button keeps the default Yes; when the
        /// product is already running the left button is hidden, so Yes is the only result.
        /// </summary>
        private MessageBoxResult ShowNoUpdatesAvailableDialog(Process runningProductProcess)
        {
            if(_suppressNoUpdateAvailableDialog) {
                return MessageBoxResult.Yes;
            }
            MessageBoxResult result = MessageBoxResult.Yes;
            TwoChoiceMessageBox messagebox = new TwoChoiceMessageBox();
            messagebox.Caption = _installedProductName + " " + _installedProductVersion.Major;
            messagebox.Line1 = LocalizationWrapper.Localize("NoUpdatesAvailableDialog_Line1");
            messagebox.Line2 = LocalizationWrapper.Localize("NoUpdatesAvailableDialog_Line2");
            if(runningProductProcess == null) {
                messagebox.LeftButtonText = LocalizationWrapper.Localize("NoUpdatesAvailableDialog_LeftButtonText");
                messagebox.OnLeftButtonClick += () => {
                    result = MessageBoxResult.No;
                    messagebox.Close();
                };
            } else {
                messagebox.LeftButtonVisible = Visibility.Hidden;
            }
            messagebox.RightButtonText = LocalizationWrapper.Localize("NoUpdatesAvailableDialog_RightButtonText");
            messagebox.OnRightButtonClick += () => {
                result = MessageBoxResult.Yes;
                messagebox.Close();
            };
            messagebox.ShowDialog();


            return result;
        }

        /// <summary>
        /// Defaults to No, so closing the box without a button counts as declining the download.
        /// </summary>
        private MessageBoxResult ShowQueryDownloadNowDialog()
        {
            MessageBoxResult result = MessageBoxResult.No;
            TwoChoiceMessageBox messagebox = new TwoChoiceMessageBox();
            messagebox.Caption = _installedProductName + " " + _installedProductVersion.Major;
            messagebox.Line1 = LocalizationWrapper.Localize("QueryDownloadNowDialog_Line1");
            messagebox.Line2 = LocalizationWrapper.Localize("QueryDownloadNowDialog_Line2");
            messagebox.LeftButtonText = LocalizationWrapper.Localize("QueryDownloadNowDialog_LeftButtonText");
            messagebox.LeftButtonVisible = Visibility.Visible;
            messagebox.RightButtonText = LocalizationWrapper.Localize("QueryDownloadNowDialog_RightButtonText");
            messagebox.OnLeftButtonClick += () => {
                result = MessageBoxResult.No;
                messagebox.Close();
            };
            messagebox.OnRightButtonClick += () => {
                result = MessageBoxResult.Yes;
                messagebox.Close();
            };
            messagebox.ShowDialog();
            return result;
        }

        private MessageBoxResult ShowUpdateAvailableNotificationDialog(ProductVersionFile setupProductVersion)
        {
            int closeMessageId = 0;
            // The closeMessageId argument must parse as an integer; it is handed unchanged to the
            // notification dialog.
            if(_cmdArgs.boContains("closeMessageId")) {
                closeMessageId = int.Parse(_cmdArgs.sGetValue("closeMessageId"));
            }
            NotificationDialog notificationDialog = new NotificationDialog(closeMessageId);
            notificationDialog.ToolTipMessages = GetCommitMessages(setupProductVersion);


            // Places the dialog at the bottom right of the work area, 20 units from both edges;
            // for example, a 1920-wide area and a 400-wide dialog give Left = 1500.
            double offset = 20;
            Rect desktopWorkingArea = SystemParameters.WorkArea;
            notificationDialog.WindowStartupLocation = WindowStartupLocation.Manual;
            notificationDialog.Left = desktopWorkingArea.Width - notificationDialog.Width - offset;
            notificationDialog.Top = desktopWorkingArea.Height - notificationDialog.Height - offset;

            // Yes only when the dialog set DialogResult to true; a plain close yields null and
            // maps to No.
            if(notificationDialog.ShowDialog() == true) {
                return MessageBoxResult.Yes;
            } else {
                return MessageBoxResult.No;
            }
        }

        /// <summary>
        /// Builds tooltip lines from the version file's recent commits, cutting each message up to
        /// and including the marker text, so "x/MARKER/fix" becomes "fix". A header line is added
        /// only when at least one message exists.
        /// </summary>
        private ObservableCollection<string> GetCommitMessages(ProductVersionFile setupProductVersion)
        {
            ObservableCollection<string> commitMessages = new ObservableCollection<string>();
            if(setupProductVersion != null && setupProductVersion.m_ProductVersionInfo.LastCommits.Length > 0) {
                // we remove everything in the commit messages until the string "/BELRITRO/"
                string textToRemove = "BELRITRO/";
                foreach(string commitMessage in setupProductVersion.m_ProductVersionInfo.LastCommits) {
                    int indexOfTextToRemove = commitMessage.IndexOf(textToRemove);
                    if(indexOfTextToRemove != -1) {
                        commitMessages.Add(commitMessage.Substring(indexOfTextToRemove + textToRemove.Length));
                    } else {
                        commitMessages.Add(commitMessage);
                    }
                }
                if(commitMessages.Count > 0) {
                    commitMessages.Insert(0, "Recent Commits:");
                }
            }
            return commitMessages;
        }

        // get the file version of the current process, in our case updater.exe
        private static string GetRunningProcessFileVersion()
        {
            // Reads the running executable's own FileVersion, which the caller parses as a
            // Version.
            using(Process currentProcess = Process.GetCurrentProcess()) {
                return currentProcess.MainModule.FileVersionInfo.FileVersion;
            }
        }


        private void InitializeLoggerAndLocalState(StartupEventArgs startupEventArgs)
        {
            // Read before anything else, because the dialogs shown later check it.
            _suppressNoUpdateAvailableDialog = _cmdArgs.boContains("suppressNoUpdateAvailableDialog");
            // The product executable is looked for next to the updater; the first of the two names
            // found wins.
            string executableDirectory = Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName;
            // check if the updater is in installation dir of WELDAVIKCadAchitect
            if(File.Exists(executableDirectory + "\\Bsp.exe")) {
                _installedProductExePath = executableDirectory + "\\Bsp.exe";
            } else if(File.Exists(executableDirectory + "\\WeldavikViewer.exe")) {
                _installedProductExePath = executableDirectory + "\\WeldavikViewer.exe";
            }

            // we are not able to initialize local state and logger in case no ini path is found.
            if(Directories != null) {
                string logConfigurationDirectory = Directories.logConfigurationDirectory();
                string logDirectory = Directories.logDirectory();
                // LogManager must be initialised before GetLogger is called.
                LogManager.Init(logConfigurationDirectory, logDirectory);
                _logger = LogManager.GetLogger(typeof(App));
            }
            // Runs even without an ini directory, so the product name and version are set in both
            // cases.
            InitializeLocalStateFromExeResource(executableDirectory);
        }

        /// <summary>
        /// Repeats the same two-name lookup to read the version resource. With no product file, the
        /// name stays null and the version becomes 0.0.0.0.
        /// </summary>
        private void InitializeLocalStateFromExeResource(string exeDir)
        {
            FileVersionInfo versionInfo = null;
            if(File.Exists(exeDir + "\\Bsp.exe")) {
                versionInfo = FileVersionInfo.GetVersionInfo(exeDir + "\\Bsp.exe");
            } else if(File.Exists(exeDir + "\\WeldavikViewer.exe")) {
                versionInfo = FileVersionInfo.GetVersionInfo(exeDir + "\\WeldavikViewer.exe");
            }
            if(versionInfo == null) {
                _logger?.Error("Error getting file version info from Bsp.exe or WeldavikViewer.exe");
            }
            _installedProductName = versionInfo?.ProductName;
            _installedProductVersion = versionInfo != null ? new Version(versionInfo?.ProductVersion) : new Version("0.0.0.0");
        }

        /// <summary>
        /// Searches by file name without extension, then compares full paths case-insensitively, so
        /// a same-named executable from another folder does not match. Processes whose module
        /// cannot be read are logged and skipped, and the first match is returned.
        /// </summary>
        private Process GetRunningProcessByExePath(string exePath)
        {
            foreach(var process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(exePath))) {
                try {
                    if(process.MainModule.FileName.Equals(exePath, StringComparison.OrdinalIgnoreCase)) {
                        return process;
                    }
                } catch(Exception e) {
                    _logger?.Error($"Error accessing process {process.Id}: {e.Message}");
                }
            }
            return null;
        }

        // for testing purposes (see updater tests). we otherwise would not be able to get the ini path
        // e.g. "C:\\Users\\currentuser\\AppData\\Roaming\\BELRITRO\\ArchiCAD\\1 Standard";
        private static string GetIniFileLocation(CmdArgs cmdArgs)
        {
            // The relative file name resolves against the current working directory. The file
            // takes precedence over the command-line argument, and its whole content is returned
            // as the path.
            if (!File.Exists("MainIniFileLocation.txt")) {
                // also try to get the file location form the command line
                if(cmdArgs.boContains("iniFileLocation")) {
                    return cmdArgs.sGetValue("iniFileLocation");
                }
                return null;
            } else {
                // the fileLocation is always one level above the bin\Win64\Updater\ directory
                return File.ReadAllText("MainIniFileLocation.txt");
            }
        }

        /// <summary>
        /// Decorates another localization wrapper: each lookup replaces the %...% placeholders with
        /// the current App values at call time.
        /// </summary>
        private class LocalizationWithVariableReplacementWrapper : ILocalizationWrapper
        {
            private ILocalizationWrapper _localization;

            public LocalizationWithVariableReplacementWrapper(ILocalizationWrapper wrappedLocalization)
            {
                _localization = wrappedLocalization;
            }

            /// <summary>
            /// For example, 3725 seconds gives "01:03:45"; the hh specifier shows only the hours
            /// component, so 90000 seconds (one day and one hour) gives "01:00:00".
            /// </summary>
            private static string FormatTime(int totalSeconds) => TimeSpan.FromSeconds(totalSeconds).ToString(@"hh\:mm\:ss");

            public string Localize(string stringId)
            {
                // When the current application is not an App, app is null: the placeholders are
                // replaced with nothing, and the remaining time falls back to 36000 seconds, shown
                // as "10:00:00". Numbers are padded, so 42 MB shows as "  42".
                App app = App.Current as App;  //cast is necesseray, because we also have tests where this wrapper is being tested with other classes
                return _localization.Localize(stringId)
                         .Replace("%PRODUCT_NAME%", app?._installedProductName)
                         .Replace("%PRODUCT_VERSION%", app?._installedProductVersion.Major.ToString())
                         .Replace("%DOWNLOADED_MB%", app?._downloaded_MB.ToString().PadLeft(4, ' '))
                         .Replace("%DOWNLOAD_TOTAL_MB%", app?._download_total_MB.ToString().PadLeft(4, ' '))
                         .Replace("%DOWNLOAD_SPEED_MBPERSECOND%", app?._download_Speed_MBperSecond.ToString().PadLeft(3, ' '))
                         .Replace("%DOWNLOAD_TIME_REMAINING%", FormatTime (app?._download_Time_Remaining ?? 36000 /*10hours*/))
                         .Replace("%DOWNLOAD_URI%", app?._download_URI);
            }
        }

        #region LocalizationWrapper

        /// <summary>
        /// Initialize localization wrapper so it can be used both in views (UpdateViews) and controllers (UpdateController)
        /// </summary>
        private void InitializeLocalizationWrapper()
        {
            // Makes repeated calls harmless, since both the startup path and the property getter
            // call this method.
            if(_localizationWrapper != null) {
                return;
            }

            // Takes the directory of the entry assembly's directory, so Resources sits one level
            // above the updater's folder; for example, ...\bin\Updater\Updater.exe resolves to
            // ...\bin\Resources\Localization.
            var baseLocalizationWrapper = new LocalizationWrapper(Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)), @"Resources\Localization\TelreDex.localize"));

            _localizationWrapper = new LocalizationWithVariableReplacementWrapper(baseLocalizationWrapper);

            // Registers the wrapping instance so XAML views resolve their strings with the same
            // placeholder replacement.
            XamlLocalizer.RegisterWrapper("TelreDex", _localizationWrapper);
        }

        #endregion LocalizationWrapper
    }
}
