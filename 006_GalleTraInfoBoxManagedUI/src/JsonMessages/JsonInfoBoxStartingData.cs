namespace GalleTraCommon.JsonMessages
{
    /// <summary>
    /// The host's start message for the info box.
    /// </summary>
    public class JsonInfoBoxStartingData
    {
        public JsonWindowPosition parentWindowPosition { get; set; }
        public int formWidthPercentage { get; set; }
        public string projectId { get; set; }
    }
}
