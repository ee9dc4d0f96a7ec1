/*
 * Converts viewpoints between schema wrappers and ViewPointDTO. Reading takes the viewpoint
 * entries from a topic's markup, checks that each path stays inside the topic folder and exists,
 * and loads each visualization file through the factory into a DTO with cameras and selected
 * components. Writing builds only the markup viewpoint entries, deriving the .bcfv and .png file
 * names from the DTO. The factory is the single shared dependency.
 */
using weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper;
using weldavik.format.external.bcf.protocol.xml.dto;
using weldavik.format.external.bcf.protocol.xml.interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace weldavik.format.external.bcf.protocol.xml.Parser
{
    public class ViewPointParser : IViewPointParser
    {
        private ISchemaWrapperFactory m_schemaWrapperFactory;

        public ViewPointParser(ISchemaWrapperFactory schemaWrapperFactory)
        {
            m_schemaWrapperFactory = schemaWrapperFactory;
        }


        /// <summary>
        /// Returns a result whose list is never null; entries that fail to load add an error but do
        /// not stop the others from being read, so the result can hold both DTOs and errors.
        /// </summary>
        public ResultDTO<IList<ViewPointDTO>> ParseSchemaViewPoints(IList<IViewPointWrapper> schemaViewPoints, string topicDirectory, string bcfVersion)
        {
            var result = new ResultDTO<IList<ViewPointDTO>> { Result = new List<ViewPointDTO>() };

            if (schemaViewPoints == null || !schemaViewPoints.Any())
            {
                return result;
            }

            foreach (var viewPoint in schemaViewPoints)
            {
                // Entries with a blank path, a path escaping topicDirectory, or no file on disk
                // are skipped without an error.
                if (string.IsNullOrWhiteSpace(viewPoint.ViewPointPath) || !IsInsideDirectory(topicDirectory, viewPoint.ViewPointPath) || !File.Exists(Path.Combine(topicDirectory, viewPoint.ViewPointPath)))
                {
                    continue;
                }
                try
                {
                    // Snapshots are not read here; every DTO gets an empty byte array. The
                    // bcfVersion argument is passed along but not used by ParseSchemaViewPoint.
                    result.Result.Add(ParseSchemaViewPoint(Path.Combine(topicDirectory, viewPoint.ViewPointPath), new Byte[0], topicDirectory, bcfVersion));
                }
                catch (Exception exception)
                {
                    result.AddError(new ErrorDTO("Viewpoint schema was invalid.", exception, ErrorDTO.ErrorType.Xml));
                }
            }
            return result;
        }

        /// <summary>
        /// Same containment rule as in ProjectParser: resolved full path must start with the folder
        /// path plus a separator, ignoring case.
        /// </summary>
        private static bool IsInsideDirectory(string directory, string relativePath)
        {
            var baseFull = Path.GetFullPath(string.IsNullOrEmpty(directory) ? "." : directory)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var full = Path.GetFullPath(Path.Combine(directory ?? string.Empty, relativePath));
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        private ViewPointDTO ParseSchemaViewPoint(string viewPointFile, byte[] snapshot, string topicDirectory, string bcfVersion)
        {
            // The file is loaded through the factory; any exception it throws is caught by
            // ParseSchemaViewPoints and reported as an invalid schema.
            var visInfo = m_schemaWrapperFactory.CreateVisualizationInfos(viewPointFile);
            return new ViewPointDTO()
            {
                Id = visInfo.Guid ?? string.Empty,
                ViewPointFileName = Path.GetFileName(viewPointFile),
                PerspectiveCamera = ParsePerspectiveCamera(visInfo.PerspectiveCamera),
                OrthogonalCamera = ParseOrthogonalCamera(visInfo.OrthogonalCamera),
                SelectedComponents = ParseSelectedComponents(visInfo.Components),
                Snapshot = snapshot,
            };
        }

        public IList<IViewPointWrapper> ParseManyViewPointDTOs(IList<ViewPointDTO> viewPointDTOs)
        {
            if (viewPointDTOs == null)
            {
                return new List<IViewPointWrapper>();
            }

            return viewPointDTOs.Select(viewPointDTO => ParseViewPointDTO(viewPointDTO)).ToList();
        }

        /// <summary>
        /// Chooses file names for the markup entry. Without a file name the id is used: id vp1
        /// gives vp1.bcfv and, if a snapshot has bytes, vp1.png. With a file name such as view.bcfv
        /// the snapshot becomes view.png. An empty or null snapshot leaves SnapshotPath unset.
        /// </summary>
        private IViewPointWrapper ParseViewPointDTO(ViewPointDTO viewPointDTO)
        {
            var schemaViewPoint = m_schemaWrapperFactory.CreateViewPoint(viewPointDTO.Id,viewPointDTO.IsDeleted);

            if (string.IsNullOrWhiteSpace(viewPointDTO.ViewPointFileName))
            {
                schemaViewPoint.ViewPointPath = viewPointDTO.Id + ".bcfv";
                if (viewPointDTO.Snapshot != null && viewPointDTO.Snapshot.Length > 0)
                {
                    schemaViewPoint.SnapshotPath = viewPointDTO.Id + ".png";
                }
            }
            else
            {
                schemaViewPoint.ViewPointPath = viewPointDTO.ViewPointFileName;
                if (viewPointDTO.Snapshot != null && viewPointDTO.Snapshot.Length > 0)
                {
                    schemaViewPoint.SnapshotPath = Path.ChangeExtension(viewPointDTO.ViewPointFileName, ".png");
                }
            }

            return schemaViewPoint;
        }


        /// <summary>
        /// Absent cameras stay null so a viewpoint can carry either camera, both or neither.
        /// </summary>
        private OrthogonalCameraDTO ParseOrthogonalCamera(IOrthogonalCameraWrapper orthogonalCamera)
        {
            if (orthogonalCamera == null)
            {
                return null;
            }

            return new OrthogonalCameraDTO()
            {
                CameraViewPoint = orthogonalCamera.ViewPoint,
                CameraDirection = orthogonalCamera.Direction,
                CameraUpVector = orthogonalCamera.UpVector,
                ViewToWorldScale = orthogonalCamera.ViewToWorldScale,
                AspectRatio = orthogonalCamera.AspectRatio
            };
        }

        private PerspectiveCameraDTO ParsePerspectiveCamera(IPerspectiveCameraWrapper perspectiveCamera)
        {
            if (perspectiveCamera == null)
            {
                return null;
            }

            return new PerspectiveCameraDTO()
            {
                CameraViewPoint = perspectiveCamera.ViewPoint,
                CameraDirection = perspectiveCamera.Direction,
                CameraUpVector = perspectiveCamera.UpVector,
                FieldOfView = perspectiveCamera.FieldOfView,
                AspectRatio = perspectiveCamera.AspectRatio
            };
        }

        /// <summary>
        /// A null component list becomes an empty list, so SelectedComponents on read DTOs is never
        /// null.
        /// </summary>
        private IList<ComponentDTO> ParseSelectedComponents(List<IComponentWrapper> components)
        {
            if (components == null)
            {
                return new List<ComponentDTO>();
            }
            return   components.Select(comp => ParseComponent(comp)).ToList();
        }

        private ComponentDTO ParseComponent(IComponentWrapper component)
        {
            return new ComponentDTO()
            {
                AuthoringToolId = component.AuthoringToolId,
                IfcGuid = component.IfcGuid,
                OriginatingSystem = component.OriginatingSystem,
            };
        }
    }
}
