/*
 * Converts viewpoints between schema wrappers and ViewPointDTOs. Reading from the schema takes the
 * topic directory and BCF version and returns ResultDTO, while writing returns a plain list.
 */
using System.Collections.Generic;
using weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper;
using weldavik.format.external.bcf.protocol.xml.dto;

namespace weldavik.format.external.bcf.protocol.xml.interfaces {

    public interface IViewPointParser {

        ResultDTO<IList<ViewPointDTO>> ParseSchemaViewPoints(IList<IViewPointWrapper> schemaViewPoints, string topicDirectory, string bcfVersion);
        IList<IViewPointWrapper> ParseManyViewPointDTOs(IList<ViewPointDTO> viewPointDTOs);

    }
}
