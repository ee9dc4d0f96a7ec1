/*
 * Perspective camera of a viewpoint: eye position, view direction, up vector, field of view, and
 * an optional aspect ratio that is null when absent.
 */
namespace weldavik.format.external.bcf.protocol.rest.dto
{
    public class PerspectiveCameraDTO : AbstractBcfDTO
    {
        public PerspectiveCameraDTO(string bcfVersion) 
            : base( bcfVersion )
        {
        }

        public PointDTO CameraViewPoint { get; set; }

        public VectorDTO CameraDirection { get; set; }

        public VectorDTO CameraUpVector { get; set; }

        public double FieldOfView { get; set; }

        public double? AspectRatio { get; set; }
    }
}
