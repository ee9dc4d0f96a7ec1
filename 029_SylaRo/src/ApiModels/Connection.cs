/*
 * Response model for one connection record: identifier, name, company, status and category, all
 * held as plain strings.
 */
using RestSharp.Deserializers;

namespace SylaRo.ApiModels
{
    public class Connection : BaseEntity
    {
            public string Id { get; set; }
            public string Name { get; set; }
            public string Company { get; set; }
            public string Status { get; set; }
            public string Category { get; set; }

    }
}
