namespace weldavik.format.external.bcf.protocol.xml.schema.v21 {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class VisualizationInfoBitmap {
        
        private BitmapFormat bitmapField;
        
        private string referenceField;
        
        private Point locationField;
        
        private Direction normalField;
        
        private Direction upField;
        
        private double heightField;
        
        /// <remarks/>
        public BitmapFormat Bitmap {
            get {
                return this.bitmapField;
            }
            set {
                this.bitmapField = value;
            }
        }
        
        /// <remarks/>
        public string Reference {
            get {
                return this.referenceField;
            }
            set {
                this.referenceField = value;
            }
        }
        
        /// <remarks/>
        public Point Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        /// <remarks/>
        public Direction Normal {
            get {
                return this.normalField;
            }
            set {
                this.normalField = value;
            }
        }
        
        /// <remarks/>
        public Direction Up {
            get {
                return this.upField;
            }
            set {
                this.upField = value;
            }
        }
        
        /// <remarks/>
        public double Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
    }
}
