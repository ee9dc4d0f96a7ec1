/*
 * Drives the settings box dialogs and turns user actions into JSON messages for the host callback.
 * StartUI parses the host's JSON into a StartViewModel, shows the main box, and fills the three
 * dialogs from it. Ok, Cancel and Restore Default Menu serialize a JsonMessage or JsonSettings
 * with Newtonsoft.Json and send it through callbackHandler.HandleEvent. A geoid filename request
 * goes out the same way, and the reply comes back through UpdateUI. The GPS test and COM port
 * autodetect run TestGps on background tasks that share one cancellation source. Their results are
 * marshalled back to the location dialog's UI thread.
 */
using GalleTraSettingsManagedUI.Models;
using GalleTraSettingsManagedUI.Views;
using GalleTraCommon.JsonMessages;
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;
using GalleTraCommon;
using System.Threading;
using System.Threading.Tasks;
using GalleTraExternalGpsProvider;

namespace GalleTraSettingsManagedUI.Presenters {
    public class SettingsBoxPresenter {
        private ITerManagedUICallback callbackHandler;
        private ISettingsBoxView mainView;
        private ILocationDialogView locationView;
        private IGeneralSettingsDialogView generalSettingsView;
        private IProjectSettingsDialogView projectSettingsView;
        private IGpsProviderFactory gpsProviderFactory;
        /// <summary>
        /// The GPS test and the autodetect share this source, and each start replaces it. A cancel
        /// therefore reaches only the most recently started operation, and cancelling before any
        /// start fails because the field is still null.
        /// </summary>
        private CancellationTokenSource TokenSource;
        private CancellationToken TestGPSCancelationToken;
        private CancellationToken AutodetectComPortCancelationToken;
        /// <summary>
        /// The constructor always overwrites this default with testGpsTimeLimit.
        /// </summary>
        private readonly int TIME_LIMIT = 15000;
        public SettingsBoxPresenter(ITerManagedUICallback callbackHandler, ISettingsBoxView settingsBox, ILocationDialogView locationDialogView, IGeneralSettingsDialogView generalSettingsDialogView, IGpsProviderFactory gpsProviderFactory, IProjectSettingsDialogView projectSettingsDialogView, int testGpsTimeLimit = 15000) {
            this.callbackHandler = callbackHandler;
            this.mainView = settingsBox;
            this.locationView = locationDialogView;
            this.generalSettingsView = generalSettingsDialogView;
            this.projectSettingsView = projectSettingsDialogView;
            this.gpsProviderFactory = gpsProviderFactory;
            this.TIME_LIMIT = testGpsTimeLimit;

            // All three dialogs share the same Ok and Cancel handlers, so any dialog's Ok sends
            // the settings from all three.
            locationView.Ok += new OkClickedHandler(settingsView_Ok);
            locationView.Cancel += new CancelClickedHandler(settingsView_Cancel);
            locationView.TestGPS += new TestGPSClickedHandler(locationView_TestGPS);
            locationView.AutodetectComPort += new AutodetectComPortClickedHandler(locationView_AutodetectComPort);
            locationView.CancelAutodetectComPort += new CancelGPSOperationClickedHandler(locationView_CancelAutodetectComPort);
            locationView.CancelTestGPS += new CancelGPSOperationClickedHandler(locationView_CancelTestGPS);

            generalSettingsView.Ok += new OkClickedHandler(settingsView_Ok);
            generalSettingsView.Cancel += new CancelClickedHandler(settingsView_Cancel);
            generalSettingsView.RestoreDefaultMenu += new RestoreDefaultMenuClickedHandler(generalSettingsView_RestoreDefaultMenu);

            projectSettingsView.Ok += new OkClickedHandler(settingsView_Ok);
            projectSettingsView.Cancel += new CancelClickedHandler(settingsView_Cancel);
            projectSettingsView.GetGeoidFilename += new GetGeoidFilenameHandler(settingsView_GetGeoidFilename);
        }

        public void StartUI(string data) {
            // With null or empty data nothing is shown, and UpdateUI later still needs a valid
            // presenter.
            if(String.IsNullOrEmpty(data)) return;

            var startViewModel = new StartViewModel(data);

            // The main box is started first and the dialogs are attached to it before each one is
            // filled from the same model.
            mainView.StartSettingsBox(startViewModel);
            mainView.ShowLocationDialog(locationView);
            mainView.ShowGeneralSettingsDialog(generalSettingsView);
            mainView.ShowProjectSettingsDialog(projectSettingsView);

            locationView.ShowLocationSettings(startViewModel);
            generalSettingsView.ShowGeneralSettings(startViewModel);
            projectSettingsView.ShowProjectSettings(startViewModel);
        }

        public void StopUI() {
            mainView.StopSettingsBox();
        }

        public void UpdateUI(string data) {
             var startViewModel = new StartViewModel(data);
             // Only the geoid filename is taken from the update data. It is the host's answer to
             // settingsView_GetGeoidFilename.
             projectSettingsView.SetGeoidFilename(startViewModel.GeoidFilename);
        }

        void locationView_TestGPS(string comPort, string baudRate, double poleHeight) {
            TokenSource = new CancellationTokenSource();
            TestGPSCancelationToken = TokenSource.Token;

            // The task gets the token as well, so a cancel that arrives before the task starts
            // leaves it Canceled without TestGps ever running.
            var task = new Task<bool>(() => TestGps(comPort, baudRate, TestGPSCancelationToken), TestGPSCancelationToken);

            task.ContinueWith((x) => {
                bool gpsStatus;
                try {
                    // If TestGps threw, Result raises an AggregateException, and that is reported
                    // as a failed test.
                    gpsStatus = x.Result;
                }
                catch(Exception)
                {
                    gpsStatus = false;
                }

                // Continuations run on a thread-pool thread, so the view is updated through Invoke
                // when the call is off its UI thread.
                if (locationView.Control.InvokeRequired)
                    locationView.Control.Invoke(new Action(() => { locationView.ShowGpsStatus("GPS " + comPort, gpsStatus); }));
                else
                    locationView.ShowGpsStatus("GPS " + comPort, gpsStatus);
            }, TaskContinuationOptions.NotOnCanceled);

            // A cancellation that ends in TestGps's ThrowIfCancellationRequested with this same
            // token also marks the task Canceled, so this branch runs rather than the status
            // branch.
            task.ContinueWith((x) => {
                if (locationView.Control.InvokeRequired)
                    locationView.Control.Invoke(new Action(() => { locationView.ShowTestGPSCanceled(); }));
                else
                    locationView.ShowTestGPSCanceled();
            }, TaskContinuationOptions.OnlyOnCanceled);

            task.Start();
            
        }

        void locationView_CancelTestGPS() {
            TokenSource.Cancel();
        }

        /// <summary>
        /// The provider is polled every 100 ms until it reports active, the time limit is reached,
        /// or cancellation is requested. For example, with TIME_LIMIT 15000 the loop ends after 150
        /// polls if the provider never becomes active. Any exception from creating, polling or
        /// disposing the provider yields false.
        /// </summary>
        bool TestGps(string comPort, string baudRate, CancellationToken ct) {
            IGpsProvider gpsProvider = null;
            try {
                gpsProvider = gpsProviderFactory.GetGpsProvider(comPort, baudRate);
                int timeElapsed = 0;

                while (!gpsProvider.IsActive && timeElapsed < TIME_LIMIT && !ct.IsCancellationRequested) {
                    timeElapsed += 100;
                    Thread.Sleep(100);
                }

                gpsProvider.Dispose();
            } catch(Exception) {
                return false;
            }

            // This runs only on the path without exceptions. It turns a cancelled wait into an
            // OperationCanceledException instead of a false result.
            ct.ThrowIfCancellationRequested();

            return gpsProvider.IsActive;
        }

        void locationView_AutodetectComPort(string[] availablePorts) {
            TokenSource = new CancellationTokenSource();
            AutodetectComPortCancelationToken = TokenSource.Token;

            // Every port is preset to false, so the final dictionary lists each port even if its
            // test failed or was cancelled. Duplicate port names share one key.
            var results = new ConcurrentDictionary<string, bool>();

            foreach(string comPort in availablePorts) {
                results[comPort] = false;
            }

            var tasks = new List<Task>();

            foreach (var comPort in availablePorts) {
                // Each task tests one port at the fixed 4800 baud, and all ports are tested in
                // parallel. The token field is read when the task body runs.
                var task = new Task(() => {
                    results[comPort] = TestGps(comPort, "4800", AutodetectComPortCancelationToken);
                });
                tasks.Add(task);
            }

            foreach (var task in tasks) {
                task.Start();
            }

            // These tasks are created without a token, so a cancelled TestGps faults its task.
            // WhenAll then does not run to completion, and this branch reports the cancel. Each
            // WhenAll call builds its own task, and only one of the two branches runs.
            Task.WhenAll(tasks).ContinueWith((_) => {
                if (locationView.Control.InvokeRequired)
                    locationView.Control.Invoke(new Action(() => { locationView.ShowAutodetectComPortCanceled(); }));
                else
                    locationView.ShowAutodetectComPortCanceled();
            }, TaskContinuationOptions.NotOnRanToCompletion);

            // With an empty port array, WhenAll completes at once and an empty dictionary is
            // shown.
            Task.WhenAll(tasks).ContinueWith((_) => {
                if (locationView.Control.InvokeRequired)
                    locationView.Control.Invoke(new Action(() => { locationView.ShowAutodetectStatus(results.ToDictionary(kvp => kvp.Key, kvp => kvp.Value)); }));
                else
                    locationView.ShowAutodetectStatus(results.ToDictionary(kvp => kvp.Key, kvp => kvp.Value));
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        void locationView_CancelAutodetectComPort() {
            TokenSource.Cancel();
        }

        void settingsView_Cancel() {
            // Cancel notifies the host before the settings box is closed.
            var jsonMessage = new JsonMessage() { component = "SettingsBox", messageType = SettingsBoxMessageType.Cancel.ToString() };
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(jsonMessage);
            callbackHandler.HandleEvent(json);
            mainView.StopSettingsBox();
        }

        void settingsView_Ok() {
            var locationModel = locationView.LocationSettingsModel;
            var generalModel = generalSettingsView.GeneralSettingsModel;
            var projectModel = projectSettingsView.ProjectSettingsModel;
            // If any dialog has no model, nothing is sent and the box stays open. Unlike Cancel,
            // Ok never closes the box itself.
            if (locationModel == null || generalModel == null || projectModel == null) return;

            var jsonMsg = new JsonSettings() {
                component = "SettingsBox",
                messageType = SettingsBoxMessageType.OK.ToString(),
                locationDeviceType = locationModel.LocationDeviceType.ToString(),
                comPort = locationModel.ComPort,
                baudRate = Convert.ToUInt32(locationModel.BaudRate),
                extentX = generalModel.ExtentX,
                extentY = generalModel.ExtentY,
                applicationLanguageId = generalModel.ApplicationLanguageId,
                marketLanguageId = generalModel.MarketLanguageId,
                cosysId = projectModel.CoordinateSystemId,
                cosysVerId = projectModel.CoordinateSystemVerId,
                geoidFilename = projectModel.GeoidFilename,
                adjustPoleHeight = locationModel.AdjustPoleHeight,
                poleHeight = locationModel.PoleHeight,
                rubberbandMaxDist = locationModel.RubberbandMaxDist,
                rubberbandAlwaysOn = locationModel.RubberbandAlwaysOn,
                formWidthPercentageSetting = generalModel.FormWidthPercentage,
                geoidAdjustmentMode = locationModel.GeoidAdjustmentMode.ToString()
            };
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(jsonMsg);
            callbackHandler.HandleEvent(json);
        }

        void settingsView_GetGeoidFilename(string cosysId, string cosysVerId) {
            // Only the coordinate system ids are filled in. The host answers through UpdateUI with
            // the matching filename.
            var jsonMsg = new JsonSettings() {
                component = "SettingsBox",
                messageType = SettingsBoxMessageType.GeoidFilename.ToString(),
                cosysId = cosysId,
                cosysVerId = cosysVerId
            };
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(jsonMsg);
            callbackHandler.HandleEvent(json);
        }

        void generalSettingsView_RestoreDefaultMenu() {
            // Restoring defaults sends its own message type and then closes the settings box, just
            // as Cancel does.
            var jsonMessage = new JsonMessage() { component = "SettingsBox", messageType = SettingsBoxMessageType.RestoreDefaultSettings.ToString() };
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(jsonMessage);
            callbackHandler.HandleEvent(json);
            mainView.StopSettingsBox();
        }
    }
}
