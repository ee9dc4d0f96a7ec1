/*
 * Links a topic to a document through reference text, with a description and a flag for an
 * external reference.
 */
using System;

namespace weldavik.format.external.bcf.protocol.xml.dto
{
    public class DocumentReferenceDTO
    {
        public String Id { get; set; }
        public String Description { get; set; }
        public Boolean IsExternal { get; set; }
        public String Reference { get; set; }
    }
}
