/*
 * Root of the project data handled by XmlHandler. It holds a BCF version fixed at construction,
 * the extensions, id, name and source, the topics, the documents and a read-only flag.
 */
using System;
using System.Collections.Generic;

namespace weldavik.format.external.bcf.protocol.xml.dto
{
    public class ProjectDTO
    {
        public ProjectDTO(String bcfVersion)
        {
            BcfVersion = bcfVersion;
        }
        /// <summary>
        /// The property is get-only, so the version cannot change after the constructor sets it.
        /// </summary>
        public String BcfVersion { get; } 
        public ProjectExtensionsDTO Extensions { get; set; }
        public String Id { get; set; }
        public String Name { get; set; }
        public String Source { get; set; }
        public String ExtensionSchema { get; set; }
        public IList<TopicDTO> Topics { get; set; }
        public IList<DocumentDTO> Documents { get; set; }
        public Boolean IsReadOnly { get; set; }
    }
}
