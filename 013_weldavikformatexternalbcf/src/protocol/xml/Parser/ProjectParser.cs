/*
 * Converts a BCF project between its schema wrapper form and ProjectDTO, and decides which files
 * in a project root belong to the project. On reading, the BCF version comes from a bcf.version
 * file beside the project file, defaulting to 1.0. The factory's Version is set from it before
 * project.bcfp is loaded. The project's extension schema is then parsed through the extensions
 * parser. The helper, file system, extensions parser and factory are all injected, and the class
 * keeps no per-call state beyond the factory's Version, which ParseProject overwrites on each call
 * that finds the project file.
 */
using ClrLib;
using weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper;
using weldavik.format.external.bcf.protocol.xml.dto;
using weldavik.format.external.bcf.protocol.xml.interfaces;
using weldavik.format.external.bcf.protocol.xml.schema;
using System;
using System.IO;
using System.Linq;
using XmlClr;


namespace weldavik.format.external.bcf.protocol.xml.Parser
{
    public class ProjectParser : IProjectParser
    {
        IXmlHelper m_xmlHelper;
        IProjectExtensionsParser m_projectExtensionsParser;
        IFileSystem m_fileSystem;
        /// <summary>
        /// Shared schema factory, whose Version property ParseProject changes; other users of the
        /// same factory see that change.
        /// </summary>
        private readonly ISchemaWrapperFactory m_schemaWrapperFactory;

        public ProjectParser(IXmlHelper xmlHelper, IProjectExtensionsParser projectExtensionsParser, IFileSystem fileSystem, ISchemaWrapperFactory schemaWrapperFactory)
        {
            m_xmlHelper = xmlHelper;
            m_projectExtensionsParser = projectExtensionsParser;
            m_fileSystem = fileSystem;
            m_schemaWrapperFactory = schemaWrapperFactory;
        }

        /// <summary>
        /// Builds a new project wrapper for writing, copying only Guid, Name and ExtensionSchema;
        /// Source and version are not carried into the wrapper.
        /// </summary>
        public IProjectWrapper ParseProjectDTO(ProjectDTO projectDTO)
        {
            var schemaProject = m_schemaWrapperFactory.CreateProject();
            schemaProject.Guid = projectDTO.Id;
            schemaProject.Name = projectDTO.Name;
            schemaProject.ExtensionSchema = projectDTO.ExtensionSchema;
            return schemaProject;
        }

        public string ParseSource(ProjectDTO projectDTO)
        {
            return projectDTO.Source;
        }

        /// <summary>
        /// A missing project file is not an error: the result still holds a ProjectDTO with the
        /// detected version and the given source, but no Id, Name or extensions. Only an unreadable
        /// existing file or a failing extensions parse yields errors, and then Result stays unset.
        /// </summary>
        public ResultDTO<ProjectDTO> ParseProject(string projectFile, string source)
        {
            ResultDTO<ProjectDTO> result = new ResultDTO<ProjectDTO>();
            IProjectWrapper schemaProject = null;

            // The version is detected even when project.bcfp is absent, because
            // TranslateSchemaProject needs it to set IsReadOnly in both cases.
            var version = GetVersionId(projectFile);

            if (m_fileSystem.Exists(projectFile))
            {
                // Must come before CreateProject so the factory loads the file with the schema of
                // the detected version.
                m_schemaWrapperFactory.Version = version.VersionId;
                schemaProject = m_schemaWrapperFactory.CreateProject(projectFile);

                if (schemaProject == null)
                {
                    result.AddError(new ErrorDTO("Invalid or missing project.bcfp", null, ErrorDTO.ErrorType.Xml));
                    return result;
                }
            }

            var projectDTO = TranslateSchemaProject(version.VersionId, schemaProject, source);

            if (schemaProject != null)
            {
                // Extensions are parsed only when a project was loaded; an empty or whitespace
                // ExtensionSchema gives an empty, error-free result.
                var extensionResult = TranslateProjectExtensions(projectFile, schemaProject.ExtensionSchema);
                if (extensionResult.HasError)
                {
                    result.AddErrors(extensionResult.Error);
                    return result;
                }
                projectDTO.Extensions = extensionResult.Result;
            }

            result.Result = projectDTO;

            return result;
        }

        public ResultDTO<ProjectExtensionsDTO> ParseExtensions(string path)
        {
            return m_projectExtensionsParser.ParseExtensions(path);
        }

        private schema.Version GetVersionId(string projectFile)
        {
            // bcf.version is looked for in the directory holding projectFile; it is deserialized
            // twice via the same combined path, once for the existence test only.
            if (m_fileSystem.Exists(Path.Combine(new FileInfo(projectFile).Directory.FullName, "bcf.version")))
            {
                return m_xmlHelper.Deserialize<schema.Version>(Path.Combine(new FileInfo(projectFile).Directory.FullName, "bcf.version"), false);
            }
            // Fallback when no bcf.version exists, so archives without one are read as version 1.0
            // and become read-only.
            return new schema.Version { VersionId = "1.0" };
        }

        private ProjectDTO TranslateSchemaProject(string bcfVersion, IProjectWrapper schemaProject, string source)
        {
            var projectDTO = new ProjectDTO(bcfVersion)
            {
                Source = source,
                ExtensionSchema = string.Empty
            };

            // Only "2.1" and "3.0" are editable; any other string, including the "1.0" fallback,
            // marks the DTO read-only.
            projectDTO.IsReadOnly = !IsBcfVersionSupported(bcfVersion);

            // With no loaded project the DTO keeps ExtensionSchema as an empty string, set in the
            // initializer above.
            if (schemaProject == null)
            {
                return projectDTO;
            }

            projectDTO.Id = schemaProject.Guid;
            projectDTO.Name = schemaProject.Name;
            projectDTO.ExtensionSchema = schemaProject.ExtensionSchema;

            return projectDTO;
        }

        private bool IsBcfVersionSupported(string bcfVersion)
        {
            return (bcfVersion == "2.1" || bcfVersion == "3.0");
        }

        private ResultDTO<ProjectExtensionsDTO> TranslateProjectExtensions(string projectFile, string extensionSchema)
        {
            if (string.IsNullOrWhiteSpace(extensionSchema))
            {
                return new ResultDTO<ProjectExtensionsDTO>();
            }
            var projectDirectory = new FileInfo(projectFile).Directory.FullName;
            // Rejects extension schema paths that resolve outside the project directory before any
            // file under them is opened.
            if (!IsInsideDirectory(projectDirectory, extensionSchema))
            {
                var result = new ResultDTO<ProjectExtensionsDTO>();
                result.AddError(new ErrorDTO("Invalid extension schema path in project.bcfp", null, ErrorDTO.ErrorType.Xml));
                return result;
            }
            return m_projectExtensionsParser.ParseExtensions(Path.Combine(projectDirectory, extensionSchema));
        }

        /// <summary>
        /// Resolves both paths to full form and checks containment by prefix, ignoring case.
        /// Example: directory C:\p and "ext\a.xsd" give C:\p\ext\a.xsd, which starts with C:\p\ and
        /// passes; "..\a.xsd" gives C:\a.xsd and fails. The trailing separator stops C:\p2\a.xsd
        /// from matching C:\p. An absolute relativePath makes Path.Combine return it unchanged, so
        /// it is checked as is.
        /// </summary>
        private static bool IsInsideDirectory(string directory, string relativePath)
        {
            var baseFull = Path.GetFullPath(string.IsNullOrEmpty(directory) ? "." : directory)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var full = Path.GetFullPath(Path.Combine(directory ?? string.Empty, relativePath));
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A file counts as project-related if its name is one of the three fixed names, or if it
        /// is the file named by the project's ExtensionSchema. The name test looks only at the file
        /// name, so a file with one of those names in any folder matches.
        /// </summary>
        public bool IsBcfRelatedFile(string projectRootDirectory, string fullQualifiedFileName)
        {
            var bcfRelatedFiles = new[] { "project.bcfp", "bcf.version", "documents.xml" };
            if (bcfRelatedFiles.Contains(new FileInfo(fullQualifiedFileName).Name))
            {
                return true;
            }
            else if (!m_fileSystem.Exists(Path.Combine(projectRootDirectory, "project.bcfp")))
            {
                return false;
            }

            var schemaWrapper = m_schemaWrapperFactory.CreateProject(Path.Combine(projectRootDirectory, "project.bcfp"));
            if (schemaWrapper == null || schemaWrapper.ExtensionSchema == null)
            {
                return false;
            }
            // Exact, case-sensitive string comparison with the combined path, with no
            // normalisation of separators or relative segments.
            return fullQualifiedFileName.Equals(Path.Combine(projectRootDirectory,schemaWrapper.ExtensionSchema));
        }
    }
}
