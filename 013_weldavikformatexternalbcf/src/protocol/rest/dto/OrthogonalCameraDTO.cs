/*
 * Orthogonal camera of a viewpoint: eye position, view direction, up vector, view-to-world scale,
 * and an optional aspect ratio that is null when absent.
 */
namespace weldavik.format.external.bcf.protocol.rest.dto
{
    public class OrthogonalCameraDTO : AbstractBcfDTO
    {
        public OrthogonalCameraDTO(string bcfVersion) 
            : base( bcfVersion )
        {
        }

        public PointDTO CameraViewPoint { get; set; }

        public VectorDTO CameraDirection { get; set; }

        public VectorDTO CameraUpVector { get; set; }

        public double ViewToWorldScale { get; set; }

        public double? AspectRatio { get; set; }
    }
}
