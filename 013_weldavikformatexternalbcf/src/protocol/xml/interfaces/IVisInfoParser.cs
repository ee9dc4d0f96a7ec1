/*
 * Turns ViewPointDTOs into visualization-info schema wrappers: the same input as
 * ParseManyViewPointDTOs in IViewPointParser, but a different output.
 */
using System.Collections.Generic;
using weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper;
using weldavik.format.external.bcf.protocol.xml.dto;

namespace weldavik.format.external.bcf.protocol.xml.interfaces {
    public interface IVisInfoParser {

        IList<IVisualizationInfoWrapper> ParseManyViewPointDTOs(IList<ViewPointDTO> viewPointDTOs);
    }
}
