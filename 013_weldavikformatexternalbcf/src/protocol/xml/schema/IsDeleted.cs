// IsDeleted marks an element that was deleted in the program. It is not part of the schema, so it
// is never written to or read from the file.
namespace weldavik.format.external.bcf.protocol.xml.schema {
    using System.Xml.Serialization;

    public partial class Topic { [XmlIgnore] public bool IsDeleted { get; set; } }
    public partial class ViewPoint { [XmlIgnore] public bool IsDeleted { get; set; } }
}
