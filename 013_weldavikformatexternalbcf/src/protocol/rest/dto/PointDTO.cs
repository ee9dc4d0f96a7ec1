/*
 * Mutable 3D position with double coordinates, at the origin until set.
 */
namespace weldavik.format.external.bcf.protocol.rest.dto {
    public class PointDTO
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }
    }
}
