/*
 * Wraps the host's starting JSON for the start dialog and main view. Values come from the
 * deserialized message on each read, except CameraAvailable, which the caller supplies.
 */
using System.Drawing;
using GalleTraCommon.JsonMessages;

namespace GalleTraRegisterBoxManagedUI.Models
{
    public class StartViewModel
    {
        private JsonRegisterBoxStartingData startingData;

        /// <summary>
        /// The JSON is parsed once here. The window getters read nested objects, so
        /// parentWindowPosition with topLeft and bottomRight must be present in it, or reading
        /// those properties throws.
        /// </summary>
        public StartViewModel(string json, bool isCameraAvailable)
        {
            startingData = Newtonsoft.Json.JsonConvert.DeserializeObject<GalleTraCommon.JsonMessages.JsonRegisterBoxStartingData>(json);
            CameraAvailable = isCameraAvailable;
        }


        public Point ParentWindowUpperLeft
        {
            get { return new Point(startingData.parentWindowPosition.topLeft.x, startingData.parentWindowPosition.topLeft.y); }
        }

        public Point ParrentWindowBottomRight
        {
            get { return new Point(startingData.parentWindowPosition.bottomRight.x, startingData.parentWindowPosition.bottomRight.y); }
        }

        public bool LocationAvailable
        {
            get { return startingData.locationAvailable; }
        }

        /// <summary>
        /// Set only from the constructor argument; the presenter passes true when at least one
        /// camera was counted.
        /// </summary>
        public bool CameraAvailable { get; private set; }


        public int FormWidthPercentage
        {
            get { return startingData.formWidthPercentage; }
        }

        public string Username
        {
            get { return startingData.userName; }
        }

        public string DefaultAttachmentsDir
        {
            get { return startingData.defaultAttachmentsDir; }
        }
    }
}
