using System.Collections.Generic;

namespace weldavik.format.external.bcf.protocol.rest.dto
{
    /// <summary>
    /// Lists of allowed values for topic fields in a project, along with the actions the server
    /// allows.
    /// </summary>
    public class ProjectExtensionsDTO : AbstractBcfDTO
    {
        /// <summary>
        /// The XML docs describe semicolon-delimited strings, but each value is held here as a
        /// list, one item per entry.
        /// </summary>
        public ProjectExtensionsDTO( string bcfVersion )
            : base( bcfVersion )
        {
        }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>This string should contain a semicolon-delimited list of topic types. E.g. with `ExtensionSchema=""`: `Error;Warning;Info`</para>
        /// </summary>
        public IList<string> TopicTypes { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>This string should contain a semicolon-delimited list of topic statuses. E.g. with `ExtensionSchema=""`: `*Open;Closed;InProgress;*Rejected`. *One may be used to indicate a default value.</para>
        /// </summary>
        public IList<string> TopicStatuses { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>This string should contain a semicolon-delimited list of topic labels. E.g. with `ExtensionSchema=""`: `Architecture;Structures;Electrical;Structural;Civil;ConstructionPlanning`</para>
        /// </summary>
        public IList<string> TopicLabels { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>This string should contain a semicolon-delimited list of snipped types. E.g. with `ExtensionSchema=""`: `jpg;png`</para>
        /// </summary>
        public IList<string> SnippetTypes { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>This string should contain a semicolon-delimited list of priorities. E.g. with `ExtensionSchema=""`: `Critical;Major;*Normal;Undefined;Minor;Non-essential`. *One may be used to indicate a default value.</para>
        /// </summary>
        public IList<string> Priorities { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>This string should contain a semicolon-delimited list of the project's users. E.g. with `ExtensionSchema=""`: `Architect;Client;Structural Engineer;Construction Manager;Civil Engineer;MEPEngineer;Fire Protection Engineer;Facilities Management Staff`. One may be used to indicate a default value.</para>
        /// </summary>
        public IList<string> Users { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>This string should contain a semicolon-delimited list of stages. E.g. with `ExtensionSchema=""`: `Stage 1;Stage 2;Stage 3;Stage 4;Stage 5`. One may be used to indicate a default value.</para>
        /// </summary>
        public IList<string> Stages { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>A list of project actions that are available for the project.</para>
        /// </summary>
        public IList<ProjectActionDTO> ProjectActions { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>A list of topic actions that are available for the topics.</para>
        /// </summary>
        public IList<TopicActionDTO> TopicActions { get; set; }

        /// <summary>
        /// <para>Required: Yes</para>
        /// <para>A list of comment actions that are available for comments.</para>
        /// </summary>
        public IList<CommentActionDTO> CommentActions { get; set; }
    }
}
