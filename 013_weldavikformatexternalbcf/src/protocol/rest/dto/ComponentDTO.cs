/*
 * Model component reference (IFC GUID, originating system, authoring tool id); its BcfVersion
 * stays null because the parameterless base constructor runs.
 */
namespace weldavik.format.external.bcf.protocol.rest.dto
{
    public class ComponentDTO : AbstractBcfDTO
    {
        public ComponentDTO()
        {
        }

        public string OriginatingSystem { get; set; }

        public string AuthoringToolId { get; set; }

        public string IfcGuid { get; set; }
    }
 }
