namespace weldavik.format.external.bcf.protocol.xml.schema.v21 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ComponentVisibility {
        
        private Component[] exceptionsField;
        
        private bool defaultVisibilityField;
        
        private bool defaultVisibilityFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Component[] Exceptions {
            get {
                return this.exceptionsField;
            }
            set {
                this.exceptionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool DefaultVisibility {
            get {
                return this.defaultVisibilityField;
            }
            set {
                this.defaultVisibilityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DefaultVisibilitySpecified {
            get {
                return this.defaultVisibilityFieldSpecified;
            }
            set {
                this.defaultVisibilityFieldSpecified = value;
            }
        }
    }
}
