/*
 * Wraps a v30 component, the schema element that VisualizationInfoWrapper30 places in a
 * visualization's selection, and forwards its originating system, authoring tool id and IFC GUID.
 * That wrapper reaches the underlying object through Schema when it assigns a selection.
 */
using System;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v30.VisualizationInfo
{
    using v30 = weldavik.format.external.bcf.protocol.xml.schema.v30;

    public class ComponentWrapper30 : IComponentWrapper
    {
        private readonly v30.Component m_schema;

        public ComponentWrapper30()
        {
            m_schema = new v30.Component();
        }

        public ComponentWrapper30(v30.Component schema)
        {
            // Null is refused, so the forwarders never need a check.
            m_schema = schema ?? throw new ArgumentNullException(nameof(schema));
        }

        public v30.Component Schema => m_schema;

        public string OriginatingSystem
        {
            get => m_schema.OriginatingSystem;
            set => m_schema.OriginatingSystem = value;
        }

        public string AuthoringToolId
        {
            get => m_schema.AuthoringToolId;
            set => m_schema.AuthoringToolId = value;
        }

        public string IfcGuid
        {
            get => m_schema.IfcGuid;
            set => m_schema.IfcGuid = value;
        }
    }
}
