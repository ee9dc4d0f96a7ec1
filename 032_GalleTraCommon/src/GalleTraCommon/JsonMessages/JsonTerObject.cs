using System.Collections.Generic;

namespace GalleTraCommon.JsonMessages
{
    /// <summary>
    /// The "terObject" of a selection or geometry message, as the host sends it.
    /// </summary>
    public class JsonTerObject
    {
        public string objectType { get; set; }
        public string description { get; set; }
        public bool? isDeletable { get; set; }
        public string applayerName { get; set; }
        public List<JsonMessageProperty> geometry { get; set; }
        public List<JsonMessageProperty> attributes { get; set; }
        public List<JsonTerAttachment> attachments { get; set; }
        public List<string> postNumbers { get; set; }
        public Distances distances { get; set; }
        public string modelName { get; set; }
        public bool? hasCrossSection { get; set; }
        public bool? hasLongSection { get; set; }
        public string admDataInformation { get; set; }
        public string admDataDescription { get; set; }
        public string admDataEmployer { get; set; }
    }

    public class JsonTerAttachment
    {
        public string type { get; set; }
        public string name { get; set; }
        public string absolutePath { get; set; }
        public string url { get; set; }
        public string signature { get; set; }
        public string remarks { get; set; }
        public string chain { get; set; }
    }

    /// <summary>
    /// Where the user stands relative to the object, as the host computes it while the locate tab
    /// is open: horizontal and vertical distance, and for line objects station and offset.
    /// </summary>
    public class Distances
    {
        public string horizontal { get; set; }
        public string vertical { get; set; }
        public string station { get; set; }
        public string offset { get; set; }
    }
}
