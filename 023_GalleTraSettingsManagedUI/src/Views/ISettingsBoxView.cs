/*
 * Top-level settings box contract: start it with the parsed starting data, show any of the three
 * dialog views in it, and stop it.
 */
using GalleTraSettingsManagedUI.Models;

namespace GalleTraSettingsManagedUI.Views
{
    public interface ISettingsBoxView
    {
        void StartSettingsBox(StartViewModel viewModel);
        void StopSettingsBox();
        void ShowLocationDialog(ILocationDialogView view);
        void ShowGeneralSettingsDialog(IGeneralSettingsDialogView view);
        void ShowProjectSettingsDialog(IProjectSettingsDialogView view);
    }
}
