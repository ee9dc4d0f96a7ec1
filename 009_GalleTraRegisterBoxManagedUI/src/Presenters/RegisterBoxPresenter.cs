/*
 * Runs the register box dialog flow. The host drives it through StartUI, UpdateUI and StopUI, and
 * view events arrive through handlers wired in the constructor. Each step fires a trigger on a
 * Stateless state machine, whose configuration decides which steps are allowed. Commands go back
 * to the host as JSON through callbackHandler.HandleEvent. Host geometry data is kept in
 * geometryInfo and saved photos in attachments; both feed the summary and attachment dialogs until
 * Store sends them to the host or Cancel deletes the files. StartUI must run first, since later
 * handlers read startingData.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stateless;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GalleTraCommon;
using GalleTraCommon.JsonMessages;
using GalleTraCommon.TerObjects;
using GalleTraRegisterBoxManagedUI.Models;
using GalleTraRegisterBoxManagedUI.Views;

namespace GalleTraRegisterBoxManagedUI.Presenters
{
    public class RegisterBoxPresenter
    {

        enum State // OBS! Note that all substates are on the same level. StateMachine does not handle positive (as opposed to negative) substate detection.
        {
            RegisterBoxClosed,
            Start,
            RenamingApplayer,
            MakingPoint,
            MakingMultipointGeometry,
            MultiPointGeometryPartiallyConstructed,
            MultiPointGeometryReadyToSave,
            PointMade,
            MultipointGeometryMade,
            ShowingSummary,
            ShowingSummaryWithAttachments,
            AddingPhotoToGeometry,
            TakingNewPhotoForLocationClicked,
            TakingNewPhotoForLocation
        }

        enum Trigger
        {

            StartUI,
            StopUI, //Hardstop, when RegisterBox is closed due to external reason (like Explorer, Command line, Layout etc) App will call this TriggerID. State machine forces sate to Closed.
            RenameApplayerClicked,
            MakePointClicked,
            MakeMultiPointGeometryClicked,
            TakeNewPictureClicked,
            CancelClicked,
            OkClicked,
            DeleteLastPointClicked,
            CreatePointWhereIAmClicked,
            GeometryInfoArrived,
            GeometryConstructionStartedInfoArrived,
            GeometryPartiallyConstructedInfoArrived,
            GeometryReadyToSaveInfoArrived,
            AddPictureClicked,
            StoreClicked,
            SavePhotoClicked,
    
        }

        /// <summary>
        /// Starts closed, so StartUI is the first trigger accepted. Firing a trigger that the
        /// current state neither permits nor ignores makes Stateless throw.
        /// </summary>
        StateMachine<State, Trigger> fsm = new StateMachine<State, Trigger>(State.RegisterBoxClosed);


        private ITerManagedUICallback callbackHandler;
        private TerObjectFactory terFactory;
        private IRegisterBoxView mainView;
        private IRegisterStartDialogView startDialogView;
        private IRegisterRenameDialogView renameDialogView;
        private IRegisterGeometryDialogView geometryDialogView;
        private IRegisterSummaryDialogView summaryDialogView;
        private IRegisterAttachmentsDialogView attachmentDialogView;
        private ICameraBoxView cameraBox;
        private IFileOperations fileOperations;
        /// <summary>
        /// Zero disables taking pictures. More than one makes the presenter pass true to
        /// StartCameraBox, which the camera box receives as its second argument.
        /// </summary>
        private int numberOfCamerasAvailable;

        /// <summary>
        /// Null until the first StartUI; the Make handlers and cameraBox_Save read it.
        /// </summary>
        private StartViewModel startingData;
        /// <summary>
        /// Shared by all flows. It is cleared when a new point, line, polygon or location photo
        /// starts and by cancel. Store leaves it as it is.
        /// </summary>
        private List<JsonAttachment> attachments = new List<JsonAttachment>();
        /// <summary>
        /// Reset by StartUI and replaced by each GeometryInfo message from the host.
        /// </summary>
        private GeometryInfoViewModel geometryInfo;

        public RegisterBoxPresenter(ITerManagedUICallback callbackHandler,
                                    TerObjectFactory terObjectFactory,
                                    IRegisterBoxView mainView,
                                    IRegisterStartDialogView startDialogView,
                                    IRegisterRenameDialogView renameDialogView,
                                    IRegisterGeometryDialogView geometryDialogView,
                                    IRegisterSummaryDialogView summaryDialogView,
                                    IRegisterAttachmentsDialogView attachmentDialogView,
                                    ICameraBoxView cameraBox,
                                    IFileOperations fileOperations,
                                    int numberOfCamerasAvailable)
        {
            this.callbackHandler = callbackHandler;
            this.terFactory = terObjectFactory;
            this.mainView = mainView;
            this.numberOfCamerasAvailable = numberOfCamerasAvailable;

            this.startDialogView = startDialogView;
            // The start dialog and summary dialog share registerBox_Cancel, so cancelling either
            // one closes the whole box and discards saved photos.
            startDialogView.Rename += startDialogView_Rename;
            startDialogView.Cancel += registerBox_Cancel;
            startDialogView.MakePoint += startDialogView_MakePoint; ;
            startDialogView.MakeLine += startDialogView_MakeLine;
            startDialogView.MakePolygon += startDialogView_MakePolygon;
            startDialogView.TakeNewPicture += startDialogView_TakeNewPicture;

            this.renameDialogView = renameDialogView;
            renameDialogView.Cancel += renameDialogView_Cancel;
            renameDialogView.Ok += renameDialogView_Ok;

            this.geometryDialogView = geometryDialogView;
            geometryDialogView.Cancel += geometryDialogView_Cancel;
            geometryDialogView.Ok += geometryDialogView_Ok;
            geometryDialogView.CreatePointWhereIAm += geometryDialogView_CreatePointWhereIAm;
            geometryDialogView.DeleteLastPoint += geometryDialogView_DeleteLastPoint;

            this.summaryDialogView = summaryDialogView;
            summaryDialogView.Cancel += registerBox_Cancel;
            summaryDialogView.Store += summaryDialogView_Store;
            summaryDialogView.AddAPicture += summaryDialogView_AddAPicture;

            this.attachmentDialogView = attachmentDialogView;
            // The attachment dialog's Store goes to the same handler as the summary dialog's, so
            // both send the same geometry message.
            attachmentDialogView.Store += summaryDialogView_Store;
            attachmentDialogView.Cancel += registerBox_Cancel;

            this.cameraBox = cameraBox;
            cameraBox.Save += cameraBox_Save;
            cameraBox.Cancel += cameraBox_Cancel;

            this.fileOperations = fileOperations;

            //configure the state machine
            fsm.Configure(State.RegisterBoxClosed)
                .PermitReentry(Trigger.StopUI)
                .Permit(Trigger.StartUI, State.Start);
            
            // From Start the user picks a task. Cancel closes the box, while every sub-dialog's
            // Cancel returns here.
            fsm.Configure(State.Start)
                .Permit(Trigger.StopUI, State.RegisterBoxClosed)
                .Permit(Trigger.RenameApplayerClicked, State.RenamingApplayer)
                .Permit(Trigger.MakePointClicked, State.MakingPoint)
                .Permit(Trigger.MakeMultiPointGeometryClicked, State.MakingMultipointGeometry)
                .Permit(Trigger.CancelClicked, State.RegisterBoxClosed)
                .Permit(Trigger.TakeNewPictureClicked,  State.TakingNewPhotoForLocationClicked);
            
            fsm.Configure(State.TakingNewPhotoForLocationClicked)
                .Permit(Trigger.StopUI, State.RegisterBoxClosed)
                .Permit(Trigger.CancelClicked,  State.RegisterBoxClosed)
                .Permit(Trigger.GeometryInfoArrived,  State.TakingNewPhotoForLocation);

            // A saved photo skips the plain summary and lands in the summary with attachments.
            fsm.Configure(State.TakingNewPhotoForLocation)
                .Permit(Trigger.StopUI, State.RegisterBoxClosed)
                .Permit(Trigger.CancelClicked,  State.Start)
                .Permit(Trigger.SavePhotoClicked,  State.ShowingSummaryWithAttachments);

            fsm.Configure(State.RenamingApplayer)
                .Permit(Trigger.StopUI, State.RegisterBoxClosed)
                .Permit(Trigger.CancelClicked, State.Start)
                .Permit(Trigger.OkClicked, State.Start);

            fsm.Configure(State.MakingPoint)
                .Permit(Trigger.StopUI, State.RegisterBoxClosed)
                .PermitReentry(Trigger.CreatePointWhereIAmClicked)
                .Permit(Trigger.GeometryInfoArrived, State.PointMade) // dont care what geometrys, for now
                .Permit(Trigger.CancelClicked, State.Start);

            // Line and polygon construction. Clicks on point-where-I-am and delete-last-point are
            // ignored by the state machine, because the handlers already forwarded them to the
            // host. Host progress messages move between the three multipoint states.
            fsm.Configure(State.MakingMultipointGeometry)
                .Permit(Trigger.StopUI, State.RegisterBoxClosed)
                .PermitReentry(Trigger.MakeMultiPointGeometryClicked)
                .PermitReentry(Trigger.GeometryConstructionStartedInfoArrived)
                .Ignore(Trigger.CreatePointWhereIAmClicked)
                .Ignore(Trigger.DeleteLastPointClicked)
                .Permit(Trigger.GeometryReadyToSaveInfoArrived, State.MultiPointGeometryReadyToSave)
                .Permit(Trigger.GeometryPartiallyConstructedInfoArrived, State.MultiPointGeometryPartiallyConstructed)
                .Permit(Trigger.CancelClicked, State.Start);

            fsm.Configure(State.MultiPointGeometryPartiallyConstructed)
                .Permit(Trigger.StopUI, State.RegisterBoxClosed)
                .PermitReentry(Trigger.GeometryPartiallyConstructedInfoArrived)
                .Ignore(Trigger.CreatePointWhereIAmClicked)
                .Ignore(Trigger.DeleteLastPointClicked)
                .Permit(Trigger.GeometryReadyToSaveInfoArrived, State.MultiPointGeometryReadyToSave)
                .Permit(Trigger.GeometryConstructionStartedInfoArrived, State.MakingMultipointGeometry)
                .Permit(Trigger.CancelClicked, State.Start);

            // Only this multipoint state accepts Ok, so a line or polygon can be confirmed only
            // after the host reports it ready to save.
            fsm.Configure(State.MultiPointGeometryReadyToSave)
                .Permit(Trigger.StopUI, State.RegisterBoxClosed)
                .PermitReentry(Trigger.GeometryReadyToSaveInfoArrived)
                .Ignore(Trigger.CreatePointWhereIAmClicked)
                .Ignore(Trigger.DeleteLastPointClicked)
                .Permit(Trigger.GeometryPartiallyConstructedInfoArrived, State.MultiPointGeometryPartiallyConstructed)
                .Permit(Trigger.OkClicked, State.MultipointGeometryMade)
                .Permit(Trigger.CancelClicked, State.Start);

            // Deleting the single point goes back to MakingPoint to place another one.
            fsm.Configure(State.PointMade)
                .Permit(Trigger.StopUI, State.RegisterBoxClosed)
                .Permit(Trigger.DeleteLastPointClicked, State.MakingPoint)
                .Permit(Trigger.OkClicked, State.ShowingSummary)
                .Permit(Trigger.CancelClicked, State.Start);

            // Only the host's geometry info moves this state forward to the summary. StopUI,
            // Cancel and Store close the dialog while waiting.
            fsm.Configure(State.MultipointGeometryMade)
                .Permit(Trigger.StopUI, State.RegisterBoxClosed)
                .Permit(Trigger.CancelClicked, State.RegisterBoxClosed)
                .Permit(Trigger.StoreClicked, State.RegisterBoxClosed)
                .Permit(Trigger.GeometryInfoArrived, State.ShowingSummary);

            fsm.Configure(State.ShowingSummary)
                .Permit(Trigger.StopUI, State.RegisterBoxClosed)
                .Permit(Trigger.AddPictureClicked, State.AddingPhotoToGeometry)
                .Permit(Trigger.StoreClicked, State.RegisterBoxClosed)
                .Permit(Trigger.CancelClicked, State.RegisterBoxClosed);

            // Cancelling the camera returns to the plain summary even if photos were already
            // added, since the target is ShowingSummary and not the attachments substate.
            fsm.Configure(State.AddingPhotoToGeometry)
                .Permit(Trigger.StopUI, State.RegisterBoxClosed)
                .Permit(Trigger.SavePhotoClicked, State.ShowingSummaryWithAttachments)
                .Permit(Trigger.CancelClicked, State.ShowingSummary);

            // As a substate of ShowingSummary, an IsInState(ShowingSummary) check is also true
            // here; a plain State comparison is not.
            fsm.Configure(State.ShowingSummaryWithAttachments)
                .SubstateOf(State.ShowingSummary)
                .Permit(Trigger.StopUI, State.RegisterBoxClosed)
                .Permit(Trigger.AddPictureClicked, State.AddingPhotoToGeometry)
                .Permit(Trigger.StoreClicked, State.RegisterBoxClosed)
                .Permit(Trigger.CancelClicked, State.RegisterBoxClosed);
            
        }



        /// <summary>
        /// An empty or null payload is ignored without any state change. The views are filled
        /// before the trigger fires, and StartUI is permitted only from RegisterBoxClosed.
        /// </summary>
        public void StartUI(string data)
        {
            if (string.IsNullOrEmpty(data))
                return;

            geometryInfo = null;

            startingData = new StartViewModel(data, numberOfCamerasAvailable > 0);
            mainView.StartRegisterBox(startingData);
            mainView.ShowStartDialog(startDialogView);
            startDialogView.SetStartData(startingData);

            fsm.Fire(Trigger.StartUI);

        }


        /// <summary>
        /// The view is always stopped, but the trigger fires only when CanFire allows it. In this
        /// configuration every state permits StopUI, so a host stop cannot throw.
        /// </summary>
        public void StopUI()
        {
            mainView.StopRegisterBox();
            if (fsm.CanFire(Trigger.StopUI))
                fsm.Fire(Trigger.StopUI);
        }

        /// <summary>
        /// Routes host messages. The JSON must parse, carry both fields, and have component exactly
        /// "RegisterBox". The messageType is matched case-sensitively against
        /// RegisterBoxMessageType names, or numeric text. Anything else, including enum values not
        /// listed in the switch, is dropped silently.
        /// </summary>
        public void UpdateUI(string data)
        {
            if (string.IsNullOrEmpty(data))
                return;

            // JObject.Parse throws on text that is not a JSON object, so malformed host data
            // surfaces as an exception to the caller.
            JObject obj = JObject.Parse(data);

            if (obj["component"] == null ||
                obj["messageType"] == null ||
                obj["component"].ToString() != "RegisterBox")
                return;

            RegisterBoxMessageType messageType;

            if (!Enum.TryParse(obj["messageType"].ToString(), false, out messageType))
                return;

            switch (messageType)
            {
                case RegisterBoxMessageType.GeometryInfo:
                    handleGeometryInfo(data);
                    break;

                case RegisterBoxMessageType.LocationAvailability:
                    handleLocationAvailability(data);
                    break;

                case RegisterBoxMessageType.GeometryConstructionStarted:
                    handleGeometryConstructionStarted(data);
                    break;

                case RegisterBoxMessageType.GeometryPartiallyCreated:
                    handleGeometryPartiallyConstructed(data);
                    break;

                case RegisterBoxMessageType.GeometryReadyToSave:
                    handleGeometryReady(data);
                    break;
            }
        }

        /// <summary>
        /// The same payload is read twice: once as JsonGeometryInfo for the two lists, and once by
        /// the factory for the TerObject. The summary is refreshed before the trigger fires.
        /// </summary>
        private void handleGeometryInfo(string data)
        {
            JsonGeometryInfo info = JsonConvert.DeserializeObject<JsonGeometryInfo>(data);

            geometryInfo = new GeometryInfoViewModel();
            geometryInfo.terObject = terFactory.Get(data, "");
            geometryInfo.contractPostIds = info.contractPostIds;
            geometryInfo.typesOfRegistration = info.typesOfRegistration;

            summaryDialogView.ShowGeometryInfo(geometryInfo);
            summaryDialogView.UpdateTakingPictureAvailability(numberOfCamerasAvailable > 0);

            // The state reached decides the branch. TakingNewPhotoForLocationClicked goes to
            // TakingNewPhotoForLocation, MakingPoint to PointMade, and MultipointGeometryMade to
            // ShowingSummary.
            fsm.Fire(Trigger.GeometryInfoArrived);

            // For a location photo the host is told to save the point first, then the camera
            // opens; the photo attaches to that saved point.
            if (fsm.State == State.TakingNewPhotoForLocation)
            {
                callbackHandler.HandleEvent(CreateCallbackCommand(RegisterBoxMessageType.Save));
                cameraBox.StartCameraBox(mainView.Dpi, numberOfCamerasAvailable > 1);
            }
            else
            {
                geometryDialogView.GeometryAddedByUser();
            }

        }

        private void handleLocationAvailability(string data)
        {
            JsonLocationAvailability obj = JsonConvert.DeserializeObject<JsonLocationAvailability>(data);

            // Taking a new picture needs both a known location and a camera. The geometry dialog
            // gets the location flag alone.
            startDialogView.UpdateTakingPictureAvailability(obj.locationAvailable && numberOfCamerasAvailable > 0);
            geometryDialogView.UpdateLocationAvailability(obj.locationAvailable);
        }


        /// <summary>
        /// The data argument is not read by this handler or by the two that follow; only the
        /// message type matters.
        /// </summary>
        private void handleGeometryConstructionStarted(string data)
        {
            fsm.Fire(Trigger.GeometryConstructionStartedInfoArrived);

            geometryDialogView.GeometryConstructionStartedByUser();
        }

        private void handleGeometryPartiallyConstructed(string data)
        {
            fsm.Fire(Trigger.GeometryPartiallyConstructedInfoArrived);

            geometryDialogView.GeometryPartiallyAddedByUser();
        }

        private void handleGeometryReady(string data)
        {
            fsm.Fire(Trigger.GeometryReadyToSaveInfoArrived);

            geometryDialogView.GeometryConstructableAddedByUser();
        }




        /// <summary>
        /// Unlike CreateCallbackCommand, this lowercases the type name, so Rename becomes "rename",
        /// and it puts the new name in data.
        /// </summary>
        private string CreateRenameCallbackCommand(string name)
        {
            JsonMessage data = new JsonMessage();
            data.component = "RegisterBox";
            data.messageType = RegisterBoxMessageType.Rename.ToString().ToLower();
            data.data = name;
            return JsonConvert.SerializeObject(data);
        }


        /// <summary>
        /// Sends the enum name as written, for example "CancelGeometry", with no data.
        /// </summary>
        private string CreateCallbackCommand(RegisterBoxMessageType command)
        {
            JsonMessage data = new JsonMessage();
            data.component = "RegisterBox";
            data.messageType = command.ToString();

            return JsonConvert.SerializeObject(data);
        }



        /// <summary>
        /// Deletes every saved photo file. Each failure is swallowed so the remaining files are
        /// still tried. The host is then told to cancel. CancelClicked closes the box from Start
        /// and the summary states, and from the other states it returns to Start.
        /// </summary>
        private void registerBox_Cancel()
        {
            mainView.StopRegisterBox();
            foreach (var f in  attachments)
            {
                try
                {
                    fileOperations.Delete(f.filename);
                }
                catch { }
            }
            attachments.Clear();
            callbackHandler.HandleEvent(CreateCallbackCommand(RegisterBoxMessageType.Cancel));
            fsm.Fire(Trigger.CancelClicked);
        }

        /// <summary>
        /// The trigger fires first, so a call from the wrong state throws before attachments are
        /// cleared or the host is asked for a point.
        /// </summary>
        private void startDialogView_TakeNewPicture()
        {
            fsm.Fire(Trigger.TakeNewPictureClicked);
            attachments.Clear();
            callbackHandler.HandleEvent(CreateCallbackCommand(RegisterBoxMessageType.CreatePointWAmHere));
        }

        /// <summary>
        /// The camera's Save or Cancel event later ends this step through cameraBox_Save or
        /// cameraBox_Cancel.
        /// </summary>
        private void summaryDialogView_AddAPicture()
        {
            fsm.Fire(Trigger.AddPictureClicked);
            cameraBox.StartCameraBox(mainView.Dpi, numberOfCamerasAvailable > 1);
        }

        private void startDialogView_Rename()
        {
            mainView.ShowRenameDialog(renameDialogView);
            fsm.Fire(Trigger.RenameApplayerClicked);
        }

        /// <summary>
        /// The three Make handlers differ only in geometry type, host command, and trigger; point
        /// uses its own trigger, while line and polygon share MakeMultiPointGeometryClicked.
        /// </summary>
        private void startDialogView_MakePoint()
        {
            attachments.Clear();
            mainView.ShowGeometryDialog(geometryDialogView);
            StartRegisterGeometryViewModel startData = new StartRegisterGeometryViewModel();
            startData.LocationAvailable = startingData.LocationAvailable;
            startData.GeometryToBeRegistered = StartRegisterGeometryViewModel.GeometryType.Point;
            geometryDialogView.SetStartData(startData);

            callbackHandler.HandleEvent(CreateCallbackCommand(RegisterBoxMessageType.CreatePoint));

            fsm.Fire(Trigger.MakePointClicked);
        }

        private void startDialogView_MakePolygon()
        {
            attachments.Clear();
            mainView.ShowGeometryDialog(geometryDialogView);
            StartRegisterGeometryViewModel startData = new StartRegisterGeometryViewModel();
            startData.LocationAvailable = startingData.LocationAvailable;
            startData.GeometryToBeRegistered = StartRegisterGeometryViewModel.GeometryType.Polygon;
            geometryDialogView.SetStartData(startData);

            callbackHandler.HandleEvent(CreateCallbackCommand(RegisterBoxMessageType.CreatePolygon));

            fsm.Fire(Trigger.MakeMultiPointGeometryClicked);
        }


        private void startDialogView_MakeLine()
        {
            attachments.Clear();
            mainView.ShowGeometryDialog(geometryDialogView);
            StartRegisterGeometryViewModel startData = new StartRegisterGeometryViewModel();
            startData.LocationAvailable = startingData.LocationAvailable;
            startData.GeometryToBeRegistered = StartRegisterGeometryViewModel.GeometryType.Line;
            geometryDialogView.SetStartData(startData);

            callbackHandler.HandleEvent(CreateCallbackCommand(RegisterBoxMessageType.CreateLine));

            fsm.Fire(Trigger.MakeMultiPointGeometryClicked);
        }




        private void renameDialogView_Cancel()
        {
            mainView.ShowStartDialog(startDialogView);
            callbackHandler.HandleEvent(CreateCallbackCommand(RegisterBoxMessageType.CancelRename));
            fsm.Fire(Trigger.CancelClicked);
        }

        /// <summary>
        /// The host gets the new name before the start dialog returns. No name check is done here.
        /// </summary>
        private void renameDialogView_Ok(string name)
        {
            callbackHandler.HandleEvent(CreateRenameCallbackCommand(name));
            mainView.ShowStartDialog(startDialogView);
            fsm.Fire(Trigger.OkClicked);
        }

        private void geometryDialogView_Cancel()
        {
            mainView.ShowStartDialog(startDialogView);
            callbackHandler.HandleEvent(CreateCallbackCommand(RegisterBoxMessageType.CancelGeometry));
            fsm.Fire(Trigger.CancelClicked);
        }

        /// <summary>
        /// For a point, geometryInfo was filled when the host reported it. For a line or polygon,
        /// the GeometryInfo message the host sends after this Save refreshes the summary in
        /// handleGeometryInfo.
        /// </summary>
        private void geometryDialogView_Ok()
        {
            callbackHandler.HandleEvent(CreateCallbackCommand(RegisterBoxMessageType.Save));
            mainView.ShowSummaryDialog(summaryDialogView);
            summaryDialogView.ShowGeometryInfo(geometryInfo);
            summaryDialogView.UpdateTakingPictureAvailability(numberOfCamerasAvailable > 0);

            fsm.Fire(Trigger.OkClicked);
        }

        /// <summary>
        /// The host is asked for a point at the current location. Its reply arrives later through
        /// UpdateUI as GeometryInfo.
        /// </summary>
        private void geometryDialogView_CreatePointWhereIAm()
        {
            callbackHandler.HandleEvent(CreateCallbackCommand(RegisterBoxMessageType.CreatePointWAmHere));
            fsm.Fire(Trigger.CreatePointWhereIAmClicked);
        }

        private void geometryDialogView_DeleteLastPoint()
        {
            callbackHandler.HandleEvent(CreateCallbackCommand(RegisterBoxMessageType.DeleteLastPoint));
            fsm.Fire(Trigger.DeleteLastPointClicked);
        }

        /// <summary>
        /// A null model from the summary dialog cancels the store without any message or state
        /// change. Otherwise the collected attachment list is attached to the host message, and the
        /// box stops before StoreClicked closes it.
        /// </summary>
        private void summaryDialogView_Store()
        {
            JsonStoreGeometry geometry = summaryDialogView.GeometryModel;

            if (geometry == null)
                return;

            geometry.component = "RegisterBox";
            geometry.messageType = RegisterBoxMessageType.RegisterGeometry.ToString();
            geometry.attachments = attachments;

            string str = JsonConvert.SerializeObject(geometry);

            callbackHandler.HandleEvent(str);

            mainView.StopRegisterBox();
            fsm.Fire(Trigger.StoreClicked);
        }

        /// <summary>
        /// Each attachment's file name serves as both path and name, with the comment as remarks
        /// and the current username as signature.
        /// </summary>
        private IList<Attachment> JsonAttachmentsToTerObjectAttachments(IList<JsonAttachment> attachments)
        {
            return attachments.Select(a => new Attachment { AbsolutePath = a.filename, Type = Attachment.AttachmentType.USER, Name = a.filename, Remarks = a.comment, Signature = startingData.Username}).ToList();
        }

        /// <summary>
        /// The image is saved under the default attachments directory and user from startingData,
        /// and the returned name is recorded. The state is still the one before SavePhotoClicked
        /// here: TakingNewPhotoForLocation or AddingPhotoToGeometry. Any exception, including from
        /// the save, is shown in a message box, and CancelClicked then returns to Start or to
        /// ShowingSummary.
        /// </summary>
        private void cameraBox_Save(Image cameraFrame, string comment)
        {
            try
            {
                string filename = fileOperations.Save(startingData.DefaultAttachmentsDir, startingData.Username, cameraFrame);

                attachments.Add(new JsonAttachment() { filename = filename, comment = comment });

                // A location photo reaches the summary for the first time here, so the dialog must
                // be shown and filled before the attachment list.
                if (fsm.State == State.TakingNewPhotoForLocation)
                {
                    mainView.ShowSummaryDialog(summaryDialogView);
                    summaryDialogView.ShowGeometryInfo(geometryInfo);
                }

                if (fsm.State != State.ShowingSummaryWithAttachments)
                {
                    mainView.ShowAttachmentsDialog(attachmentDialogView);
                }
                attachmentDialogView.ShowAttachments(geometryInfo.terObject, JsonAttachmentsToTerObjectAttachments(attachments));
                // Attachments are never removed one by one, so the count shown only grows until
                // the list is cleared.
                mainView.UpdateNumberOfAttachments(attachments.Count);

                fsm.Fire(Trigger.SavePhotoClicked);



            }
            catch (Exception e)
            {
                MessageBox.Show(Form.ActiveForm, e.Message, "Terrain", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fsm.Fire(Trigger.CancelClicked);
            }
        }

        /// <summary>
        /// Only the location-photo flow told the host to save a point, so only that flow sends
        /// CancelGeometry. In both flows CancelClicked then moves on, to Start or to
        /// ShowingSummary.
        /// </summary>
        private void cameraBox_Cancel()
        {
            if (fsm.State == State.TakingNewPhotoForLocation)
            {
                callbackHandler.HandleEvent(CreateCallbackCommand(RegisterBoxMessageType.CancelGeometry));
            }
            fsm.Fire(Trigger.CancelClicked);
        }
    }
}
