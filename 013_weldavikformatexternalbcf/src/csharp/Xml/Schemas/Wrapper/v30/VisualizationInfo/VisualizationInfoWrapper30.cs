/*
 * Wraps a v30 visualization info, which holds one camera in a single Item slot plus an optional
 * component selection. The camera properties test the runtime type of Item, so at most one of
 * PerspectiveCamera and OrthogonalCamera is non-null at a time, and assigning either one replaces
 * whatever camera was there. Components converts between the schema Selection array and component
 * wrappers.
 */
using System.Collections.Generic;
using System.Linq;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v30.VisualizationInfo
{
    using v30 = weldavik.format.external.bcf.protocol.xml.schema.v30;

    public class VisualizationInfoWrapper30 : IVisualizationInfoWrapper
    {
        private v30.VisualizationInfo m_schema;

        public VisualizationInfoWrapper30(bool isDeleted)
        {
            m_schema = new v30.VisualizationInfo
            {
                IsDeleted = isDeleted
            };
        }

        public VisualizationInfoWrapper30(v30.VisualizationInfo visInfo)
        {
            // There is no null check here, and every member dereferences m_schema, so visInfo must
            // not be null.
            m_schema = visInfo;
        }

        public v30.VisualizationInfo Schema => m_schema;

        public bool IsDeleted
        {
            get => m_schema.IsDeleted;
            private set => m_schema.IsDeleted = value;
        }

        public string Guid
        {
            get { return m_schema.Guid; }
            set { m_schema.Guid = value; }
        }

        public IPerspectiveCameraWrapper PerspectiveCamera
        {
            get
            {
                // Gives null when Item is empty or holds an orthogonal camera; otherwise it gives
                // a new wrapper sharing the stored camera, so edits persist.
                if (m_schema.Item == null || !(m_schema.Item is v30.PerspectiveCamera))
                {
                    return null;
                }

                return new PerspectiveCameraWrapper30((v30.PerspectiveCamera)m_schema.Item);
            }
            set
            {
                // A null value is ignored, so this setter cannot remove a camera.
                if (value == null)
                {
                    return;
                }

                // The cast requires a PerspectiveCameraWrapper30. Storing it overwrites any
                // orthogonal camera, after which OrthogonalCamera reads null.
                m_schema.Item = ((PerspectiveCameraWrapper30)value).Schema;
            }
        }
        public IOrthogonalCameraWrapper OrthogonalCamera
        {
            get
            {
                // Mirrors the perspective getter: null unless Item holds an orthogonal camera.
                if (m_schema.Item == null || !(m_schema.Item is v30.OrthogonalCamera))
                {
                    return null;
                }

                return new OrthogonalCameraWrapper30((v30.OrthogonalCamera)m_schema.Item);
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                m_schema.Item = ((OrthogonalCameraWrapper30)value).Schema;
            }
        }
        public List<IComponentWrapper> Components
        {
            get
            {
                // Gives null, not an empty list, when there is no selection, so callers must
                // check.
                if (m_schema?.Components?.Selection != null)
                {
                    return m_schema.Components.Selection.Select(component => new ComponentWrapper30(component)).ToList<IComponentWrapper>();
                }

                return null;
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                // Each element must be a ComponentWrapper30, or the cast throws
                // InvalidCastException.
                var components = value.Select((IComponentWrapper c) => ((ComponentWrapper30)c).Schema).ToArray();

                // The whole Components element is rebuilt, so earlier visibility settings are
                // replaced by DefaultVisibility = true. An empty list gives an empty Selection.
                m_schema.Components = new v30.Components()
                {
                    Selection = components,
                    Visibility = new v30.ComponentVisibility
                    {
                        DefaultVisibility = true
                    }
                };
            }
        }
    }
}
