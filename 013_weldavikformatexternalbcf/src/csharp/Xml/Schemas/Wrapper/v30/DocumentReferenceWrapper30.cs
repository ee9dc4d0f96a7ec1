/*
 * Wraps a v30 document reference, which keeps its target in a single Item string whose meaning is
 * chosen by ItemElementName: a URL for external documents or a document GUID for internal ones.
 * One constructor adopts an existing schema object, the other validates its arguments and builds a
 * new one, and IsExternal reads that choice back.
 */
using System;


namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v30
{
    using v30 = weldavik.format.external.bcf.protocol.xml.schema.v30;

    public class DocumentReferenceWrapper30 : IDocumentReferenceWrapper
    {
        public DocumentReferenceWrapper30(v30.DocumentReference documentReference)
        {
            SchemaDocumentReference = documentReference;
        }

        public DocumentReferenceWrapper30(string id, string description, bool isExternal, string reference)
        {
            // A null or empty id, and likewise a null or empty reference, raises
            // ArgumentNullException before anything is built.
            if (string.IsNullOrEmpty(id))
                throw new ArgumentNullException(nameof(id));
            if (string.IsNullOrEmpty(reference))
                throw new ArgumentNullException(nameof(reference));

            // With isExternal true, ItemElementName becomes Url, and with false it becomes
            // DocumentGuid; Item holds the reference text in both cases.
            SchemaDocumentReference = new v30.DocumentReference
            {
                Guid = id,
                Description = description,
                Item = reference,
                ItemElementName = isExternal 
                    ? v30.ItemChoiceType.Url : v30.ItemChoiceType.DocumentGuid
            };
        }

        public v30.DocumentReference SchemaDocumentReference { get; }

        public string Guid => SchemaDocumentReference.Guid;
        public string Description => SchemaDocumentReference.Description;
        public bool IsExternal
        {
            get
            {
                switch (SchemaDocumentReference.ItemElementName)
                {
                    case v30.ItemChoiceType.Url: return true;
                    case v30.ItemChoiceType.DocumentGuid: return false;
                    // Any other ItemElementName value raises NotSupportedException.
                    default: throw new System.NotSupportedException();
                }
            }
        }
        /// <summary>
        /// Returns the URL or GUID text whichever kind it is, so check IsExternal to tell them
        /// apart.
        /// </summary>
        public string Reference => SchemaDocumentReference.Item;
    }
}
