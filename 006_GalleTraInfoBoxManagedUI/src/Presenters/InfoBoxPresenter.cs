/*
 * Sits between the view and the adapter that owns it. The constructor subscribes to seven view
 * events, and each is raised again as this class's own event. StartUI, UpdateUI and StopUI push
 * view models into the view. UpdateUI picks a view model by the JSON "selectionType" field.
 * CreateCallbackCommand builds the JSON strings the adapter sends to the host.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using GalleTraCommon.JsonMessages;
using GalleTraCommon.TerObjects;
using GalleTraInfoBoxManagedUI.ViewModels;
using GalleTraInfoBoxManagedUI.Views;

namespace GalleTraInfoBoxManagedUI.Presenters
{
    public class InfoBoxPresenter
    {
        #region Events

        public delegate void ViewClosedViewModelHandler();

        public event ViewClosedViewModelHandler ViewClosed;

        public delegate void ViewButtonPushedModelHandler();

        public event ViewButtonPushedModelHandler ViewLookAtCrossSections;

        public event ViewButtonPushedModelHandler ViewLookAtLongSections;

        public event ViewButtonPushedModelHandler ViewRunQuickSection;

        public event ViewButtonPushedModelHandler ViewDeleteObject;

        public delegate void TabClickedEventHandler();

        public event TabClickedEventHandler StartContinuousUpdate;

        public event TabClickedEventHandler StopContinuousUpdate;

        #endregion Events

        #region Member variables

        private IInfoBoxView view;
        private TerObjectFactory terFactory;

        #endregion Member variables

        #region Constructor

        /// <summary>
        /// Subscribes to the view right away. Any view event raised before the adapter subscribes
        /// finds no listener here and is dropped.
        /// </summary>
        public InfoBoxPresenter(IInfoBoxView view, TerObjectFactory terFactory)
        {
            this.view = view;
            this.terFactory = terFactory;

            view.ViewClosed += view_ViewClosed;
            view.LookAtCrossSections += view_LookAtCrossSections;
            view.LookAtLongSections += view_LookAtLongSections;
            view.RunQuickSection += view_RunQuickSection;
            view.DeleteObject += view_DeleteObject;
            view.StartContinuousUpdate += view_startContinuousUpdate;
            view.StopContinuousUpdate += view_stopContinuousUpdate;
        }

        private void view_startContinuousUpdate()
        {
            StartContinuousUpdate?.Invoke();
        }

        private void view_stopContinuousUpdate()
        {
            StopContinuousUpdate?.Invoke();
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// StartViewModel deserializes the string in its constructor, so bad JSON throws from this
        /// call.
        /// </summary>
        public void StartUI(string data)
        {
            view.StartViewModelChanged(new StartViewModel(data));
        }

        public void StopUI()
        {
            view.StopView();
        }

        /// <summary>
        /// Null or empty data is ignored. Text that is not a JSON object makes JObject.Parse throw.
        /// A missing selectionType shows the error view.
        /// </summary>
        public void UpdateUI(string data)
        {
            if (string.IsNullOrEmpty(data)) return;

            var jObj = JObject.Parse(data);
            if (jObj["selectionType"] == null)
            {
                RaiseError();
                return;
            }

            // Matching is exact and case-sensitive. For example,
            // {"selectionType":"MultipleObjectsSelected"} shows info message 1002U.
            switch ((string)jObj["selectionType"])
            {
                case "SingleObjectSelected":

                    // The factory gets the whole JSON string, not only the selection part, plus
                    // the project id the view holds.
                    var terObject = terFactory.Get(data, view.ProjectId);
                    view.TerObjectViewModelChanged(new TerObjectViewModel { TerObjectToDisplay = terObject });
                    break;

                case "NoObjectSelected":
                case "MultipleObjectsSelected":
                    // Uses the same resource id as StartViewModel.InfoText.
                    view.InfoViewModelChanged(new InfoViewModel { InfoMessage = 1002U }); //Default message to show in this state
                    break;

                // Any other value, including a different casing of a known one, shows the error
                // view.
                default:
                    RaiseError();
                    break;
            }
        }

        /// <summary>
        /// For example, RunQuickSection gives "runQuickSection", serialized with component
        /// "InfoBox".
        /// </summary>
        public string CreateCallbackCommand(InfoBoxMessageType command)
        {
            // Convert enum value to a string and convert the first character to lowercase
            string enumValue = command.ToString();
            string commandString = char.ToLowerInvariant(enumValue[0]) + enumValue.Substring(1);

            JsonMessage message = new JsonMessage
            {
                component = "InfoBox",
                messageType = commandString
            };

            return JsonConvert.SerializeObject(message);
        }

        /// <summary>
        /// 1003U is the resource id of the error label shown in the view.
        /// </summary>
        private void RaiseError()
        {
            view.ErrorViewModelChanged(new ErrorViewModel { ErrorLabel = 1003U });
        }

        #endregion Methods

        #region Others

        /// <summary>
        /// With no subscriber the button press is dropped, without an error.
        /// </summary>
        private void view_LookAtCrossSections()
        {
            if (ViewLookAtCrossSections != null)
            {
                ViewLookAtCrossSections();
            }
        }

        private void view_LookAtLongSections()
        {
            if (ViewLookAtLongSections != null)
            {
                ViewLookAtLongSections();
            }
        }

        private void view_RunQuickSection()
        {
            if (ViewRunQuickSection != null)
            {
                ViewRunQuickSection();
            }
        }

        private void view_DeleteObject()
        {
            if (ViewDeleteObject != null)
            {
                ViewDeleteObject();
            }
        }

        private void view_ViewClosed()
        {
            if (ViewClosed != null)
            {
                ViewClosed();
            }
        }

        #endregion Others
    }
}
