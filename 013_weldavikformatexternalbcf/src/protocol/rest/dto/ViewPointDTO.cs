using System.Collections.Generic;

namespace weldavik.format.external.bcf.protocol.rest.dto
{
    /// <summary>
    /// A viewpoint holding its cameras, optional snapshot and referenced components.
    /// </summary>
    public class ViewPointDTO : AbstractBcfDTO
    {
        public ViewPointDTO(string bcfVersion)
            : base( bcfVersion )
        {
        }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>The UUID of the viewpoint.</para>
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>Orthogonal camera configuration of this viewpoint, in case the Perspective Camera is not hit.</para>
        /// </summary>
        public OrthogonalCameraDTO OrthogonalCamera { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>Perspective camera configuration of this viewpoint, in case the Orthogonal Camera is not hit.</para>
        /// </summary>
        public PerspectiveCameraDTO PerspectiveCamera { get; set; }

        /// <summary>
        /// <para>Required: No</para>
        /// <para>Snapshot in PNG format.</para>
        /// </summary>
        public SnapshotDTO Snapshot { get; set; }

        /// <summary>
        /// <para>Required: Yes, if server_assigned_id is not provided</para>
        /// <para>Parent topic of the viewpoint</para>
        /// </summary>
        public TopicDTO ParentTopic { get; set; }

        /// <summary>
        /// <para>Required: No</para>
        /// <para>A list of Components this viewpoint consists off. If none are provided, there is no OriginatingSystem, AuthoringToolId, or IfcGuids</para>
        /// </summary>
        public IList<ComponentDTO> Components { get; set; }
    }
}
