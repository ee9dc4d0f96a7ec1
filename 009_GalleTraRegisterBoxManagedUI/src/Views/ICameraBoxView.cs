using System.Drawing;
using GalleTraCommon.Views;

namespace GalleTraRegisterBoxManagedUI.Views
{
    /// <summary>
    /// Interface that a CameraBox is going to use. A CameraBox is a control containing a camera output, that allows the user to take a picture
    /// of the output. The response from the picture taking is handled by MVP.
    /// </summary>
    public interface ICameraBoxView
    {
        /// <summary>
        /// The dpi comes from the host view so the camera box can scale its layout to match.
        /// </summary>
        void StartCameraBox(float dpi, bool multipleCamerasAvailable);
        event CancelClickedHandler Cancel;
        event SaveHandler Save;
    }

    /// <summary>
    /// The captured frame and the user's comment are passed together so the presenter can store
    /// both in one step.
    /// </summary>
    public delegate void SaveHandler(Image cameraFrame, string comment);
}
