/*
 * A perspective camera: its position, view direction, up vector, field of view and aspect ratio.
 */
using System;

namespace weldavik.format.external.bcf.protocol.xml.dto
{
    public class PerspectiveCameraDTO
    {
        public PointDTO CameraViewPoint { get; set; } 
        public VectorDTO CameraDirection { get; set; } 
        public VectorDTO CameraUpVector { get; set; }
        public Double FieldOfView { get; set; }
        public Double AspectRatio { get; set; }
    }
}
