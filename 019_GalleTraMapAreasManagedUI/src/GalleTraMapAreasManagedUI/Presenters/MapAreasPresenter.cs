/*
 * Sits between the host callback and the view. StartUI turns the JSON into a StartViewModel and
 * pushes it to the view, and StopUI closes the view. When the view raises Navigate, the presenter
 * turns the chosen area into a JSON message and sends it back through the callback handler.
 */
using System;

using GalleTraCommon;
using GalleTraCommon.JsonMessages;

using GalleTraMapAreasManagedUI.Models;
using GalleTraMapAreasManagedUI.Views;

using Newtonsoft.Json;

namespace GalleTraMapAreasManagedUI.Presenters
{
    public class MapAreasPresenter
    {
        ITerManagedUICallback callbackHandler;
        MapAreasView view;

        public MapAreasPresenter(ITerManagedUICallback callbackHandler, MapAreasView view)
        {
            this.callbackHandler = callbackHandler;
            this.view = view;

            // This subscription is made once and never removed, so every selection in the view
            // reaches OnNavigate.
            view.Navigate += OnNavigate;
        }

        public void StartUI(string data)
        {
            view.StartViewModelChanged(new StartViewModel(data));
        }
        
        public void UpdateUI(string data)
        {
        }
        public void StopUI()
        {
            view.StopView();
        }

        public string CreateCallbackCommand(MapAreaMessageType command)
        {
            var enumValue = command.ToString();
            // Lowercases only the first letter of the enum name, so Navigate becomes "navigate"
            // while the rest stays unchanged.
            var commandString = char.ToLowerInvariant(enumValue[0]) + enumValue.Substring(1);
            return JsonConvert.SerializeObject(new GalleTraCommon.JsonMessages.JsonMessage() { component = "MapAreas", messageType = commandString });
        }
        public string CreateNavigateCallbackCommand(GalleTraCommon.JsonMessages.JsonMapArea mapArea)
        {
            var enumValue = MapAreaMessageType.Navigate.ToString();
            var commandString = char.ToLowerInvariant(enumValue[0]) + enumValue.Substring(1);
            // The map area is serialized separately and stored as a string in data, so the
            // receiver gets JSON text nested inside the outer message.
            return JsonConvert.SerializeObject(new GalleTraCommon.JsonMessages.JsonMessage() { component = "MapAreas", messageType = commandString, data = JsonConvert.SerializeObject(mapArea) });
        }

        private void OnNavigate(JsonMapArea mapArea)
        {
            callbackHandler.HandleEvent(CreateNavigateCallbackCommand(mapArea));
        }
    }
}
