/*
 * A user control that collects a new name through a watermarked text box with OK and Cancel
 * buttons beneath it, reporting the clicks through its Ok and Cancel events.
 */
using System.Windows.Forms;
using GalleTraCommon;

namespace GalleTraRegisterBoxManagedUI.Views
{
    /// <summary>
    /// Asks for the applayer's new name.
    /// </summary>
    public class RegisterRenameDialog : UserControl, IRegisterRenameDialogView
    {
        private readonly WaterMarkedTextBox nameTextBox;

        public RegisterRenameDialog(DrcResources drcResources)
        {
            nameTextBox = new WaterMarkedTextBox { Dock = DockStyle.Top, Name = "nameTextBox", WaterMarkText = drcResources.GetString(ResourceId.NewName), WaterMarkColor = System.Drawing.Color.Gray };
            var okButton = new Button { Dock = DockStyle.Top, Height = 35, Name = "okButton", Text = drcResources.GetString(ResourceId.Ok) };
            var cancelButton = new Button { Dock = DockStyle.Top, Height = 35, Name = "cancelButton", Text = drcResources.GetString(ResourceId.Cancel) };
            // Top-docked controls are laid out from the last one added, so adding them in reverse
            // order puts the text box on top, then OK, then Cancel.
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            Controls.Add(nameTextBox);
            // The text goes to subscribers as typed, even when it is empty.
            okButton.Click += (s, e) => Ok?.Invoke(nameTextBox.Text);
            cancelButton.Click += (s, e) => Cancel?.Invoke();
        }

        public UserControl Control => this;

        public event CancelClickedHandler Cancel;
        public event OkWithDataClickedHandler Ok;
    }
}
