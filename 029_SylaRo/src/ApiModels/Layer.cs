/*
 * Layer entry inside a Definition: numeric Id plus a name.
 */
using RestSharp.Deserializers;

namespace SylaRo.ApiModels
{
    public class Layer : BaseEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }

    }
}
