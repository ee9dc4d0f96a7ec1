/*
 * Adapts a BCF 2.1 perspective camera schema object to IPerspectiveCameraWrapper. It converts the
 * view point, direction and up vector to and from DTOs and passes the field of view straight
 * through. Unlike the orthogonal wrapper, the Schema setter can swap the wrapped object, and every
 * property then works on the new one.
 */
using weldavik.format.external.bcf.protocol.xml.dto;
using weldavik.format.external.bcf.protocol.xml.schema.v21;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v21.VisualizationInfo
{
    public class PerspectiveCameraWrapper21 : IPerspectiveCameraWrapper
    {
        private protocol.xml.schema.v21.PerspectiveCamera m_schema;

        public PerspectiveCameraWrapper21()
        {
            // The three nested members are created so that the DTO getters below can read a
            // freshly made camera.
            m_schema = new protocol.xml.schema.v21.PerspectiveCamera
            {
                CameraViewPoint = new Point(),
                CameraDirection = new Direction(),
                CameraUpVector = new Direction()
            }; 
        }

        public PerspectiveCameraWrapper21(protocol.xml.schema.v21.PerspectiveCamera schema)
        {
            m_schema = schema;
        }

        /// <summary>
        /// VisualizationInfoWrapper21 reads this to store the camera. It is the same instance, so
        /// later property writes through this wrapper still change that camera.
        /// </summary>
        public protocol.xml.schema.v21.PerspectiveCamera Schema
        {
            get => m_schema;
            set => m_schema = value;
        }


        #region Interface IPerspectiveCameraWrapper

        public PointDTO ViewPoint
        {
            get => new PointDTO
            {
                X = m_schema.CameraViewPoint.X,
                Y = m_schema.CameraViewPoint.Y,
                Z = m_schema.CameraViewPoint.Z
            };
            // The schema's Point is replaced rather than edited, so a Point obtained earlier from
            // Schema.CameraViewPoint no longer belongs to the camera once this runs.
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
            // As in the orthogonal wrapper, this reads 1 and drops any assigned value.
            get => 1;
            set => _ = value;
        }

        public double FieldOfView
        {
            get => m_schema.FieldOfView;
            set => m_schema.FieldOfView = value;
        }

        #endregion
    }
}
