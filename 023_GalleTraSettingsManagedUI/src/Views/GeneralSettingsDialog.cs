/*
 * The general settings page: it lays out its rows with DialogLayout, fills its combo boxes from
 * the start data and reports the chosen ids back. A caller runs ShowGeneralSettings with a
 * StartViewModel, then reads GeneralSettingsModel, which is rebuilt from the controls on each
 * read; the page keeps no other state. The three buttons only raise the Ok, Cancel and
 * RestoreDefaultMenu events and do nothing else.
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
    /// The general settings page: languages, extent, the window's width, and restoring the default
    /// menus.
    /// </summary>
    public class GeneralSettingsDialog : UserControl, IGeneralSettingsDialogView
    {
        private readonly ComboBox applicationLanguageComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "applicationLanguageComboBox" };
        private readonly ComboBox marketLanguageComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "marketLanguageComboBox" };
        private readonly ComboBox extentComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "extentComboBox" };
        /// <summary>
        /// Setting Value outside 10 to 100 would throw, which is why ShowGeneralSettings clamps the
        /// incoming value.
        /// </summary>
        private readonly NumericUpDown formWidthUpDown = new NumericUpDown { Minimum = 10, Maximum = 100, Name = "formWidthUpDown" };

        public GeneralSettingsDialog(DrcResources resources)
        {
            var table = DialogLayout.Create(this);
            DialogLayout.AddRow(table, resources.GetString(DRC_STR.GENERAL_DLG_APPLICATION_LANGUAGE), applicationLanguageComboBox);
            DialogLayout.AddRow(table, resources.GetString(DRC_STR.GENERAL_DLG_MARKET_LANGUAGE), marketLanguageComboBox);
            DialogLayout.AddRow(table, resources.GetString(DRC_STR.GENERAL_DLG_EXTENT), extentComboBox);
            DialogLayout.AddRow(table, resources.GetString(DRC_STR.GENERAL_DLG_FORM_WIDTH), formWidthUpDown);
            var restoreButton = new Button { Text = resources.GetString(DRC_STR.GENERAL_DLG_RESTORE_DEFAULT_MENUS), Name = "restoreButton" };
            var okButton = new Button { Text = resources.GetString(DRC_STR.APP_OK), Name = "okButton" };
            var cancelButton = new Button { Text = resources.GetString(DRC_STR.APP_CANCEL), Name = "cancelButton" };
            // With right-to-left flow this order puts Cancel at the right, OK left of it and the
            // restore button leftmost.
            DialogLayout.AddButtons(table, cancelButton, okButton, restoreButton);
            // The null-conditional call skips the event when no handler is attached.
            restoreButton.Click += (s, e) => RestoreDefaultMenu?.Invoke();
            okButton.Click += (s, e) => Ok?.Invoke();
            cancelButton.Click += (s, e) => Cancel?.Invoke();
        }

        public UserControl Control => this;

        public event OkClickedHandler Ok;
        public event CancelClickedHandler Cancel;
        public event RestoreDefaultMenuClickedHandler RestoreDefaultMenu;

        /// <summary>
        /// A new model on each read: a combo box without a selection yields id 0, and no chosen
        /// extent gives 0 for both x and y, while an extent shown as 800 x 600 gives ExtentX 800
        /// and ExtentY 600.
        /// </summary>
        public GeneralSettingsViewModel GeneralSettingsModel => new GeneralSettingsViewModel
        {
            ApplicationLanguageId = (applicationLanguageComboBox.SelectedItem as ValueLabelPair<JsonLanguage>)?.Value.id ?? 0,
            MarketLanguageId = (marketLanguageComboBox.SelectedItem as ValueLabelPair<JsonLanguage>)?.Value.id ?? 0,
            ExtentX = (extentComboBox.SelectedItem as ValueLabelPair<JsonExtent>)?.Value.x ?? 0,
            ExtentY = (extentComboBox.SelectedItem as ValueLabelPair<JsonExtent>)?.Value.y ?? 0,
            FormWidthPercentage = (int)formWidthUpDown.Value
        };

        public void ShowGeneralSettings(StartViewModel viewModel)
        {
            Fill(applicationLanguageComboBox, viewModel.ApplicationLanguages, l => l.name, l => l.selected);
            Fill(marketLanguageComboBox, viewModel.MarketLanguages, l => l.name, l => l.selected);
            // Extents are labeled as width x height, e.g. 800 x 600.
            Fill(extentComboBox, viewModel.Extents, x => x.x + " x " + x.y, x => x.selected);
            // Clamped into the up-down's range, so 5 becomes 10 and 150 becomes 100.
            formWidthUpDown.Value = Math.Max(formWidthUpDown.Minimum, Math.Min(formWidthUpDown.Maximum, viewModel.FormWidthPercentage));
        }

        /// <summary>
        /// A null list gives an empty combo box; items are replaced, and the first entry marked
        /// selected is chosen, or none when no entry is marked.
        /// </summary>
        private static void Fill<T>(ComboBox comboBox, T[] choices, Func<T, string> label, Func<T, bool> selected)
        {
            var items = (choices ?? new T[0]).Select(c => new ValueLabelPair<T> { Value = c, Label = label(c) }).ToArray();
            comboBox.Items.Clear();
            comboBox.Items.AddRange(items);
            comboBox.SelectedItem = items.FirstOrDefault(i => selected(i.Value));
        }
    }
}
