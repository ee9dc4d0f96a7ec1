/*
 * Wraps a v30 ProjectInfo and maps Guid and Name onto its nested Project element, where the
 * identifier is stored as ProjectId. The parameterless constructor creates both levels, so the
 * properties work at once.
 */
using System;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v30
{
    using v30 = weldavik.format.external.bcf.protocol.xml.schema.v30;

    public class ProjectWrapper30 : IProjectWrapper
    {
        public ProjectWrapper30()
        {
            SchemaProject = new v30.ProjectInfo { Project = new v30.Project() };
        }

        public ProjectWrapper30(v30.ProjectInfo project)
        {
            SchemaProject = project ?? throw new ArgumentNullException(nameof(project));
        }

        public v30.ProjectInfo SchemaProject { get; }

        /// <summary>
        /// Both accessors go through SchemaProject.Project, which must be non-null. A loaded
        /// ProjectInfo without a Project element makes them throw NullReferenceException.
        /// </summary>
        public string Guid
        {
            get => SchemaProject.Project.ProjectId;
            set => SchemaProject.Project.ProjectId = value;
        }

        public string Name
        {
            get => SchemaProject.Project.Name;
            set => SchemaProject.Project.Name = value;
        }

        public string ExtensionSchema { 
            get
            {
                return "extensions.xml";
            }
            set
            {
            } 
        }
    }
}
