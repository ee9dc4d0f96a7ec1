/*
 * Vendor record nested in System: id, name, company and a production-ready flag.
 */
using RestSharp.Deserializers;

namespace SylaRo.ApiModels
{
    public class VendorInfo : BaseEntity
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Company { get; set; }
        public bool ProductionReady { get; set; }
    }
}
