using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.weldavik-cad.com/schemas/classification_mapping/1")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.weldavik-cad.com/schemas/classification_mapping/1", IsNullable=false)]
public partial class ClassificationMapping {
    
    private string idField;
    
    private string sourceIdField;
    
    private string classificationIdField;
    
    private string sourceRootField;
    
    private string classificationRootField;
    
    private bool multipleSourceField;
    
    private bool multipleClassificationField;
    
    private string layoutTypeField;
    
    private string classificationFilterField;
    
    private ClassificationMappingEntry[] entriesField;
    
    public string Id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
    
    public string SourceId {
        get {
            return this.sourceIdField;
        }
        set {
            this.sourceIdField = value;
        }
    }
    
    public string ClassificationId {
        get {
            return this.classificationIdField;
        }
        set {
            this.classificationIdField = value;
        }
    }
    
    public string SourceRoot {
        get {
            return this.sourceRootField;
        }
        set {
            this.sourceRootField = value;
        }
    }
    
    public string ClassificationRoot {
        get {
            return this.classificationRootField;
        }
        set {
            this.classificationRootField = value;
        }
    }
    
    public bool MultipleSource {
        get {
            return this.multipleSourceField;
        }
        set {
            this.multipleSourceField = value;
        }
    }
    
    public bool MultipleClassification {
        get {
            return this.multipleClassificationField;
        }
        set {
            this.multipleClassificationField = value;
        }
    }
    
    public string LayoutType {
        get {
            return this.layoutTypeField;
        }
        set {
            this.layoutTypeField = value;
        }
    }
    
    public string ClassificationFilter {
        get {
            return this.classificationFilterField;
        }
        set {
            this.classificationFilterField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayItemAttribute("Entry", IsNullable=false)]
    public ClassificationMappingEntry[] Entries {
        get {
            return this.entriesField;
        }
        set {
            this.entriesField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.weldavik-cad.com/schemas/classification_mapping/1")]
public partial class ClassificationMappingEntry {
    
    private string sourceItemIdField;
    
    private string classificationItemIdField;
    
    public string SourceItemId {
        get {
            return this.sourceItemIdField;
        }
        set {
            this.sourceItemIdField = value;
        }
    }
    
    public string ClassificationItemId {
        get {
            return this.classificationItemIdField;
        }
        set {
            this.classificationItemIdField = value;
        }
    }
}
