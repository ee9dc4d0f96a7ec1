using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serialization;

namespace TerProAdmModule.Utils
{
    /// <summary>
    /// Writes request bodies and reads answers with Json.NET, so the models' Json.NET attributes
    /// (their converters) apply to what the data API is sent too.
    /// </summary>
    public class JsonNetRestSerializer : IRestSerializer
    {
        public string[] SupportedContentTypes { get; } = { "application/json", "text/json", "*+json" };

        public DataFormat DataFormat => DataFormat.Json;

        public string ContentType { get; set; } = "application/json";

        public string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public string Serialize(Parameter parameter)
        {
            return Serialize(parameter.Value);
        }

        public T Deserialize<T>(IRestResponse response)
        {
            return JsonConvert.DeserializeObject<T>(response.Content);
        }
    }
}
