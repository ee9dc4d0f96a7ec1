namespace GalleTraCommon
{
    /// <summary>
    /// The host's cameras. Between StartCamera and StopCamera the camera hands each frame, an
    /// encoded image (e.g. JPEG), to the callback.
    /// </summary>
    public interface ITerCameraProvider
    {
        int NumberOfCameras { get; }
        void StartCamera(int cameraIndex, ITerCameraProviderCallback callback);
        void StopCamera();
    }

    public interface ITerCameraProviderCallback
    {
        /// <summary>
        /// The frame's bytes are valid only during the call.
        /// </summary>
        void HandleFrame(int frameDataLength, System.IntPtr frameData);
        void HandleError(string message);
    }
}
