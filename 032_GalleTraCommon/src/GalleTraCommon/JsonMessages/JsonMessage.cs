using Newtonsoft.Json;

namespace GalleTraCommon.JsonMessages
{
    /// <summary>
    /// The envelope of every message between the host and a dialog.
    /// </summary>
    public class JsonMessage
    {
        public string component { get; set; }
        public string messageType { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string data { get; set; }
    }

    /// <summary>
    /// A label and its value, as the host sends geometry, attributes and choice lists.
    /// </summary>
    public class JsonMessageProperty
    {
        public string label { get; set; }
        public string value { get; set; }
    }

    public class JsonPoint
    {
        public int x { get; set; }
        public int y { get; set; }
    }

    /// <summary>
    /// The host window's corners in screen coordinates, part of each start message.
    /// </summary>
    public class JsonWindowPosition
    {
        public JsonPoint topLeft { get; set; }
        public JsonPoint bottomRight { get; set; }
    }
}
