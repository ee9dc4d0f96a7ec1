/*
 * Wraps a BCF 2.1 project extension so that its project id, project name and extension schema can
 * be read and written through IProjectWrapper. Every property goes straight to the wrapped schema
 * object.
 */
using System;
using weldavik.format.external.bcf.protocol.xml.schema;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v21
{
    public class ProjectWrapper21 : IProjectWrapper
    {
        public ProjectWrapper21()
        {
            // The nested Project is created up front because Guid and Name dereference
            // SchemaProject.Project. A ProjectExtension passed to the other constructor needs one
            // too.
            SchemaProject = new protocol.xml.schema.ProjectExtension { Project = new protocol.xml.schema.Project() };
        }

        public ProjectWrapper21(protocol.xml.schema.ProjectExtension project)
        {
            SchemaProject = project ?? throw new ArgumentNullException(nameof(project));
        }

        public protocol.xml.schema.ProjectExtension SchemaProject { get; }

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

        public string ExtensionSchema
        {
            get => SchemaProject.ExtensionSchema;
            set => SchemaProject.ExtensionSchema = value;
        }
    }
}
