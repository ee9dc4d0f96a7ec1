/*
 * Connects the host to the info box. StartUI builds the view and the presenter, and subscribes to
 * seven presenter events. Each event is turned into a JSON message and sent to the host's
 * callback. UpdateUI and StopUI hand work to the presenter that StartUI stored, so StartUI must
 * run first. All three public methods catch every exception and drop it, so a failure is never
 * reported to the host.
 */
using Newtonsoft.Json;
using System;
using System.Resources;
using System.Runtime.Versioning;
using System.Windows.Forms;
using GalleTraCommon;
using GalleTraCommon.JsonMessages;
using GalleTraCommon.TerObjects;
using GalleTraInfoBoxManagedUI.Presenters;
using GalleTraInfoBoxManagedUI.Views;

namespace GalleTraCommon
{
    public class GalleTraInfoBoxManagedUI : ITerManagedUI
    {
        #region Member variables

        /// <summary>
        /// Set only in StartUI. If StartUI was not called or failed early, UpdateUI and StopUI
        /// throw a NullReferenceException, which their catch blocks then drop.
        /// </summary>
        private InfoBoxPresenter infoBoxPresenter;
        private IInfoBoxView infoBoxView;
        /// <summary>
        /// Kept so the event handlers below can send messages back to the host after StartUI
        /// returns.
        /// </summary>
        ITerManagedUICallback callbackHandler;

        #endregion Member variables

        #region Public methods

        /// <summary>
        /// Wires the resources into the view, wires the view and a TerObjectFactory into the
        /// presenter, and attaches the handlers. Only then does it pass the starting JSON to the
        /// presenter.
        /// </summary>
        public void StartUI(ITerManagedUICallback callbackHandler, string data, IntPtr resources, ITerCameraProvider cameraProvider)
        {
            // If any step throws, the object stays partly built and the host gets no sign of the
            // failure.
            try
            {
                this.callbackHandler = callbackHandler;
                infoBoxView = new InfoBoxView(new DrcResources(resources));
                infoBoxPresenter = new InfoBoxPresenter(infoBoxView, new TerObjectFactory(new LabelMapper()));
                infoBoxPresenter.ViewClosed += infoBox_ViewClosed;
                infoBoxPresenter.ViewLookAtCrossSections += infoBox_ViewLookAtCrossSections;
                infoBoxPresenter.ViewLookAtLongSections += infoBox_ViewLookAtLongSections;
                infoBoxPresenter.ViewRunQuickSection += infoBox_ViewRunQuickSection;
                infoBoxPresenter.ViewDeleteObject += infoBox_ViewDeleteObject;
                infoBoxPresenter.StartContinuousUpdate += infoBox_StartUpdateLocationData;
                infoBoxPresenter.StopContinuousUpdate += infoBox_StopUpdateLocationData;
                infoBoxPresenter.StartUI(data);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each handler asks the presenter for a JSON message naming its enum value with a
        /// lowercase first letter, for example ViewClosed becomes "viewClosed", and passes it to
        /// the host.
        /// </summary>
        private void infoBox_ViewClosed()
        {
            callbackHandler.HandleEvent(infoBoxPresenter.CreateCallbackCommand(InfoBoxMessageType.ViewClosed));
        }

        private void infoBox_ViewLookAtCrossSections()
        {
            callbackHandler.HandleEvent(infoBoxPresenter.CreateCallbackCommand(InfoBoxMessageType.LookAtCrossSections));
        }

        private void infoBox_ViewLookAtLongSections()
        {
            callbackHandler.HandleEvent(infoBoxPresenter.CreateCallbackCommand(InfoBoxMessageType.LookAtLongSections));
        }

        private void infoBox_ViewRunQuickSection()
        {
            callbackHandler.HandleEvent(infoBoxPresenter.CreateCallbackCommand(InfoBoxMessageType.RunQuickSection));
        }

        private void infoBox_ViewDeleteObject()
        {
            callbackHandler.HandleEvent(infoBoxPresenter.CreateCallbackCommand(InfoBoxMessageType.DeleteObject));
        }

        private void infoBox_StartUpdateLocationData()
        {
            callbackHandler.HandleEvent(infoBoxPresenter.CreateCallbackCommand(InfoBoxMessageType.StartContinuousUpdate));
        }

        private void infoBox_StopUpdateLocationData()
        {
            callbackHandler.HandleEvent(infoBoxPresenter.CreateCallbackCommand(InfoBoxMessageType.StopContinuousUpdate));
        }

        /// <summary>
        /// Removing the handler first means that when presenter.StopUI closes the view, no
        /// viewClosed message goes back to the host.
        /// </summary>
        public void StopUI()
        {
            try
            {
                infoBoxPresenter.ViewClosed -= infoBox_ViewClosed; //No click event triggered when the infobox is closed automatically.
                infoBoxPresenter.StopUI();
            }
            catch (Exception)
            {
                //This is a horrible catch all. But it's some Marshalling weirdness.
                //The UI is still closed so should not have any detrimental effect putting this here.
            }
        }

        /// <summary>
        /// Errors from parsing the JSON in the presenter stop here and are not reported.
        /// </summary>
        public void UpdateUI(string data)
        {
            try
            {
                infoBoxPresenter.UpdateUI(data);
            }
            catch (Exception)
            {
            }
        }

        #endregion Public methods
    }
}
