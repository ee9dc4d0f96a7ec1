/*
 * An orthogonal camera: its position, view direction, up vector, view-to-world scale and aspect
 * ratio.
 */
namespace weldavik.format.external.bcf.protocol.xml.dto
{
    public class OrthogonalCameraDTO
    {
        public PointDTO CameraViewPoint { get; set; }
        public VectorDTO CameraDirection { get; set; }
        public VectorDTO CameraUpVector { get; set; }
        public double ViewToWorldScale { get; set; }
        public double AspectRatio { get; set; }
    }
}
