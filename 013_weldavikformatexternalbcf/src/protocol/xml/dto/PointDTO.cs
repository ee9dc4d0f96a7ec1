/*
 * A 3D point with double coordinates, used as a camera position.
 */
using System;

namespace weldavik.format.external.bcf.protocol.xml.dto
{
    public class PointDTO
    {
        public Double X { get; set; }
        public Double Y { get; set; }
        public Double Z { get; set; }
    }
}
