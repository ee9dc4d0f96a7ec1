using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.weldavik-cad.com/schemas/generallist/1")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.weldavik-cad.com/schemas/generallist/1", IsNullable=false)]
public partial class Items {
    
    private string[] items1Field;
    
    [System.Xml.Serialization.XmlElementAttribute("Item")]
    public string[] Items1 {
        get {
            return this.items1Field;
        }
        set {
            this.items1Field = value;
        }
    }
}
