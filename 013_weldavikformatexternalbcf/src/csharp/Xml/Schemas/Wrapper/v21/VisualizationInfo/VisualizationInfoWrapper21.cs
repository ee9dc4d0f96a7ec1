/*
 * Wraps a BCF 2.1 visualization info schema object and exposes its guid, deleted flag, either
 * camera and its component selection through IVisualizationInfoWrapper. Camera and component reads
 * wrap the schema's own objects in new wrappers, so edits through them change this visualization
 * info. Writes unwrap the concrete 2.1 wrappers and store their schema objects. Null assignments
 * are ignored, so this class cannot clear a camera or the components.
 */
using System.Collections.Generic;
using System.Linq;
using weldavik.format.external.bcf.protocol.xml.schema.v21;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v21.VisualizationInfo
{
    public class VisualizationInfoWrapper21 : IVisualizationInfoWrapper
    {
        private protocol.xml.schema.v21.VisualizationInfo m_schema;

        public VisualizationInfoWrapper21(bool isDeleted)
        {
            m_schema = new protocol.xml.schema.v21.VisualizationInfo { IsDeleted = isDeleted};
        }

        public VisualizationInfoWrapper21(protocol.xml.schema.v21.VisualizationInfo visInfo)
        {
            m_schema = visInfo;
        }

        public protocol.xml.schema.v21.VisualizationInfo Schema => m_schema;


        #region Interface IVisualizationInfo

        public bool IsDeleted
        {
            get => m_schema.IsDeleted;
            private set => m_schema.IsDeleted = value;
        }

        public string Guid
        {
            get => m_schema.Guid;
            set => m_schema.Guid = value;
        }

        public IPerspectiveCameraWrapper PerspectiveCamera
        {
            get
            {
                // When the schema has no perspective camera, this returns null rather than an
                // empty camera, so callers must check before use.
                if (m_schema.PerspectiveCamera != null)
                {
                    IPerspectiveCameraWrapper perspective = new PerspectiveCameraWrapper21(m_schema.PerspectiveCamera);
                    return perspective;
                }

                return null;
            }
            set
            {
                // A null value leaves any existing camera in place. A non-null value must be a
                // PerspectiveCameraWrapper21, or the cast throws InvalidCastException.
                if (value == null)
                {
                    return;
                }

                m_schema.PerspectiveCamera = ((PerspectiveCameraWrapper21) value).Schema;
            }
        }

        public IOrthogonalCameraWrapper OrthogonalCamera
        {
            get
            {
                if (m_schema.OrthogonalCamera != null)
                {
                    return new OrthogonalCameraWrapper21(m_schema.OrthogonalCamera);
                }

                return null;
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                m_schema.OrthogonalCamera = ((OrthogonalCameraWrapper21) value).Schema;
            }
        }

        public List<IComponentWrapper> Components
        {
            get
            {
                // The null-conditional chain also covers a null schema passed to the second
                // constructor. A missing level at any point makes the getter return null, not an
                // empty list.
                if (m_schema?.Components?.Selection != null)
                {
                    return m_schema.Components.Selection.Select(component => new ComponentWrapper21(component))
                        .ToList<IComponentWrapper>();
                }

                return null;
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                Component[] comps = value.Select(c => ((ComponentWrapper21) c).Schema).ToArray();

                // The whole Components object is replaced, so earlier visibility settings are
                // dropped and default visibility becomes true. An empty list still produces this
                // object, with an empty selection.
                m_schema.Components = new protocol.xml.schema.v21.Components
                {
                    Selection = comps,
                    Visibility =
                        new ComponentVisibility { DefaultVisibility = true, DefaultVisibilitySpecified = true }
                };
            }
        }

        #endregion
    }
}
