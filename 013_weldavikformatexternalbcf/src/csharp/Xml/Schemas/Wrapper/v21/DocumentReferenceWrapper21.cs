/*
 * Exposes a BCF 2.1 topic document reference through IDocumentReferenceWrapper, either by wrapping
 * an existing schema object or by building a new one from four values. All four properties are
 * read-only views over that object.
 */
namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v21
{
    public class DocumentReferenceWrapper21 : IDocumentReferenceWrapper
    {
        public DocumentReferenceWrapper21(protocol.xml.schema.TopicDocumentReference documentReference)
        {
            SchemaDocumentReference = documentReference;
        }

        public DocumentReferenceWrapper21(string guid, string description, bool isExternal, string referencedDocument)
        {
            SchemaDocumentReference = new protocol.xml.schema.TopicDocumentReference { Guid = guid, Description = description, isExternal = isExternal, ReferencedDocument = referencedDocument };
        }

        /// <summary>
        /// This is the wrapped instance itself, which the DocumentReference setter of
        /// TopicWrapper21 collects into the topic's array.
        /// </summary>
        public protocol.xml.schema.TopicDocumentReference SchemaDocumentReference { get; }

        public string Guid => SchemaDocumentReference.Guid;

        public string Description => SchemaDocumentReference.Description;

        public bool IsExternal => SchemaDocumentReference.isExternal;

        public string Reference => SchemaDocumentReference.ReferencedDocument;
    }
}
