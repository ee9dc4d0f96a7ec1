using System;

namespace GalleTraCommon
{
    /// <summary>
    /// A dialog of the field program. The host creates it, starts it with a JSON start message, its
    /// resource handle and its camera, and sends it JSON updates; the dialog answers through the
    /// callback, in JSON as well.
    /// </summary>
    public interface ITerManagedUI
    {
        void StartUI(ITerManagedUICallback callbackHandler, string data, IntPtr resources, ITerCameraProvider cameraProvider);
        void UpdateUI(string data);
        void StopUI();
    }

    public interface ITerManagedUICallback
    {
        /// <summary>
        /// Receives each message of the dialog, e.g. {"component":"InfoBox","messageType":"viewClosed"}.
        /// </summary>
        void HandleEvent(string data);
    }
}
