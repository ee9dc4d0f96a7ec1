/*
 * Builds visualization-info wrappers from ViewPointDTOs for writing viewpoint files. Each DTO gets
 * a wrapper from the injected factory, then its Guid, both cameras and selected components are
 * copied across through factory-made wrappers. Missing parts are left null on the wrapper instead
 * of being filled with empty objects.
 */
using weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper;
using weldavik.format.external.bcf.protocol.xml.dto;
using weldavik.format.external.bcf.protocol.xml.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace weldavik.format.external.bcf.protocol.xml.Parser
{
    public class VisInfoParser : IVisInfoParser
    {
        private ISchemaWrapperFactory m_schemaWrapperFactory;

        public VisInfoParser(ISchemaWrapperFactory schemaWrapperFactory)
        {
            m_schemaWrapperFactory = schemaWrapperFactory;
        }

        public IList<IVisualizationInfoWrapper> ParseManyViewPointDTOs(IList<ViewPointDTO> viewPointDTOs)
        {
            if (viewPointDTOs == null)
            {
                return new List<IVisualizationInfoWrapper>();
            }

            // A null list gives an empty list; entries are converted in order, one wrapper per
            // DTO.
            return viewPointDTOs.Select(viewPointDTO => ParseViewPointDTO(viewPointDTO)).ToList();
        }

        private IVisualizationInfoWrapper ParseViewPointDTO(ViewPointDTO viewPointDTO)
        {
            // The factory receives the deleted flag when creating the wrapper.
            var visInfo = m_schemaWrapperFactory.CreateVisualizationInfos(viewPointDTO.IsDeleted);
            visInfo.Guid = viewPointDTO.Id;
            visInfo.PerspectiveCamera = ParsePerspectiveCamera(viewPointDTO);
            visInfo.OrthogonalCamera = ParseOrthogonalCamera(viewPointDTO);
            visInfo.Components = ParseComponents(viewPointDTO);
            return visInfo;
        }

        /// <summary>
        /// The null checks on viewPointDTO are only reachable through ParseViewPointDTO, which has
        /// already read IsDeleted from it.
        /// </summary>
        private IPerspectiveCameraWrapper ParsePerspectiveCamera(ViewPointDTO viewPointDTO)
        {
            if (viewPointDTO == null)
            {
                return null;
            }
            var perspectiveCameraDTO = viewPointDTO.PerspectiveCamera;
            if (perspectiveCameraDTO == null)
            {
                return null;
            }
            // Vector and scalar values are assigned straight from the DTO without conversion or
            // range checks.
            var perspectiveCameraSchema = m_schemaWrapperFactory.CreatePerspectiveCamera();
            perspectiveCameraSchema.ViewPoint = perspectiveCameraDTO.CameraViewPoint;
            perspectiveCameraSchema.Direction = perspectiveCameraDTO.CameraDirection;
            perspectiveCameraSchema.UpVector = perspectiveCameraDTO.CameraUpVector;
            perspectiveCameraSchema.FieldOfView = perspectiveCameraDTO.FieldOfView;
            perspectiveCameraSchema.AspectRatio = perspectiveCameraDTO.AspectRatio;

            return perspectiveCameraSchema;
        }

        private IOrthogonalCameraWrapper ParseOrthogonalCamera(ViewPointDTO viewPointDTO)
        {
            if (viewPointDTO == null)
            {
                return null;
            }
            var orthogonalCameraDTO = viewPointDTO.OrthogonalCamera;
            if (orthogonalCameraDTO == null)
            {
                return null;
            }
            var orthogonalCameraSchema = m_schemaWrapperFactory.CreateOrthogonalCamera();
            orthogonalCameraSchema.ViewPoint = orthogonalCameraDTO.CameraViewPoint;
            orthogonalCameraSchema.Direction = orthogonalCameraDTO.CameraDirection;
            orthogonalCameraSchema.UpVector = orthogonalCameraDTO.CameraUpVector;
            orthogonalCameraSchema.ViewToWorldScale = orthogonalCameraDTO.ViewToWorldScale;
            orthogonalCameraSchema.AspectRatio = orthogonalCameraDTO.AspectRatio;

            return orthogonalCameraSchema;
        }

        /// <summary>
        /// Unlike ViewPointParser on reading, no components here yields null, not an empty list.
        /// </summary>
        private List<IComponentWrapper> ParseComponents(ViewPointDTO viewPointDTO)
        {
            if (viewPointDTO == null || viewPointDTO.SelectedComponents == null)
            {
                return null;
            }

            return viewPointDTO.SelectedComponents.Select(component => ConvertComponentWrapperFromComponent(component)).ToList();
        }

        private IComponentWrapper ConvertComponentWrapperFromComponent(ComponentDTO component)
        {
            var componentWrapper = m_schemaWrapperFactory.CreateComponent();
            // Blank or whitespace strings are stored as null, so an id made only of spaces is not
            // copied into the wrapper.
            componentWrapper.AuthoringToolId = String.IsNullOrWhiteSpace(component.AuthoringToolId) ? null : component.AuthoringToolId;
            componentWrapper.OriginatingSystem = String.IsNullOrWhiteSpace(component.OriginatingSystem) ? null : component.OriginatingSystem;
            componentWrapper.IfcGuid = string.IsNullOrWhiteSpace(component.IfcGuid) ? null : component.IfcGuid;

            return componentWrapper;
        }
    }
}
