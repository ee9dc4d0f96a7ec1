namespace weldavik.format.external.bcf.protocol.xml.schema.v21 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Component {
        
        private string originatingSystemField;
        
        private string authoringToolIdField;
        
        private string ifcGuidField;
        
        /// <remarks/>
        public string OriginatingSystem {
            get {
                return this.originatingSystemField;
            }
            set {
                this.originatingSystemField = value;
            }
        }
        
        /// <remarks/>
        public string AuthoringToolId {
            get {
                return this.authoringToolIdField;
            }
            set {
                this.authoringToolIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="normalizedString")]
        public string IfcGuid {
            get {
                return this.ifcGuidField;
            }
            set {
                this.ifcGuidField = value;
            }
        }
    }
}
