/*
 * Nested part of an export rule: model, layer and surface types as strings, plus a list of
 * equipment names and a list of Layer entries.
 */
using RestSharp.Deserializers;
using System.Collections.Generic;

namespace SylaRo.ApiModels
{
    public class Definition : BaseEntity
    {
        public string ModelType { get; set; }
        public string LayersType { get; set; }
        public string SurfacesOfLayers { get; set; }
        public List<string> Equipments { get; set; }
        public List<Layer>  Layers { get; set; }
    }
}
