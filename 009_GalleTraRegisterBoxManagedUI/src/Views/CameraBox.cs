/*
 * Shows the host camera's live picture in a window that is hidden between uses and shown again for
 * each photo. StartCameraBox sizes the window for the screen dpi, clears the comment, starts
 * camera 0 with this box as the provider's callback and shows it. The provider then calls
 * HandleFrame and HandleError on its own thread, and both are passed to the window's thread
 * through BeginInvoke. Save, Cancel and closing by the user all go through Finish, which stops the
 * camera and hides the box before raising the event to the presenter.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GalleTraCommon;

namespace GalleTraRegisterBoxManagedUI.Views
{
    /// <summary>
    /// A window with the host camera's live picture: Save hands the picture shown and the comment to
    /// the presenter, Next camera switches between the host's cameras.
    /// </summary>
    public class CameraBox : Form, ICameraBoxView, ITerCameraProviderCallback
    {
        private readonly DrcResources drcResources;
        private readonly ITerCameraProvider cameraProvider;
        private readonly PictureBox pictureBox = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, Name = "pictureBox" };
        private readonly WaterMarkedTextBox commentTextBox = new WaterMarkedTextBox { Dock = DockStyle.Bottom, Name = "commentTextBox", WaterMarkColor = Color.Gray };
        private readonly Button nextCameraButton = new Button { Dock = DockStyle.Bottom, Height = 35, Name = "nextCameraButton" };
        /// <summary>
        /// The camera now running; each start resets it to 0, and the Next camera button moves it
        /// on in a cycle.
        /// </summary>
        private int cameraIndex;

        public CameraBox(DrcResources drcResources, ITerCameraProvider cameraProvider)
        {
            this.drcResources = drcResources;
            this.cameraProvider = cameraProvider;
            commentTextBox.WaterMarkText = drcResources.GetString(ResourceId.PictureComment);
            nextCameraButton.Text = drcResources.GetString(ResourceId.NextCamera);
            var saveButton = new Button { Dock = DockStyle.Bottom, Height = 35, Name = "saveButton", Text = drcResources.GetString(ResourceId.SavePicture) };
            var cancelButton = new Button { Dock = DockStyle.Bottom, Height = 35, Name = "cancelButton", Text = drcResources.GetString(ResourceId.Cancel) };
            Controls.Add(pictureBox);
            Controls.Add(commentTextBox);
            Controls.Add(nextCameraButton);
            Controls.Add(saveButton);
            Controls.Add(cancelButton);
            Text = drcResources.GetString(ResourceId.SavePicture);
            // The running camera is stopped before the next one starts, and the index wraps: with
            // 3 cameras it goes 0, 1, 2, 0.
            nextCameraButton.Click += (s, e) => { cameraProvider.StopCamera(); cameraIndex = (cameraIndex + 1) % cameraProvider.NumberOfCameras; cameraProvider.StartCamera(cameraIndex, this); };
            // Save gets its own copy of the shown frame, because HandleFrame disposes the old
            // image when the next frame arrives; a click before any frame has come does nothing.
            saveButton.Click += (s, e) => { if (pictureBox.Image != null) Finish(() => Save?.Invoke(new Bitmap(pictureBox.Image), commentTextBox.Text)); };
            cancelButton.Click += (s, e) => Finish(() => Cancel?.Invoke());
        }

        public event CancelClickedHandler Cancel;
        public event SaveHandler Save;

        public void StartCameraBox(float dpi, bool multipleCamerasAvailable)
        {
            // The sizes are for 96 dpi and scale with it: at 144 dpi the scale is 1.5 and the
            // client area 720 by 780.
            float scale = dpi / 96f;
            ClientSize = new Size((int)(480 * scale), (int)(520 * scale));
            nextCameraButton.Visible = multipleCamerasAvailable;
            commentTextBox.Text = "";
            cameraIndex = 0;
            cameraProvider.StartCamera(cameraIndex, this);
            Show();
        }

        /// <summary>
        /// Called on the camera's thread; the frame is decoded here and shown on the window's.
        /// </summary>
        public void HandleFrame(int frameDataLength, IntPtr frameData)
        {
            // The frame bytes are copied out of the provider's buffer into managed memory and
            // decoded into a Bitmap here, off the window's thread.
            var bytes = new byte[frameDataLength];
            Marshal.Copy(frameData, bytes, 0, frameDataLength);
            var frame = new Bitmap(new MemoryStream(bytes));
            // The new frame goes in before the old one is disposed, so the picture box never holds
            // a disposed image.
            OnWindow(() => { var old = pictureBox.Image; pictureBox.Image = frame; old?.Dispose(); });
        }

        public void HandleError(string message)
        {
            OnWindow(() => MessageBox.Show(message, drcResources.GetString(ResourceId.CameraNotAvailable), MessageBoxButtons.OK, MessageBoxIcon.Error));
        }

        private void OnWindow(Action action)
        {
            // BeginInvoke needs the window's handle, so a frame or error that comes before the
            // window exists or after it is disposed is dropped.
            if (IsHandleCreated && !IsDisposed)
                BeginInvoke(action);
        }

        /// <summary>
        /// The event is raised last, so the presenter's handler runs with the camera stopped and
        /// the box hidden.
        /// </summary>
        private void Finish(Action report)
        {
            cameraProvider.StopCamera();
            Hide();
            report();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The box is shown again for the next picture, so closing it only hides it.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // A close by the user counts as Cancel; other close reasons let the form close.
                e.Cancel = true;
                Finish(() => Cancel?.Invoke());
            }
            base.OnFormClosing(e);
        }
    }
}
