/*
 * A 3D vector with double components, used for the camera direction and the up vector.
 */
using System;

namespace weldavik.format.external.bcf.protocol.xml.dto
{
    public class VectorDTO
    {
        public Double X { get; set; } 
        public Double Y { get; set; } 
        public Double Z { get; set; }
    }
}
