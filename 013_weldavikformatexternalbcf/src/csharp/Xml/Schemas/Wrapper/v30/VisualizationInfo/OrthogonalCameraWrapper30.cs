/*
 * Presents a v30 orthogonal camera as DTO values: getters copy the schema's point and direction
 * fields into new PointDTO and VectorDTO objects, and setters build fresh schema objects from a
 * DTO. Because reads return copies, changing a returned DTO leaves the camera untouched until it
 * is assigned back. VisualizationInfoWrapper30 stores Schema as the camera item of a
 * visualization.
 */
using weldavik.format.external.bcf.protocol.xml.dto;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v30.VisualizationInfo
{
    using v30 = weldavik.format.external.bcf.protocol.xml.schema.v30;

    public class OrthogonalCameraWrapper30 : IOrthogonalCameraWrapper
    {
        private readonly v30.OrthogonalCamera m_schema;

        public OrthogonalCameraWrapper30()
        {
            // The three vectors are created up front so the getters can read them before any
            // setter has run.
            m_schema = new v30.OrthogonalCamera()
            {
                CameraViewPoint = new v30.Point(),
                CameraDirection = new v30.Direction(),
                CameraUpVector = new v30.Direction()
            };
        }

        public OrthogonalCameraWrapper30(v30.OrthogonalCamera schema)
        {
            // The getters also need CameraViewPoint, CameraDirection and CameraUpVector to be
            // present in the object passed here.
            m_schema = schema;
        }

        public v30.OrthogonalCamera Schema => m_schema;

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
                // The whole point is replaced rather than edited, so a reference to the previous
                // v30.Point no longer tracks the camera. For example, assigning {X=1, Y=2, Z=3}
                // gives a new CameraViewPoint of (1, 2, 3).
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
        /// Passed through unchanged, with no range check.
        /// </summary>
        public double ViewToWorldScale
        {
            get => m_schema.ViewToWorldScale;
            set => m_schema.ViewToWorldScale = value;
        }
    }
}
