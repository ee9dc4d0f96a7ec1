/*
 * Deserializes the starting JSON once and exposes the parts the view reads: the area list, the
 * parent window corners, the form width percentage, the project id and a fixed title resource id.
 */
using System.Drawing;

using Newtonsoft.Json;

using GalleTraCommon.JsonMessages;

namespace GalleTraMapAreasManagedUI.Models
{
    public class StartViewModel
    {
        JsonMapAreasStartingData startingData;

        public StartViewModel(string json)
        {
            this.startingData = JsonConvert.DeserializeObject<JsonMapAreasStartingData>(json);
        }
        public JsonMapArea[] MapAreas()
        {
            // Returns the deserialized array itself; the view copies it into its own array rather
            // than changing it.
            return startingData.mapAreas;
        }

        /// <summary>
        /// A fixed id that the view turns into the tab caption through DrcResources.GetString.
        /// </summary>
        public uint Title { get { return 1716;} }
        public Point ParentWindowUpperLeft { get { return new Point(startingData.parentWindowPosition.topLeft.x, startingData.parentWindowPosition.topLeft.y); } }
        public Point ParrentWindowBottomRight { get { return new Point(startingData.parentWindowPosition.bottomRight.x, startingData.parentWindowPosition.bottomRight.y); } }
        public int FormWidthPercentage { get { return startingData.formWidthPercentage; } }
        public string ProjectId { get { return this.startingData.projectId; } }
    }
}
