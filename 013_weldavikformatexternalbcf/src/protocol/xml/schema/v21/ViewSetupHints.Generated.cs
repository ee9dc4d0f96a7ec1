namespace weldavik.format.external.bcf.protocol.xml.schema.v21 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ViewSetupHints {
        
        private bool spacesVisibleField;
        
        private bool spacesVisibleFieldSpecified;
        
        private bool spaceBoundariesVisibleField;
        
        private bool spaceBoundariesVisibleFieldSpecified;
        
        private bool openingsVisibleField;
        
        private bool openingsVisibleFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SpacesVisible {
            get {
                return this.spacesVisibleField;
            }
            set {
                this.spacesVisibleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpacesVisibleSpecified {
            get {
                return this.spacesVisibleFieldSpecified;
            }
            set {
                this.spacesVisibleFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SpaceBoundariesVisible {
            get {
                return this.spaceBoundariesVisibleField;
            }
            set {
                this.spaceBoundariesVisibleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpaceBoundariesVisibleSpecified {
            get {
                return this.spaceBoundariesVisibleFieldSpecified;
            }
            set {
                this.spaceBoundariesVisibleFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool OpeningsVisible {
            get {
                return this.openingsVisibleField;
            }
            set {
                this.openingsVisibleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OpeningsVisibleSpecified {
            get {
                return this.openingsVisibleFieldSpecified;
            }
            set {
                this.openingsVisibleFieldSpecified = value;
            }
        }
    }
}
