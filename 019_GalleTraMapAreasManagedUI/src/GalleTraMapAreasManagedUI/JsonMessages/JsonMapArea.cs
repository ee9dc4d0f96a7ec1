using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalleTraCommon.JsonMessages
{
    /// <summary>
    /// A map area of the host's list. Only the name is shown; every other field the host sends is
    /// kept and goes back unchanged in the navigate message.
    /// </summary>
    public class JsonMapArea
    {
        public string name { get; set; }

        [JsonExtensionData]
        public IDictionary<string, JToken> otherFields { get; set; }
    }

    /// <summary>
    /// The host's start message for the map areas window.
    /// </summary>
    public class JsonMapAreasStartingData
    {
        public JsonWindowPosition parentWindowPosition { get; set; }
        public int formWidthPercentage { get; set; }
        public string projectId { get; set; }
        public JsonMapArea[] mapAreas { get; set; }
    }
}
