/*
 * A last-seen value kept as a raw string, plus the last Position.
 */
using RestSharp.Deserializers;

namespace SylaRo.ApiModels
{
    public class UnitStatus : BaseEntity
    {
        public string LastSeen { get; set; }
        public Position LastPosition { get; set; }
    }
}
