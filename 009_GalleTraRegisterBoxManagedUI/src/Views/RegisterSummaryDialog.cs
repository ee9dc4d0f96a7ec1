/*
 * A user control that completes a registration: the user picks a registration type and an optional
 * contract post, writes a comment, views the geometry, and then stores or cancels.
 * ShowGeometryInfo fills both combo boxes and the geometry list from a view model. Later,
 * GeometryModel reads the selections back into a JsonStoreGeometry, or shows an error and returns
 * null. The contract post combo narrows its items as the user types and keeps the full list cached
 * in its Tag. The Store, Cancel and AddAPicture events carry no data, so listeners read the input
 * through GeometryModel.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GalleTraCommon;
using GalleTraCommon.Controls;
using GalleTraCommon.JsonMessages;
using GalleTraCommon.TerObjects;
using GalleTraCommon.Utils;
using GalleTraRegisterBoxManagedUI.Models;

namespace GalleTraRegisterBoxManagedUI.Views
{
    public partial class RegisterSummaryDialog : UserControl, IRegisterSummaryDialogView, GalleTraCommon.Views.IView
    {
        private DrcResources resources;
        /// <summary>
        /// This is created in code rather than in the designer, and the constructor docks it to
        /// fill the geometry group box.
        /// </summary>
        private GalleTraCommon.TerObjects.TerObjectListView terObjectListView;
        /// <summary>
        /// Holding the decorators in fields keeps them reachable for as long as this control lives.
        /// </summary>
        private TouchTextBoxDecorator touchCommentTextBox;
        private TouchComboBoxDecorator touchContractPostDecorator;

        public RegisterSummaryDialog(DrcResources drcResources)
        {
            InitializeComponent();
            this.resources = drcResources;
            this.terObjectListView = new GalleTraCommon.TerObjects.TerObjectListView(drcResources);
            this.geometryGroupBox.Controls.Add(this.terObjectListView);
            this.terObjectListView.Dock = DockStyle.Fill;
            this.terObjectListView.Name = "terObjectListView";
            this.terObjectListView.Location = new System.Drawing.Point(0, 0);
            this.touchCommentTextBox = new TouchTextBoxDecorator(this.commentTextBox);
            this.touchContractPostDecorator = new TouchComboBoxDecorator(this.contractPostComboBox);
            SetLabels();
        }

        public event CancelClickedHandler Cancel;
        public event StoreClickedHandler Store;
        public event TakePictureClickedHandler AddAPicture;

        public UserControl Control => this;

        private void SetLabels()
        {
            this.cancelButton.Text = this.resources.GetString(ResourceId.Cancel);
            this.storeButton.Text = this.resources.GetString(ResourceId.Store);
            this.addPictureButton.Text = this.resources.GetString(1313u);
            this.commentTextBox.WaterMarkText = this.resources.GetString(1314u);
            this.geometryGroupBox.Text = this.resources.GetString(1315u);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            TouchKeyboard.DisableVirtualKeyboard();
            // Yes raises Store, No raises Cancel and discards the input, and Cancel closes the
            // question and leaves the dialog open with its input intact.
            switch (MessageBox.Show(this.resources.GetString(1321u), "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    if (this.Store != null)
                        this.Store();
                    break;
                case DialogResult.No:
                    if (this.Cancel != null)
                        this.Cancel();
                    break;
                case DialogResult.Cancel:
                    break;
            }
        }

        private void storeButton_Click(object sender, EventArgs e)
        {
            TouchKeyboard.DisableVirtualKeyboard();
            if (this.Store != null)
                this.Store();
        }

        private void addPictureButton_Click(object sender, EventArgs e)
        {
            if (this.AddAPicture != null)
                this.AddAPicture();
        }

        public void ShowGeometryInfo(GeometryInfoViewModel viewModel)
        {
            if (viewModel == null)
                return;

            // Each option keeps its raw value as Value and shows a recoded Label. Setting
            // DataSource replaces any list bound before.
            this.typeRegistrationComboBox.DataSource = viewModel.typesOfRegistration.Select(x => new ValueLabelPair<string>() { Value = x.value, Label = StringEncoding.Recode(x.value) })
                .ToArray();
            this.contractPostComboBox.Items.Clear();
            // This blank first item means "no contract post". If it is selected, the cast to
            // ValueLabelPair gives null, so GeometryModel sends an empty contractPostId.
            this.contractPostComboBox.Items.Add("");
            this.contractPostComboBox.Items.AddRange(
                viewModel.contractPostIds
                .Select(x => new ValueLabelPair<string>() { Value = x.value, Label = StringEncoding.Recode(x.value) })
                .ToArray());
            this.terObjectListView.ShowSummaryTerObject(viewModel.terObject);
        }

        public JsonStoreGeometry GeometryModel
        {
            get
            {
                // Text with no SelectedItem means no list entry was chosen. The getter then
                // reports an error and returns null, so callers must handle null.
                if (this.contractPostComboBox.SelectedItem == null && !string.IsNullOrEmpty(this.contractPostComboBox.Text))
                {
                    MessageBox.Show(Form.ActiveForm, 
                        this.resources.GetString(1322u), "", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
                // A missing type selection gives an empty typeOfRegistration, and the comment is
                // passed as typed, possibly empty.
                return new JsonStoreGeometry()
                {
                    contractPostId = contractPostComboBox.SelectedItem != null ? (contractPostComboBox.SelectedItem as ValueLabelPair<string>)?.Value ?? "" : "",
                    typeOfRegistration = typeRegistrationComboBox.SelectedItem != null ? (typeRegistrationComboBox.SelectedItem as ValueLabelPair<string>).Value : "",
                    comment = this.commentTextBox.Text
                };
            }
        }

        public void UpdateTakingPictureAvailability(bool cameraAvailable)
        {
            if (cameraAvailable)
                this.addPictureButton.Show();
            else
                this.addPictureButton.Hide();
        }

        /// <summary>
        /// Every key press filters the list again before the character reaches the combo box.
        /// </summary>
        private void contractPostComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!this.ComboKeyPressed(e.KeyChar))
                e.Handled = true;
        }

        private void contractPostComboBox_TextChanged(object sender, EventArgs e)
        {
            // Clearing the text runs the filter with empty search text, which brings back the
            // whole cached list.
            if (this.contractPostComboBox.Text.Length == 0)
                this.ComboKeyPressed();
        }

        private bool ComboKeyPressed(char? newChar = null)
        {
            // The drop-down opens so the user sees the filtered matches while typing.
            this.contractPostComboBox.DroppedDown = true;
            object[] comboBoxItems = this.contractPostComboBox.Tag as object[];
            // On first use the current items are copied into Tag. That copy stays the full list
            // that every later filter searches, so narrowing the visible items never loses
            // entries.
            if (comboBoxItems == null)
            {
                comboBoxItems = new object[this.contractPostComboBox.Items.Count];
                this.contractPostComboBox.Items.CopyTo(comboBoxItems, 0);
                this.contractPostComboBox.Tag = comboBoxItems;
            }
            // A key press comes before the text changes, so the typed character is added to the
            // search; control keys such as backspace are not.
            string searchText = (this.contractPostComboBox.Text + (newChar.HasValue && !char.IsControl(newChar.Value) ? newChar.ToString() : string.Empty)).ToLower();
            var filteredItems = comboBoxItems.AsEnumerable();
            if (searchText.Length > 0)
            {
                // The match is a case-insensitive substring test on ToString(); for example,
                // search text "ab" keeps an item whose text is "XABY".
                filteredItems = comboBoxItems.Where<object>(item => item.ToString().ToLower().Contains(searchText));
                // When nothing matches, a single blank item is shown instead of an empty list.
                if (!filteredItems.Any())
                    filteredItems = new object[] { "" };
            }
            // The visible items are removed from the front one by one and then refilled with the
            // filtered set, while the cached Tag array stays unchanged.
            while (this.contractPostComboBox.Items.Count > 0)
                this.contractPostComboBox.Items.RemoveAt(0);
            this.contractPostComboBox.Items.AddRange(filteredItems.ToArray());

            return true;
        }
    }
}
