/*
 * One label text paired with its locale, listed under UnitTypes.
 */
using RestSharp.Deserializers;

namespace SylaRo.ApiModels
{
    public class LocalizedLabel :BaseEntity
    {
            public string Label { get; set; }
            public string Locale { get; set; }
    }
}
