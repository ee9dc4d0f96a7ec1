/*
 * A project document, identified by an id and a full file name that are fixed at construction. It
 * also holds a settable back reference to its project.
 */
using System;

namespace weldavik.format.external.bcf.protocol.xml.dto
{
    public class DocumentDTO
    {
        public String Id { get; private set; }
        public String FQFileName { get; private set; }
        public ProjectDTO ParentProject { get; set; }

        public DocumentDTO(String id, String fullQualifiedFileName)
        {
            this.Id = id;
            this.FQFileName = fullQualifiedFileName;
        }
    }
}
