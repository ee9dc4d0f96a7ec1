/*
 * Adapts a BCF 2.1 orthogonal camera schema object to IOrthogonalCameraWrapper by converting its
 * view point, direction and up vector to and from PointDTO and VectorDTO. Getters copy the
 * coordinates into new DTOs. Setters replace the schema member with a new object built from the
 * DTO, so the DTOs never share state with the schema.
 */
using weldavik.format.external.bcf.protocol.xml.dto;
using weldavik.format.external.bcf.protocol.xml.schema.v21;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v21.VisualizationInfo
{
    public class OrthogonalCameraWrapper21 : IOrthogonalCameraWrapper
    {
        private readonly protocol.xml.schema.v21.OrthogonalCamera m_schema;

        public OrthogonalCameraWrapper21()
        {
            // The view point, direction and up vector are created up front so that the getters can
            // run on a new camera without hitting null members.
            m_schema = new protocol.xml.schema.v21.OrthogonalCamera
            {
                CameraViewPoint = new Point(),
                CameraDirection = new Direction(),
                CameraUpVector = new Direction()
            };
        }

        public OrthogonalCameraWrapper21(protocol.xml.schema.v21.OrthogonalCamera schema)
        {
            m_schema = schema;
        }

        public protocol.xml.schema.v21.OrthogonalCamera Schema => m_schema;

        #region Interface IOrthogonalCameraWrapper

        public PointDTO ViewPoint
        {
            // The DTO is a copy, so changing its X, Y or Z leaves the camera as it is. Assign the
            // property to move the camera; Direction and UpVector behave the same way.
            get => new PointDTO
            {
                X = m_schema.CameraViewPoint.X,
                Y = m_schema.CameraViewPoint.Y,
                Z = m_schema.CameraViewPoint.Z
            };
            set => m_schema.CameraViewPoint = new Point
            {
                X = value.X,
                Y = value.Y,
                Z = value.Z
            };
        }

        public VectorDTO Direction
        {
            get => new VectorDTO
            {
                X = m_schema.CameraDirection.X,
                Y = m_schema.CameraDirection.Y,
                Z = m_schema.CameraDirection.Z
            };
            set => m_schema.CameraDirection = new Direction
            {
                X = value.X,
                Y = value.Y,
                Z = value.Z
            };
        }

        public VectorDTO UpVector
        {
            get => new VectorDTO
            {
                X = m_schema.CameraUpVector.X,
                Y = m_schema.CameraUpVector.Y,
                Z = m_schema.CameraUpVector.Z
            };
            set => m_schema.CameraUpVector = new Direction()
            {
                X = value.X,
                Y = value.Y,
                Z = value.Z
            };
        }

        public double AspectRatio
        {
            // This always reads 1, and the setter discards its value, so an aspect ratio assigned
            // here is never stored in the schema object.
            get => 1;
            set => _ = value;
        }

        public double ViewToWorldScale
        {
            get => m_schema.ViewToWorldScale;
            set => m_schema.ViewToWorldScale = value;
        }

        #endregion
    }
}
