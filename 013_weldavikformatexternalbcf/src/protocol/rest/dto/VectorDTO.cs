/*
 * Mutable 3D direction with double components, zero until set.
 */
namespace weldavik.format.external.bcf.protocol.rest.dto {
    public class VectorDTO
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }
    }
}
