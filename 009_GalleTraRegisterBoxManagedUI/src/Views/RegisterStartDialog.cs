/*
 * A user control that offers a menu of six buttons: rename, make a point, line or polygon, take a
 * picture, and cancel. Each Click handler only raises a matching parameterless event, so the
 * listener decides what happens. The constructor loads the button labels from the resources
 * object, and SetStartData shows the picture button only when both location and camera are
 * available.
 */
using System;
using System.Windows.Forms;
using GalleTraCommon;
using GalleTraRegisterBoxManagedUI.Models;

namespace GalleTraRegisterBoxManagedUI.Views
{
    public partial class RegisterStartDialog : UserControl, IRegisterStartDialogView, GalleTraCommon.Views.IView
    {
        private DrcResources resources;

        public RegisterStartDialog(DrcResources drcResources)
        {
            InitializeComponent();
            this.resources = drcResources;
            // This must run after InitializeComponent, which creates the buttons, and after
            // resources is assigned, because SetLabels reads both.
            SetLabels();
        }

        public UserControl Control => this;

        public event RenameClickedHandler Rename;
        public event CancelClickedHandler Cancel;
        public event TakePictureClickedHandler TakeNewPicture;
        /// <summary>
        /// MakePoint, MakeLine and MakePolygon share one delegate type, so the listener can tell
        /// the geometry kind only by which event it subscribed to.
        /// </summary>
        public event MakeGeometryClickedHandler MakePoint;
        public event MakeGeometryClickedHandler MakeLine;
        public event MakeGeometryClickedHandler MakePolygon;

        void SetLabels()
        {
            this.renameApplayerButton.Text = this.resources.GetString(1323u);
            this.makePointButton.Text = this.resources.GetString(1302u);
            this.takePictureButton.Text = this.resources.GetString(1304u);
            this.cancelButton.Text = this.resources.GetString(ResourceId.Cancel);
            this.makeLineButton.Text = this.resources.GetString(1301u);
            this.makePolygonButton.Text = this.resources.GetString(1303u);
        }

        public void SetStartData(StartViewModel viewModel)
        {
            // Both flags must be true; for example, a camera with no location still hides the
            // picture button.
            UpdateTakingPictureAvailability(viewModel.LocationAvailable && viewModel.CameraAvailable);
        }

        private void renameApplayerButton_Click(object sender, EventArgs e)
        {
            // The null check skips the call when nobody has subscribed, so a click then does
            // nothing instead of throwing.
            if (this.Rename != null)
            {
                this.Rename();
            }
        }

        private void makePointButton_Click(object sender, EventArgs e)
        {
            if (this.MakePoint != null)
            {
                this.MakePoint();
            }
        }

        private void makeLineButton_Click(object sender, EventArgs e)
        {
            if (this.MakeLine != null)
            {
                this.MakeLine();
            }
        }

        private void makePolygonButton_Click(object sender, EventArgs e)
        {
            if (this.MakePolygon != null)
            {
                this.MakePolygon();
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            if (this.Cancel != null)
            {
                this.Cancel();
            }
        }

        private void takePictureButton_Click(object sender, EventArgs e)
        {
            if (this.TakeNewPicture != null)
            {
                this.TakeNewPicture();
            }
        }

        public void UpdateTakingPictureAvailability(bool isTakingNewPictureAvailable)
        {
            // This is public, so the view can be switched again after SetStartData whenever
            // availability changes.
            if (isTakingNewPictureAvailable)
                takePictureButton.Show();
            else
                takePictureButton.Hide();
        }
    }
}
