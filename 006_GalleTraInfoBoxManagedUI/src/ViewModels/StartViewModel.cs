/*
 * Deserializes the host's starting JSON once, in the constructor. It exposes the parent window's
 * corners, the form width percentage and the project id. The title and info text are fixed
 * resource ids.
 */
using System.Drawing;
using GalleTraCommon.JsonMessages;

namespace GalleTraInfoBoxManagedUI.ViewModels
{
    public class StartViewModel
    {
        private JsonInfoBoxStartingData startingData;

        public StartViewModel(string json)
        {
            startingData = Newtonsoft.Json.JsonConvert.DeserializeObject<JsonInfoBoxStartingData>(json);
        }

        public uint Title => 1001U;
        public uint InfoText => 1002U;

        /// <summary>
        /// A new Point is built on every read, from the deserialized corner coordinates.
        /// </summary>
        public Point ParentWindowUpperLeft => new Point(startingData.parentWindowPosition.topLeft.x, startingData.parentWindowPosition.topLeft.y);
        public Point ParrentWindowBottomRight => new Point(startingData.parentWindowPosition.bottomRight.x, startingData.parentWindowPosition.bottomRight.y);
        /// <summary>
        /// Passed through as given; this class does not check its range.
        /// </summary>
        public int FormWidthPercentage => startingData.formWidthPercentage;
        public string ProjectId => startingData.projectId;
    }
}
