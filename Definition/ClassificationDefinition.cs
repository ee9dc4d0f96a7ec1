using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.weldavik-cad.com/schemas/classification_definition/1")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.weldavik-cad.com/schemas/classification_definition/1", IsNullable=false)]
public partial class ClassificationDefinition {
    
    private string idField;
    
    private string nameField;
    
    private EntriesTypeEntry[] entriesField;
    
    public string Id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
    
    public string Name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayItemAttribute("Entry", IsNullable=false)]
    public EntriesTypeEntry[] Entries {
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
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.weldavik-cad.com/schemas/classification_definition/1")]
public partial class EntriesTypeEntry {
    
    private string idField;
    
    private string nameField;
    
    private EntriesTypeEntry[] entriesField;
    
    public string Id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
    
    public string Name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayItemAttribute("Entry", IsNullable=false)]
    public EntriesTypeEntry[] Entries {
        get {
            return this.entriesField;
        }
        set {
            this.entriesField = value;
        }
    }
}
