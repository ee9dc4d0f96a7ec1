/*
 * Last known coordinates of a unit: longitude, altitude and latitude, each a double.
 */
using RestSharp.Deserializers;

namespace SylaRo.ApiModels
{
    public class Position : BaseEntity
    {
            public double Long { get; set; }
            public double Altitude { get; set; }
            public double Lat { get; set; }
    }
}
