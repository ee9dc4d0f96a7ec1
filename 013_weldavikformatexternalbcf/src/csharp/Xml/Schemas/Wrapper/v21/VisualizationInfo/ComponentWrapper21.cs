/*
 * Exposes a BCF 2.1 visualization component's originating system, authoring tool id and IFC guid
 * through IComponentWrapper. Each property reads and writes the wrapped schema object directly.
 */
using System;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v21.VisualizationInfo
{
    public class ComponentWrapper21 : IComponentWrapper
    {
        #region Constructor

        private readonly protocol.xml.schema.v21.Component m_schema;

        public ComponentWrapper21()
        {
            m_schema = new protocol.xml.schema.v21.Component();
        }

        public ComponentWrapper21(protocol.xml.schema.v21.Component schema)
        {
            m_schema = schema ?? throw new ArgumentNullException(nameof(schema));
        }

        /// <summary>
        /// The Components setter of VisualizationInfoWrapper21 reads this and places the same
        /// object in its selection array. Later edits through this wrapper therefore still reach
        /// that visualization info.
        /// </summary>
        public protocol.xml.schema.v21.Component Schema => m_schema;

        #endregion

        #region Interface IComponentWrapper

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

        #endregion
    }
}
