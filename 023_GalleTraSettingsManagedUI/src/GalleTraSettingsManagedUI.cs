/*
 * Sets up the settings user interface for a host that calls it through ITerManagedUI. StartUI
 * wraps the native resource handle, builds the main settings box and its location, general and
 * project dialogs, and hands them to a SettingsBoxPresenter along with a COM-port GPS provider
 * factory. StopUI and UpdateUI forward to the presenter that StartUI created, so StartUI has to
 * run first.
 */
namespace GalleTraSettingsManagedUI {
    using global::GalleTraSettingsManagedUI.Models;
    using global::GalleTraSettingsManagedUI.Views;
    using GalleTraCommon.JsonMessages;
    using System;
    using System.Windows.Forms;
    using GalleTraCommon;
    public class GalleTraSettingsManagedUI:ITerManagedUI {
        ITerManagedUICallback callbackHandler;
        Presenters.SettingsBoxPresenter presenter;

        public void StartUI(ITerManagedUICallback callbackHandler, string data, IntPtr resources, ITerCameraProvider cameraProvider) {
            try {
                Application.EnableVisualStyles();
                this.callbackHandler = callbackHandler;
                var drcResources = new DrcResources(resources);
                var startView = new SettingsBoxView(drcResources);
                var locationView = new LocationDialog(drcResources);
                var generalView = new GeneralSettingsDialog(drcResources);
                var projectView = new ProjectSettingsDialog(drcResources);

                var gpsProviderFactory = new GalleTraExternalGpsProvider.ComGpsProviderFactory();
                // The 15000 is the GPS test time limit in milliseconds. TestGps polls in 100 ms
                // steps, so one test gives up after at most 150 polls.
                presenter = new Presenters.SettingsBoxPresenter(callbackHandler, startView, locationView, generalView, gpsProviderFactory, projectView, 15000);
                presenter.StartUI(data);
            } catch(Exception) {}
        }

        public void StopUI() {
            try {
                // Any exception is swallowed here, including the one raised when StartUI failed
                // before the presenter was assigned.
                presenter.StopUI();
            } catch(Exception) {}
        }

        public void UpdateUI(string data) {
            // Unlike StartUI and StopUI, this call has no try/catch, so any exception from the
            // presenter reaches the host.
            presenter.UpdateUI(data);
        }
    }
}
