/*
 * Identifies one model component by its IFC GUID, its authoring tool id and its originating
 * system.
 */
using System;

namespace weldavik.format.external.bcf.protocol.xml.dto
{
    public class ComponentDTO
    { 
        public String OriginatingSystem { get; set; }
        public String AuthoringToolId { get; set; } 
        public String IfcGuid { get; set; }
    }
}
