/*
 * Contract for the general settings dialog: the caller passes the starting data to
 * ShowGeneralSettings, then listens for Ok, Cancel or RestoreDefaultMenu and reads
 * GeneralSettingsModel.
 */
using GalleTraCommon.Views;
using GalleTraSettingsManagedUI.Models;

namespace GalleTraSettingsManagedUI.Views

{
    /// <summary>
    /// The location and project dialog views also use this delegate and CancelClickedHandler for
    /// their Ok and Cancel events.
    /// </summary>
    public delegate void OkClickedHandler();
    public delegate void CancelClickedHandler();
    public delegate void RestoreDefaultMenuClickedHandler();
    public interface IGeneralSettingsDialogView : IView
    {
        event OkClickedHandler Ok;
        event CancelClickedHandler Cancel;
        event RestoreDefaultMenuClickedHandler RestoreDefaultMenu;
        GeneralSettingsViewModel GeneralSettingsModel {get;}
        void ShowGeneralSettings(StartViewModel viewModel);
    }
}
