/*
 * The project settings page: a coordinate system combo box, a version combo box filtered to that
 * system, and a read-only geoid file name. Changing either selection raises GetGeoidFilename with
 * both ids, and SetGeoidFilename puts a name into the box. The filling flag mutes those requests
 * while the page sets its own selections. ShowProjectSettings loads the start data, and versions
 * keeps the full list for later filtering.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GalleTraCommon;
using GalleTraCommon.JsonMessages;
using GalleTraCommon.Utils;
using GalleTraSettingsManagedUI.Models;

namespace GalleTraSettingsManagedUI.Views
{
    /// <summary>
    /// The project settings page: the coordinate system, its version, and the geoid file the host
    /// names for them.
    /// </summary>
    public class ProjectSettingsDialog : UserControl, IProjectSettingsDialogView
    {
        private readonly ComboBox coordinateSystemComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "coordinateSystemComboBox" };
        private readonly ComboBox coordinateSystemVerComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "coordinateSystemVerComboBox" };
        private readonly TextBox geoidFilenameTextBox = new TextBox { ReadOnly = true, Name = "geoidFilenameTextBox" };
        /// <summary>
        /// All versions of all systems from the start data; ShowVersions picks those of the chosen
        /// system.
        /// </summary>
        private JsonCoordinateSystemVer[] versions = new JsonCoordinateSystemVer[0];
        /// <summary>
        /// True while the page sets selections itself, so the change handlers do not raise
        /// GetGeoidFilename.
        /// </summary>
        private bool filling;

        public ProjectSettingsDialog(DrcResources resources)
        {
            var table = DialogLayout.Create(this);
            DialogLayout.AddRow(table, resources.GetString(DRC_STR.PROJECT_DLG_COORDINATE_SYSTEM), coordinateSystemComboBox);
            DialogLayout.AddRow(table, resources.GetString(DRC_STR.PROJECT_DLG_COORDINATE_SYSTEM_VER), coordinateSystemVerComboBox);
            DialogLayout.AddRow(table, resources.GetString(DRC_STR.PROJECT_DLG_GEOID_FILE), geoidFilenameTextBox);
            var okButton = new Button { Text = resources.GetString(DRC_STR.APP_OK), Name = "okButton" };
            var cancelButton = new Button { Text = resources.GetString(DRC_STR.APP_CANCEL), Name = "cancelButton" };
            DialogLayout.AddButtons(table, cancelButton, okButton);
            okButton.Click += (s, e) => Ok?.Invoke();
            cancelButton.Click += (s, e) => Cancel?.Invoke();
            // A new system rebuilds the version list with its first version chosen, then asks
            // once; ShowVersions mutes the version box's own change event, so no second request
            // goes out.
            coordinateSystemComboBox.SelectedIndexChanged += (s, e) => { ShowVersions(null); AskForGeoidFilename(); };
            coordinateSystemVerComboBox.SelectedIndexChanged += (s, e) => AskForGeoidFilename();
        }

        public UserControl Control => this;

        public event OkClickedHandler Ok;
        public event CancelClickedHandler Cancel;
        public event GetGeoidFilenameHandler GetGeoidFilename;

        /// <summary>
        /// Ids of the current selections, null where a box has none, and the geoid name as shown.
        /// </summary>
        public ProjectSettingsViewModel ProjectSettingsModel => new ProjectSettingsViewModel
        {
            CoordinateSystemId = SelectedId(coordinateSystemComboBox),
            CoordinateSystemVerId = SelectedId(coordinateSystemVerComboBox),
            GeoidFilename = geoidFilenameTextBox.Text
        };

        public void ShowProjectSettings(StartViewModel viewModel)
        {
            // Held for the whole load, so filling the page from the start data raises no request.
            filling = true;
            versions = viewModel.CoordinateSystemsVer ?? new JsonCoordinateSystemVer[0];
            var systems = (viewModel.CoordinateSystems ?? new JsonCoordinateSystem[0]).Select(c => new ValueLabelPair<string> { Value = c.id, Label = c.name }).ToArray();
            coordinateSystemComboBox.Items.Clear();
            coordinateSystemComboBox.Items.AddRange(systems);
            var selected = viewModel.CoordinateSystems?.FirstOrDefault(c => c.selected);
            // This raises SelectedIndexChanged, which lists versions with the first one chosen
            // while the request stays muted; the next line lists them again with the marked
            // version. With no system marked, nothing is selected.
            coordinateSystemComboBox.SelectedItem = systems.FirstOrDefault(s => s.Value == selected?.id);
            // The marked version is picked only if it belongs to the chosen system; otherwise that
            // system's first version is.
            ShowVersions(versions.FirstOrDefault(v => v.selected)?.id);
            geoidFilenameTextBox.Text = viewModel.GeoidFilename;
            filling = false;
        }

        public void SetGeoidFilename(string text)
        {
            geoidFilenameTextBox.Text = text;
        }

        /// <summary>
        /// Lists the versions of the chosen coordinate system and selects the one given, else the first.
        /// </summary>
        private void ShowVersions(string selectedId)
        {
            var cosysId = SelectedId(coordinateSystemComboBox);
            var items = versions.Where(v => v.cosysId == cosysId).Select(v => new ValueLabelPair<string> { Value = v.id, Label = v.name }).ToArray();
            // The flag is saved and restored instead of cleared, so a call made during
            // ShowProjectSettings stays muted after it.
            bool wasFilling = filling;
            filling = true;
            coordinateSystemVerComboBox.Items.Clear();
            coordinateSystemVerComboBox.Items.AddRange(items);
            // With no versions for the system, nothing is selected.
            coordinateSystemVerComboBox.SelectedItem = items.FirstOrDefault(i => i.Value == selectedId) ?? items.FirstOrDefault();
            filling = wasFilling;
        }

        private void AskForGeoidFilename()
        {
            // Either id may be null when its box has no selection; both are passed as they are.
            if (!filling)
                GetGeoidFilename?.Invoke(SelectedId(coordinateSystemComboBox), SelectedId(coordinateSystemVerComboBox));
        }

        private static string SelectedId(ComboBox comboBox)
        {
            // Null when nothing is selected.
            return (comboBox.SelectedItem as ValueLabelPair<string>)?.Value;
        }
    }
}
