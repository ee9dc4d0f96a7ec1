/*
 * Entry point the host uses to run the map-areas window through the ITerManagedUI contract.
 * StartUI builds the view, wraps it in a presenter and hands over the starting JSON. StopUI and
 * UpdateUI only forward to that presenter, so they depend on StartUI having run first. Every
 * method catches and drops all exceptions, so no failure reaches the host.
 */
using System;
using System.Windows.Forms;

using GalleTraCommon;
using GalleTraMapAreasManagedUI.Presenters;
using GalleTraMapAreasManagedUI.Views;

namespace GalleTraCommon
{
    public class GalleTraMapAreasManagedUI : ITerManagedUI
    {
        private ITerManagedUICallback callbackHandler;

        private MapAreasPresenter presenter;
        private MapAreasView view;

        #region ITerManagedUI members

        public void StartUI(ITerManagedUICallback callbackHandler, string data, nint resources, ITerCameraProvider provider)
        {
            try
            {
                // Called before any control is created, because visual styles only take effect on
                // controls made after this call.
                Application.EnableVisualStyles();

                this.callbackHandler = callbackHandler;
                view = new MapAreasView(new DrcResources(resources));
                // The view must exist first because the presenter's constructor subscribes to the
                // view's Navigate event.
                presenter = new MapAreasPresenter(callbackHandler, view);
                presenter.StartUI(data);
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
        #endregion

    }
}
