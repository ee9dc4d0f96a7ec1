/*
 * Hosts the register workflow in a form with a register tab and an attachments tab. Each
 * Show*Dialog call first clears the current content, then docks the given view's control to fill a
 * tab. The start, rename, geometry and summary dialogs all go into the register tab, and clearing
 * for them also removes the attachments tab from the tab strip. The attachments tab comes back
 * only when ShowAttachmentsDialog runs. Tab captions come from the injected resources rather than
 * the designer placeholders.
 */
using System.Drawing;
using System.Windows.Forms;
using GalleTraCommon;
using GalleTraRegisterBoxManagedUI.Models;

namespace GalleTraRegisterBoxManagedUI.Views
{
    public class RegisterBoxView : TerrainForm, IRegisterBoxView
    {
        private readonly DrcResources resources;
        private System.ComponentModel.IContainer components;
        private TabControl tabs;
        private TabPage registerTab;
        private TabPage attachmentsTab;

        public RegisterBoxView(DrcResources drcResources)
        {
            InitializeComponent();
            // resources must be assigned before SetLabels, which reads it, and SetLabels must run
            // after InitializeComponent has created the tab pages.
            resources = drcResources;
            SetLabels();
        }

        private void SetLabels()
        {
            registerTab.Text = resources.GetString(ResourceId.Register);
            attachmentsTab.Text = resources.GetString(ResourceId.Attachments);
        }

        public void StartRegisterBox(StartViewModel viewModel)
        {
            AttachToParentWindow(viewModel.ParentWindowUpperLeft, viewModel.ParrentWindowBottomRight, viewModel.FormWidthPercentage);
        }

        public void ShowStartDialog(IRegisterStartDialogView view)
        {
            // Because ClearView also removes the attachments page, any attachments view disappears
            // from the strip whenever the register tab changes dialog.
            ClearView();
            view.Control.Dock = DockStyle.Fill;
            registerTab.Controls.Add(view.Control);
        }

        public void ShowRenameDialog(IRegisterRenameDialogView view)
        {
            ClearView();
            view.Control.Dock = DockStyle.Fill;
            registerTab.Controls.Add(view.Control);
        }

        public void ShowGeometryDialog(IRegisterGeometryDialogView view)
        {
            ClearView();
            view.Control.Dock = DockStyle.Fill;
            registerTab.Controls.Add(view.Control);
        }

        public void ShowAttachmentsDialog(IRegisterAttachmentsDialogView view)
        {
            ClearAttachmentTab();
            view.Control.Dock = DockStyle.Fill;
            if (!tabs.TabPages.Contains(attachmentsTab))
            {
                // ClearAttachmentTab has just removed the page, so it is re-added as the last tab
                // in the strip.
                tabs.TabPages.Add(attachmentsTab);
            }
            attachmentsTab.Controls.Add(view.Control);
        }

        public void StopRegisterBox()
        {
            Close();
        }

        public void ShowSummaryDialog(IRegisterSummaryDialogView view)
        {
            ClearView();
            view.Control.Dock = DockStyle.Fill;
            registerTab.Controls.Add(view.Control);
        }

        public void UpdateNumberOfAttachments(int numberOfAttachments)
        {
            // The caption is rebuilt from the resource string on every call, so counts never
            // accumulate; for example, 3 gives the attachments caption followed by " (3)".
            attachmentsTab.Text = resources.GetString(ResourceId.Attachments) + " (" + numberOfAttachments + ")";
        }

        private void ClearView()
        {
            ClearAttachmentTab();
            registerTab.Controls.Clear();
        }

        private void ClearAttachmentTab()
        {
            tabs.TabPages.Remove(attachmentsTab);
            // Controls.Clear detaches the hosted view's control without disposing it.
            attachmentsTab.Controls.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tabs = new TabControl();
            this.registerTab = new TabPage();
            this.attachmentsTab = new TabPage();
            this.tabs.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabs
            // 
            this.tabs.Controls.Add(this.registerTab);
            this.tabs.Controls.Add(this.attachmentsTab);
            this.tabs.Dock = DockStyle.Fill;
            this.tabs.Location = new Point(0, 0);
            this.tabs.Name = "tabs";
            this.tabs.SelectedIndex = 0;
            this.tabs.Size = new Size(771, 954);
            this.tabs.TabIndex = 0;
            // 
            // registerTab
            // 
            this.registerTab.BackColor = SystemColors.Control;
            this.registerTab.Location = new Point(4, 29);
            this.registerTab.Name = "registerTab";
            this.registerTab.Padding = new Padding(3, 3, 3, 3);
            this.registerTab.Size = new Size(763, 921);
            this.registerTab.TabIndex = 0;
            this.registerTab.Text = "#Register";
            // 
            // attachmentsTab
            // 
            this.attachmentsTab.BackColor = SystemColors.Control;
            this.attachmentsTab.Location = new Point(4, 29);
            this.attachmentsTab.Name = "attachmentsTab";
            this.attachmentsTab.Padding = new Padding(3, 3, 3, 3);
            this.attachmentsTab.Size = new Size(442, 514);
            this.attachmentsTab.TabIndex = 1;
            this.attachmentsTab.Text = "#Attachments";
            // 
            // RegisterBoxView
            // 
            this.AutoScaleDimensions = new SizeF(9F, 20F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(771, 954);
            this.Controls.Add(this.tabs);
            this.Location = new Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegisterBoxView";
            this.Text = "RegisterBoxView";
            this.tabs.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        float IRegisterBoxView.Dpi
        {
            // Exposes the form's own Dpi value through the interface.
            get { return Dpi; }
        }
    }
}
