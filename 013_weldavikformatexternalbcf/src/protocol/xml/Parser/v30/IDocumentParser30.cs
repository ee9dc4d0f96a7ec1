/*
 * Maps between the 3.0 schema Document and DocumentDTO; a new Document is made from a Guid and a
 * file name.
 */
using System;
using weldavik.format.external.bcf.protocol.xml.dto;
using weldavik.format.external.bcf.protocol.xml.schema.v30;

namespace weldavik.format.external.bcf.protocol.xml.Parser.v30 {

    public interface IDocumentParser30 {

        DocumentDTO ToDocumentDTO(Document document);
        Document ToDocument(Guid guid, string fileName);

    }
}
