using System;
using GalleTraCommon;
using GalleTraCommon.TerObjects;
using GalleTraRegisterBoxManagedUI.Presenters;
using GalleTraRegisterBoxManagedUI.Views;

namespace GalleTraRegisterBoxManagedUI
{
    /// <summary>
    /// Adapter between the host application and the register box presenter, which sends the
    /// user's actions to the host through the callback handler.
    /// </summary>
    public class GalleTraRegisterBoxManagedUI : ITerManagedUI
    {
        private RegisterBoxPresenter presenter;

        /// <summary>
        /// Any exception is swallowed, as the host has no use for it; the camera box gets the
        /// host's cameras, which may be none.
        /// </summary>
        public void StartUI(ITerManagedUICallback callbackHandler, string data, IntPtr resources, ITerCameraProvider cameraProvider)
        {
            try
            {
                var drcResources = new DrcResources(resources);
                presenter = new RegisterBoxPresenter(callbackHandler,
                    new TerObjectFactory(new LabelMapper()),
                    new RegisterBoxView(drcResources),
                    new RegisterStartDialog(drcResources),
                    new RegisterRenameDialog(drcResources),
                    new RegisterGeometryDialog(drcResources),
                    new RegisterSummaryDialog(drcResources),
                    new RegisterAttachmentsDialog(drcResources),
                    new CameraBox(drcResources, cameraProvider),
                    new FileOperations(),
                    cameraProvider == null ? 0 : cameraProvider.NumberOfCameras);
                presenter.StartUI(data);
            }
            catch (Exception)
            {
            }
        }

        public void UpdateUI(string data)
        {
            try
            {
                presenter.UpdateUI(data);
            }
            catch (Exception)
            {
            }
        }

        public void StopUI()
        {
            try
            {
                presenter.StopUI();
            }
            catch (Exception)
            {
            }
        }
    }
}
