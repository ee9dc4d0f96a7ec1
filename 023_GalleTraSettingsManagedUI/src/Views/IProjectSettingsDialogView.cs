/*
 * Contract for the project dialog: the view raises GetGeoidFilename with the coordinate system and
 * version ids, and the reply comes back through SetGeoidFilename. ProjectSettingsModel carries the
 * chosen values.
 */
using GalleTraCommon.Views;
using GalleTraSettingsManagedUI.Models;

namespace GalleTraSettingsManagedUI.Views
{
    public delegate void GetGeoidFilenameHandler(string cosysId, string cosysVerId);
    public interface IProjectSettingsDialogView:IView
    {
        event OkClickedHandler Ok;
        event CancelClickedHandler Cancel;
        event GetGeoidFilenameHandler GetGeoidFilename;
        ProjectSettingsViewModel ProjectSettingsModel { get; }
        void ShowProjectSettings(StartViewModel viewModel);
        void SetGeoidFilename(string text);
    }
}
