using System;
using System.Collections.Generic;

namespace weldavik.format.external.bcf.protocol.rest.dto
{
    /// <summary>
    /// An issue topic with its metadata, parent project and viewpoints.
    /// </summary>
    public class TopicDTO : AbstractBcfDTO
    {
        public TopicDTO(string bcfVersion) 
            : base( bcfVersion )
        {
        }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>The UUID of the topic.</para>
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>Parent project of the topic.</para>
        /// </summary>
        public ProjectDTO ParentProject { get; set; }

        /// <summary>
        /// <para>Required: Yes, readOnly if returned by server</para>
        /// <para>List of possible actions at the moment</para>
        /// </summary>
        public IList<TopicActionDTO> Actions { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>The title of the topic.</para>
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// <para>Required: No</para>
        /// <para>The description of the topic.</para>
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// <para>Required: No</para>
        /// <para>Topic type (as specified in project extensions).</para>
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// <para>Required: No</para>
        /// <para>Topic status (as specified in project extensions).</para>
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// <para>Required: Yes,</para>
        /// <para> readOnly if returned by server</para>
        /// <para>Author's date and time on creating of the topic.</para>
        /// </summary>
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// <para>Required: Yes,</para>
        /// <para> readOnly if returned by server</para>
        /// <para>Author id of the author.</para>
        /// </summary>
        public string CreationAuthor { get; set; }

        /// <summary>
        /// <para>Required: No</para>
        /// <para>Author id of the person the topic is assignd to.</para>
        /// </summary>
        public string AssignedTo { get; set; }

        /// <summary>
        /// <para>Required: No</para>
        /// <para>Topic stage (as specified in project extensions).</para>
        /// </summary>
        public string Stage { get; set; }

        /// <summary>
        /// <para>Required: No</para>
        /// <para>Topic labels (as specified in project extensions).</para>
        /// </summary>
        public IList<string> Labels { get; set; }

        /// <summary>
        /// <para>Required: No</para>
        /// <para>The links that are directly related to the topic with an URL.</para>
        /// </summary>
        public IList<string> ReferenceLinks { get; set; }

        /// <summary>
        /// <para>Required: No</para>
        /// <para>A priority marks the importance of the topic. In case of BIMcollab the priorities are “Critical”, “Listing”,”Major”, “Normal”,“Undefined”,”Minor” and “Non Essential” (not applicable).</para>
        /// </summary>
        public string Priority { get; set; }

        /// <summary>
        /// <para>Required: No</para>
        /// <para>The latest date of modification of the topic.</para>
        /// </summary>
        public DateTime? ModifiedDate { get; set; }

        /// <summary>
        /// <para>Required: No</para>
        /// <para>The latest author of modification of the topic.</para>
        /// </summary>
        public string ModifiedAuthor { get; set; }

        /// <summary>
        /// <para>Required: No</para>
        /// <para>The day on which the topic should be resolved.</para>
        /// </summary>
        public DateTime? DueDate { get; set; }

        /// <summary>
        /// <para>Required: No</para>
        /// <para>A list of viewpoints that refer to this topic.</para>
        /// </summary>
        public IList<ViewPointDTO> ViewPoints { get; set; }

        /// <summary>
        /// <para>Required: No</para>
        /// <para>Server assigned Short ID for the topic.</para>
        /// </summary>
        public string ServerAssignedId { get; set; }
    }
}
