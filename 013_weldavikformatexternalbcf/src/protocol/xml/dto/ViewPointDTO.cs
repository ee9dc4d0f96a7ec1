using System;
using System.Collections.Generic;

namespace weldavik.format.external.bcf.protocol.xml.dto
{
    /// <summary>
    /// One viewpoint: slots for an orthogonal and a perspective camera, snapshot image bytes, the
    /// viewpoint file name and the selected components.
    /// </summary>
    public class ViewPointDTO
    {
        public String Id { get; set; }
      
        public OrthogonalCameraDTO OrthogonalCamera { get; set; }
        public PerspectiveCameraDTO PerspectiveCamera { get; set; }
        public Byte[] Snapshot { get; set; }
        public String ViewPointFileName { get; set; }

        public IList<ComponentDTO> SelectedComponents { get; set; }
        public Boolean IsDeleted { get; set; }
    }
}
