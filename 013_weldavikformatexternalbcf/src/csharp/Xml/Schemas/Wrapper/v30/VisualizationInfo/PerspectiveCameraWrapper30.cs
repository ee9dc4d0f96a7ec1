/*
 * Presents a v30 perspective camera through DTOs: each read copies the schema's position,
 * direction or up vector into a new DTO, and each write builds a new schema point or direction
 * from the given DTO. Changes to a returned DTO do not reach the camera until it is assigned back.
 * Unlike the orthogonal wrapper, Schema can be swapped, and FieldOfView is forwarded to the
 * schema.
 */
using weldavik.format.external.bcf.protocol.xml.dto;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v30.VisualizationInfo
{
    using v30 = weldavik.format.external.bcf.protocol.xml.schema.v30;

    public class PerspectiveCameraWrapper30 : IPerspectiveCameraWrapper
    {
        /// <summary>
        /// This field is not readonly because the Schema setter can put another schema camera in
        /// place, after which every property reads and writes the new one.
        /// </summary>
        private v30.PerspectiveCamera m_schema;

        public PerspectiveCameraWrapper30()
        {
            // Vectors are allocated here so the getters work on a new camera before anything is
            // set.
            m_schema = new v30.PerspectiveCamera()
            {
                CameraViewPoint = new v30.Point(),
                CameraDirection = new v30.Direction(),
                CameraUpVector = new v30.Direction()
            };
        }

        public PerspectiveCameraWrapper30(v30.PerspectiveCamera schema)
        {
            // The getters dereference the three vector members, so the given camera needs all of
            // them.
            m_schema = schema;
        }

        public v30.PerspectiveCamera Schema { get => m_schema; set => m_schema = value; }

        public PointDTO ViewPoint
        {
            get => new PointDTO()
            {
                X = m_schema.CameraViewPoint.X,
                Y = m_schema.CameraViewPoint.Y,
                Z = m_schema.CameraViewPoint.Z,
            };
            set
            {
                m_schema.CameraViewPoint = new v30.Point
                {
                    X = value.X,
                    Y = value.Y,
                    Z = value.Z
                };
            }
        }

        public VectorDTO Direction
        {
            get => new VectorDTO()
            {
                X = m_schema.CameraDirection.X,
                Y = m_schema.CameraDirection.Y,
                Z = m_schema.CameraDirection.Z,
            };
            set
            {
                // A new Direction replaces the old one; for example, a VectorDTO of (0, 0, -1)
                // becomes a CameraDirection of (0, 0, -1).
                m_schema.CameraDirection = new v30.Direction
                {
                    X = value.X,
                    Y = value.Y,
                    Z = value.Z
                };
            }
        }

        public VectorDTO UpVector
        {
            get => new VectorDTO()
            {
                X = m_schema.CameraUpVector.X,
                Y = m_schema.CameraUpVector.Y,
                Z = m_schema.CameraUpVector.Z,
            };
            set
            {
                m_schema.CameraUpVector = new v30.Direction()
                {
                    X = value.X,
                    Y = value.Y,
                    Z = value.Z
                };
            }
        }

        public double AspectRatio { get => 1d; set { } }


        /// <summary>
        /// Forwarded as is, with no range check.
        /// </summary>
        public double FieldOfView { get => m_schema.FieldOfView; set => m_schema.FieldOfView = value; }
    }
}
