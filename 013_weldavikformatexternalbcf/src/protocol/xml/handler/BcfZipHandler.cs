/*
 * Reads and writes BCF archives, which are zip files holding a project.bcfp file, an optional
 * bcf.version file, an extensions file, documents and one folder per topic with a markup.bcf file,
 * viewpoint files and snapshots. Opening extracts the chosen archive into a temp directory owned
 * by the handler. It then parses the project, the topic folders and the documents from that
 * directory and keeps a read-share FileStream on the archive until the next open, save, unlock or
 * dispose. Saving writes the schema objects into a directory, zips it with forward-slash entry
 * names and parses the result back into a ProjectDTO. The BCF version set when opening, in the
 * save dialog or by CreateBcfZip is stored and pushed into the schema wrapper factory. It decides
 * the extensions file name, whether bcf.version is written and the 2.1 viewpoint defaults.
 */
using ClrLib;
using ClrLib.Interfaces;
using ClrLib.System_wrappers;
using weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper;
using weldavik.format.external.bcf.protocol.xml.dto;
using weldavik.format.external.bcf.protocol.xml.interfaces;
using weldavik.format.external.bcf.protocol.xml.schema;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using XmlClr;
using IProjectParser = weldavik.format.external.bcf.protocol.xml.interfaces.IProjectParser;

namespace weldavik.format.external.bcf.protocol.xml.Handler
{
    public class BcfZipHandler : IBcfZipHandler, IDisposable
    {
        #region Members

        private readonly IProjectParser m_projectParser;
        private readonly IMarkupParser m_markupParser;
        private readonly IDocumentHandler m_documentHandler;
        private readonly IFileSystem m_fileSystem;
        private readonly ISchemaWrapperFactory m_schemaWrapperFactory;

        private readonly IWeldavikOpenFileDialog m_openFileDialog;
        private readonly IWeldavikSaveFileDialog m_saveFileDialog;
        private readonly XmlHelper m_xmlHelper;
        private readonly IWeldavikMessageBox m_messageBox;

        /// <summary>
        /// Read stream kept open on the last opened or saved archive; FileShare.Read lets others
        /// read the file while the stream is held but not write or delete it.
        /// </summary>
        private FileStream m_bcfFileLocker;

        /// <summary>
        /// Path of the archive that m_bcfFileLocker holds, or null after an unlock or a failed lock
        /// attempt.
        /// </summary>
        private string m_currentlyLockedBcfFile;
        /// <summary>
        /// Extraction directory of the current archive; CreateNewTempDir deletes the old one before
        /// replacing it, and UpdateBcfZip reuses this field too.
        /// </summary>
        private string m_unzippedBcfTempDir;
        /// <summary>
        /// Folder of the last picked archive; both dialogs prefer it over the directory the caller
        /// passes in.
        /// </summary>
        private string m_previousLookupDirectory;
        /// <summary>
        /// Version string such as "2.1" or "3.0"; it is only set through SaveBcfVersion.
        /// </summary>
        private string m_bcfVersion;

        #endregion

        #region Constructor

        public BcfZipHandler(IWeldavikOpenFileDialog openFileDialog, IWeldavikSaveFileDialog saveFileDialog, IProjectParser projectParser, 
            IMarkupParser markupParser, IDocumentHandler documentHandler, IFileSystem fileSystem, 
            ISchemaWrapperFactory schemaWrapperFactory)
        {
            m_openFileDialog = openFileDialog;
            m_saveFileDialog = saveFileDialog;

            m_projectParser = projectParser;
            m_markupParser = markupParser;
            m_documentHandler = documentHandler;
            m_fileSystem = fileSystem;
            m_schemaWrapperFactory = schemaWrapperFactory;

            // Empty means nothing has been picked yet, so the dialogs fall back to the caller's
            // directory.
            m_previousLookupDirectory = string.Empty;

            m_xmlHelper = new XmlHelper();
            m_messageBox = new WeldavikMessageBox();
        }

        #endregion

        #region Get

        /// <summary>
        /// Lets the user pick an archive and loads it. Returns null when the dialog is not
        /// confirmed, a result with a single error when the file name is null or extraction throws,
        /// and otherwise whatever ExamineProjectPath builds.
        /// </summary>
        public ResultDTO<ProjectDTO> GetProjectFromBcfZip(string initialLookupDirectory, weldavik.bridge.format.external.bcf.workflow.WorkflowHandlerNetInterface workflowHandler)
        {
            var result = new ResultDTO<ProjectDTO>();

            m_openFileDialog.Filter = "BCF Files (*.bcf, *.bcfzip)|*.bcf;*.bcfzip|All Files (*.*)|*.*";
            if (!string.IsNullOrWhiteSpace(m_previousLookupDirectory))
                m_openFileDialog.InitialDirectory = m_previousLookupDirectory;
            else if (!string.IsNullOrWhiteSpace(initialLookupDirectory))
                m_openFileDialog.InitialDirectory = initialLookupDirectory;

            if (m_openFileDialog.ShowDialog() != DialogResult.OK)
                return null;

            var pathToBcfFile = m_openFileDialog.FileName;

            if (pathToBcfFile == null)
            {
                result.AddError(new ErrorDTO("No file selected", null, ErrorDTO.ErrorType.General));
                return result;
            }

            // Remembered before extraction, so even a failed open moves the next dialog to this
            // folder.
            m_previousLookupDirectory = Path.GetDirectoryName(pathToBcfFile);

            var unzipError = UnzipBcfFile(pathToBcfFile, workflowHandler);
            if (unzipError != null)
            {
                result.AddError(unzipError);
                return result;
            }

            return ExamineProjectPath(pathToBcfFile, workflowHandler);
        }

        /// <summary>
        /// Same load as GetProjectFromBcfZip without the dialog; m_previousLookupDirectory is left
        /// unchanged.
        /// </summary>
        public ResultDTO<ProjectDTO> OpenProject(string path, weldavik.bridge.format.external.bcf.workflow.WorkflowHandlerNetInterface workflowHandler)
        {
            var result = new ResultDTO<ProjectDTO>();

            if (path == null)
            {
                result.AddError(new ErrorDTO("No file selected", null, ErrorDTO.ErrorType.General));
                return result;
            }

            var unzipError = UnzipBcfFile(path, workflowHandler);

            if (unzipError != null)
            {
                result.AddError(unzipError);
                return result;
            }

            return ExamineProjectPath(path, workflowHandler);
        }

        /// <summary>
        /// Extracts the archive into a fresh temp directory and returns null on success or a
        /// General error naming the file when extraction throws. Progress is started with one step,
        /// which the single Update covers.
        /// </summary>
        private ErrorDTO UnzipBcfFile(string pathToBcfFile, weldavik.bridge.format.external.bcf.workflow.WorkflowHandlerNetInterface workflowHandler)
        {
            workflowHandler.Start(weldavik.bridge.format.external.bcf.workflow.UpdateTypes.Unknown, 1);

            // The previous extraction is deleted here, so folders of an earlier archive never mix
            // into the topic and document scan.
            CreateNewTempDir();

            workflowHandler.Update();

            try
            {
                ZipFile.ExtractToDirectory(pathToBcfFile, m_unzippedBcfTempDir);
            }
            catch (Exception e)
            {
                return new ErrorDTO("Could not open " + pathToBcfFile, e, ErrorDTO.ErrorType.General);
            }

            workflowHandler.Stop();

            return null;
        }

        /// <summary>
        /// Builds the ProjectDTO from the extracted directory. Progress is sized from the topic
        /// count; for example, 4 topics give 4 * 2 + 3 = 11 steps. A parse without a Result is
        /// returned as is, with no topics, documents or lock. Topic and document errors are
        /// collected, but they do not stop the load.
        /// </summary>
        private ResultDTO<ProjectDTO> ExamineProjectPath(string pathToBcfFile, weldavik.bridge.format.external.bcf.workflow.WorkflowHandlerNetInterface workflowHandler)
        {
            workflowHandler.Start(weldavik.bridge.format.external.bcf.workflow.UpdateTypes.Unknown, GetTopicNumber(m_unzippedBcfTempDir) * 2 + 3);
            
            var projectFile = Path.Combine(m_unzippedBcfTempDir, "project.bcfp");

            workflowHandler.Update();

            var result = m_projectParser.ParseProject(projectFile, pathToBcfFile);

            if (result.Result == null)
            {
                return result;
            }

            // Save bcf version
            SaveBcfVersion(result.Result.BcfVersion);

            if (ProjectHasTopics(m_unzippedBcfTempDir))
            {
                var resultTopics = ParseTopics(m_unzippedBcfTempDir, workflowHandler, result.Result.BcfVersion);
                if (resultTopics.HasError)
                {
                    result.AddErrors(resultTopics.Error);
                }

                if (resultTopics.Result != null)
                {
                    // Topics that did parse are attached even when others produced errors.
                    result.Result.Topics = resultTopics.Result;
                }
            }

            workflowHandler.Update();

            var resultDocuments = m_documentHandler.ParseProjectDirectory(m_unzippedBcfTempDir, workflowHandler, result.Result.BcfVersion);
            if (resultDocuments.HasError)
            {
                result.AddErrors(resultDocuments.Error);
            }

            if (resultDocuments.Result != null)
            {
                result.Result.Documents = resultDocuments.Result;
            }

            workflowHandler.Update();

            // Free previous project lock
            UnlockBcfFile(m_currentlyLockedBcfFile);

            // Lock the new project file if possible
            if (IsFileLocked(pathToBcfFile))
            {
                // The previous lock was released just above, so reopening the archive this handler
                // already holds is not seen as locked. A file held by someone else gets the
                // read-only flag, and no lock is taken.
                result.Result.IsReadOnly = true;
            }
            else
            {
                // Holds the archive with a shared-read stream while this project is open.
                LockBcfFile(pathToBcfFile);
            }

            workflowHandler.Stop();
            return result;
        }

        /// <summary>
        /// An existing directory is turned into the extensions file inside it: bcf_extensions.xml
        /// when the version is "3.0", and bcf_extensions.xsd for any other version, including null.
        /// Any other path is returned unchanged, whether or not it exists.
        /// </summary>
        private string GetExtensionFile(string extensionsFileOrPath)
        {
            var isDirectory = Directory.Exists(extensionsFileOrPath);

            if (isDirectory)
            {
                //Prefer .xml extensions if bcf 3.0
                if (m_bcfVersion == "3.0")
                {
                    return Path.Combine(extensionsFileOrPath, "bcf_extensions.xml");
                }
                // Default and legacy extension format
                return Path.Combine(extensionsFileOrPath, "bcf_extensions.xsd");
            }

            return extensionsFileOrPath;
        }

        /// <summary>
        /// Which file a directory resolves to depends on the version last stored by an open, the
        /// save dialog or a save.
        /// </summary>
        public ResultDTO<ProjectExtensionsDTO> GetExtensions(string extensionsFileOrPath)
        {
            // Help the user pick the correct files

            var extensionFile = GetExtensionFile(extensionsFileOrPath);

            return m_projectParser.ParseExtensions(extensionFile);
        }

        /// <summary>
        /// Only direct subfolders are checked; a markup.bcf nested deeper is not found.
        /// </summary>
        private bool ProjectHasTopics(string projectDirectory)
        {
            return Directory.GetDirectories(projectDirectory).Any(dir => File.Exists(Path.Combine(dir, "markup.bcf")));
        }

        /// <summary>
        /// Counts the same folders ParseTopics walks, so progress matches the number of topics.
        /// </summary>
        private int GetTopicNumber(string projectDirectory)
        {
            return Directory.GetDirectories(projectDirectory).Count(dir => File.Exists(Path.Combine(dir, "markup.bcf")));
        }

        /// <summary>
        /// Turns every direct subfolder that has a markup.bcf into a TopicDTO. A markup that cannot
        /// be deserialized adds an Xml error and its topic is skipped. Other per-topic errors are
        /// collected while the topic is still added. Result starts as an empty list and is never
        /// replaced, so it is not null.
        /// </summary>
        private ResultDTO<IList<TopicDTO>> ParseTopics(string projectDirectory, weldavik.bridge.format.external.bcf.workflow.WorkflowHandlerNetInterface workflowHandler, string bcfVersion)
        {
            var resultTopics = new ResultDTO<IList<TopicDTO>>()
            {
                Result = new List<TopicDTO>()
            };

            var topicDirectories = Directory.GetDirectories(projectDirectory).Where(dir => File.Exists(Path.Combine(dir, "markup.bcf")));
            foreach (var topicDir in topicDirectories)
            {
                workflowHandler.Update();

                var markupFile = Path.Combine(topicDir, "markup.bcf");

                var schemaMarkup = m_markupParser.DeserializeMarkupFile(markupFile);
                if (schemaMarkup == null)
                {
                    resultTopics.AddError(new ErrorDTO("Invalid markup.bcf file", null, ErrorDTO.ErrorType.Xml));
                    continue;
                }

                var result = m_markupParser.ParseSchemaMarkup(schemaMarkup, topicDir, bcfVersion);
                if (result.Result != null && result.Result.ViewPoints != null)
                {
                    // Snapshots are paired with parsed viewpoints by index, relying on the parser
                    // keeping the markup's viewpoint order.
                    for (var i = 0; i < result.Result.ViewPoints.Count; i++)
                    {
                        if (schemaMarkup.ViewPoints[i].SnapshotPath != null)
                        {
                            // Resolved under projectDirectory/<topic guid>/. For example, a
                            // SnapshotPath of "../../x.png" points above projectDirectory, so the
                            // helper returns null and no file outside the extraction is read.
                            var snapshot = CombineWithinDirectory(projectDirectory, schemaMarkup.Topic.Guid, schemaMarkup.ViewPoints[i].SnapshotPath);
                            if (snapshot == null)
                            {
                                resultTopics.AddError(new ErrorDTO("Invalid snapshot path in markup.bcf file", null, ErrorDTO.ErrorType.Xml));
                                // Only this viewpoint's snapshot is skipped; the loop moves on to
                                // the next viewpoint.
                                continue;
                            }
                            result.Result.ViewPoints[i].Snapshot = File.ReadAllBytes(snapshot);
                        }
                    }
                }

                if (result.HasError)
                {
                    resultTopics.AddErrors(result.Error);
                }

                resultTopics.Result.Add(result.Result);
            }

            return resultTopics;
        }

        /// <summary>
        /// Asks for a save target. On OK it stores the chosen filter's id ("2.1" or "3.0") as the
        /// version. The picked path stays in the dialog, where AddBcfZip reads it.
        /// </summary>
        public bool ShowCreateBcfFileDialog(string initialLookupDirectory)
        {
            m_saveFileDialog.InitFiltersWithId();
            m_saveFileDialog.AddFilterWithId("BCF 2.1|*.bcf", "2.1");
            m_saveFileDialog.AddFilterWithId("BCF 3.0|*.bcf", "3.0");

            if (!string.IsNullOrWhiteSpace(m_previousLookupDirectory))
                m_saveFileDialog.InitialDirectory = m_previousLookupDirectory;
            else if (!string.IsNullOrWhiteSpace(initialLookupDirectory))
                m_saveFileDialog.InitialDirectory = initialLookupDirectory;

            if (m_saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                SaveBcfVersion(m_saveFileDialog.FilterIndexId);
                return true;
            }

            return false;
        }

        #endregion

        #region Create

        /// <summary>
        /// Saves to the file picked in ShowCreateBcfFileDialog, so that dialog must have run first;
        /// the version chosen there is used.
        /// </summary>
        public ResultDTO<ProjectDTO> AddBcfZip(IProjectWrapper schemaProject, IList<Tuple<IMarkupWrapper, IList<IVisualizationInfoWrapper>>> schemaTopics, IList<string> projectDocumentsFQN, ProjectDTO projectDTO, string bcfExtensionsFileOrPath, weldavik.bridge.format.external.bcf.workflow.WorkflowHandlerNetInterface workflowHandler)
        {
            m_previousLookupDirectory = Path.GetDirectoryName(m_saveFileDialog.FileName);

            return CreateBcfZipImpl(schemaProject, schemaTopics, projectDocumentsFQN, projectDTO, bcfExtensionsFileOrPath, m_saveFileDialog.FileName, workflowHandler);
        }

        /// <summary>
        /// Saves to a path the caller gives, always as version 3.0, which overrides any version
        /// chosen in the dialog.
        /// </summary>
        public ResultDTO<ProjectDTO> CreateBcfZip(IProjectWrapper schemaProject, IList<Tuple<IMarkupWrapper, IList<IVisualizationInfoWrapper>>> schemaTopics, IList<string> projectDocumentsFQN, ProjectDTO projectDTO, string bcfExtensionsFileOrPath, string pathToFile, weldavik.bridge.format.external.bcf.workflow.WorkflowHandlerNetInterface workflowHandler)
        {
            SaveBcfVersion("3.0"); // Save as bcf3.0 by default when adding bcf-exported data to the project.

            return CreateBcfZipImpl(schemaProject, schemaTopics, projectDocumentsFQN, projectDTO, bcfExtensionsFileOrPath, pathToFile, workflowHandler);
        }

        /// <summary>
        /// Builds a new archive from scratch in a TempDir that the using block disposes, then reads
        /// it back. The project name becomes the target's file name without extension; for example,
        /// C:\x\site.bcf gives "site". The extensions copy must come before SerializeSchemas,
        /// because it sets ExtensionSchema and no project.bcfp is written while that is blank. Any
        /// exception becomes a single "Project was not saved." error.
        /// </summary>
        private ResultDTO<ProjectDTO> CreateBcfZipImpl(IProjectWrapper schemaProject, IList<Tuple<IMarkupWrapper, IList<IVisualizationInfoWrapper>>> schemaTopics, IList<string> projectDocumentsFQN, ProjectDTO projectDTO, string bcfExtensionsFileOrPath, string pathToFile, weldavik.bridge.format.external.bcf.workflow.WorkflowHandlerNetInterface workflowHandler)
        {
            try
            {
                using (var tempDir = new TempDir())
                {
                    //Set the name of the project file
                    schemaProject.Name = Path.GetFileNameWithoutExtension(pathToFile);

                    // Create bcf.version
                    var bcfVersionSchema = new weldavik.format.external.bcf.protocol.xml.schema.Version()
                    {
                        VersionId = m_bcfVersion,
                        DetailedVersion = string.Empty
                    };

                    SerializeVersionObject(bcfVersionSchema, tempDir.Path);

                    // Copy BCF extension file and path
                    CopyExtensionsFileFromSys(bcfExtensionsFileOrPath, tempDir.Path, schemaProject);

                    // Copy documents
                    m_documentHandler.CopyDocuments(projectDocumentsFQN, tempDir.Path, m_bcfVersion);

                    // Serialize Project and Markups to XML
                    SerializeSchemas(schemaProject, schemaTopics, tempDir.Path, workflowHandler);

                    // Runs after SerializeSchemas, which drops deleted viewpoints and may set the
                    // 2.1 default snapshot paths this step writes to.
                    copySnapshots(schemaTopics, projectDTO, tempDir.Path);

                    // At last: build bcfzip archive
                    if (!CreateNewBcfZipFile(tempDir.Path, pathToFile))
                    {
                        // Reached when an old file at the target could not be deleted and the user
                        // did not choose Retry.
                        return ProjectNotSavedResult(null);
                    }

                    workflowHandler.Update();

                    // Read back from the directory that was zipped, so the returned topics and
                    // documents match the archive's contents.
                    return ReturnProject(tempDir.Path, pathToFile, workflowHandler);
                }
            }
            catch (Exception e)
            {
                return ProjectNotSavedResult(e);
            }
        }

        #endregion

        #region Update

        /// <summary>
        /// Rewrites an existing archive in place. It extracts the archive, overlays the project,
        /// topics, snapshots and documents, then zips the directory back over the source. Files
        /// that are not rewritten keep their archived content. The version comes from projectDTO,
        /// and any exception gives a single Xml error.
        /// </summary>
        public ResultDTO<ProjectDTO> UpdateBcfZip(IProjectWrapper schemaProject, IList<Tuple<IMarkupWrapper, IList<IVisualizationInfoWrapper>>> schemaTopics, IList<string> projectDocumentsFQN, ProjectDTO projectDTO, string bcfZipSource, weldavik.bridge.format.external.bcf.workflow.WorkflowHandlerNetInterface workflowHandler)
        {
            var result = new ResultDTO<ProjectDTO>();

            try
            {
                SaveBcfVersion(projectDTO.BcfVersion);

                // Extracting into the handler's own temp directory keeps the copy after the
                // update, until the next open, update or DeleteTempDir.
                CreateNewTempDir();

                // First: unzip the existing bcf archive
                ZipFile.ExtractToDirectory(bcfZipSource, m_unzippedBcfTempDir);

                // Second: serialize schemas
                SerializeSchemas(schemaProject, schemaTopics, m_unzippedBcfTempDir, workflowHandler);

                copySnapshots(schemaTopics, projectDTO, m_unzippedBcfTempDir);

                // Copy documents
                m_documentHandler.CopyDocuments(projectDocumentsFQN, m_unzippedBcfTempDir, projectDTO.BcfVersion);

                // At last: build bcfzip archive
                if (!CreateNewBcfZipFile(m_unzippedBcfTempDir, bcfZipSource))
                {
                    return ProjectNotSavedResult(null);
                }

                workflowHandler.Update();

                return ReturnProject(m_unzippedBcfTempDir, bcfZipSource, workflowHandler);
            }
            catch (Exception e)
            {
                var error = new ErrorDTO("Could not update existing bcf file", e, ErrorDTO.ErrorType.Xml);
                result.AddError(error);
                return result;
            }
        }

        /// <summary>
        /// The project is written first, then the markups; a null topic list writes only the
        /// project.
        /// </summary>
        private void SerializeSchemas(IProjectWrapper schemaProject, IList<Tuple<IMarkupWrapper, IList<IVisualizationInfoWrapper>>> schemaTopics, string pathToTemp, weldavik.bridge.format.external.bcf.workflow.WorkflowHandlerNetInterface workflowHandler)
        {
            SerializeProjectObject(schemaProject, pathToTemp);

            if (schemaTopics != null)
            {
                SerializeMarkups(schemaTopics, pathToTemp, workflowHandler);
            }
        }

        /// <summary>
        /// With a blank ExtensionSchema no project.bcfp is written, so an update keeps the archived
        /// one and a new archive gets none.
        /// </summary>
        private void SerializeProjectObject(IProjectWrapper schemaProject, string destinationPath)
        {
            // Do not write if there is nothing to write
            if (string.IsNullOrWhiteSpace(schemaProject.ExtensionSchema))
            {
                return;
            }

            var path = Path.Combine(destinationPath, "project.bcfp");
            m_schemaWrapperFactory.SaveProject(schemaProject, path);
        }

        /// <summary>
        /// Writes bcf.version for every version except "1.0".
        /// </summary>
        private void SerializeVersionObject(weldavik.format.external.bcf.protocol.xml.schema.Version bcfVersionSchema, string destinationPath)
        {
            // BCF version 1.0 does not have a .version file
            if (bcfVersionSchema.VersionId.Equals("1.0"))
            {
                return;
            }

            var path = Path.Combine(destinationPath, "bcf.version");
            m_xmlHelper.Serialize(path, bcfVersionSchema);
        }

        private void SerializeMarkups(IList<Tuple<IMarkupWrapper, IList<IVisualizationInfoWrapper>>> schemaTopics, string pathToTemp, weldavik.bridge.format.external.bcf.workflow.WorkflowHandlerNetInterface workflowHandler)
        {
            foreach (var topicAndVisInfo in schemaTopics)
            {
                var markup = topicAndVisInfo.Item1;
                // Lowercased before the folder is named and the markup is saved, so the folder
                // name matches the stored guid; for example, "ABC-1" becomes folder "abc-1".
                markup.Topic.Guid = markup.Topic.Guid.ToLower();
                var visInfos = topicAndVisInfo.Item2;
                SerializeMarkupAndVisInfo(markup, visInfos, pathToTemp);
                workflowHandler.Update();
            }
        }

        /// <summary>
        /// Writes one topic folder. A deleted topic only loses its folder. Viewpoints and visInfos
        /// are paired by index, so markup.ViewPoints needs at least visInfos.Count entries.
        /// </summary>
        private void SerializeMarkupAndVisInfo(IMarkupWrapper markup, IList<IVisualizationInfoWrapper> visInfos, string pathToTemp)
        {
            //Set the path to the topic folder
            var topicFolder = Path.Combine(pathToTemp, markup.Topic.Guid);

            //Delete the folder if the topic is marked as deleted
            if (markup.Topic.IsDeleted)
            {
                if (Directory.Exists(topicFolder))
                {
                    Directory.Delete(topicFolder, true);
                }
                return;
            }

            Directory.CreateDirectory(topicFolder);
            for (var i = 0; i < visInfos.Count; i++)
            {
                var viewPoint = markup.ViewPoints[i];
                if (viewPoint.IsDeleted)
                {
                    // Only the viewpoint file is removed; the snapshot file is left in place.
                    DeleteFileIfExists(Path.Combine(topicFolder, viewPoint.ViewPointPath));
                    continue;
                }

                // non-existing folder was not exported and missing required snapshot data for proper BCF2.1.
                if (m_bcfVersion == "2.1" && !Directory.EnumerateFiles(topicFolder, "viewpoint.bcfv", SearchOption.TopDirectoryOnly).Any())
                {
                    // This is checked for each viewpoint in turn. Once the first viewpoint has
                    // been written as viewpoint.bcfv, the check fails for later viewpoints, which
                    // keep their own names.
                    viewPoint.ViewPointPath = "viewpoint.bcfv";
                    viewPoint.SnapshotPath = "snapshot.png";
                }
                SerializeVisualizationInfoObject(visInfos[i], viewPoint, topicFolder);
            }

            // Deleted viewpoints are dropped only after the loop, because the loop's index pairs
            // markup.ViewPoints with visInfos.
            if (markup.ViewPoints.Any(vp => vp.IsDeleted))
            {
                markup.ViewPoints = markup.ViewPoints.Where(vp => !vp.IsDeleted).ToArray();
            }

            // Written last, so the markup lists only the remaining viewpoints and any default
            // paths set above.
            SerializeMarkupObject(markup, topicFolder);
        }

        private void DeleteFileIfExists(string filePath)
        {
            if (m_fileSystem.Exists(filePath))
            {
                m_fileSystem.Delete(filePath);
            }
        }

        private void SerializeMarkupObject(IMarkupWrapper markup, string destinationPath)
        {
            var path = Path.Combine(destinationPath, "markup.bcf");
            m_schemaWrapperFactory.SaveMarkup(markup, path);
        }

        private void SerializeVisualizationInfoObject(IVisualizationInfoWrapper visInfo, IViewPointWrapper viewPoint, string destinationPath)
        {
            var path = Path.Combine(destinationPath, viewPoint.ViewPointPath);
            m_schemaWrapperFactory.SaveVisualizationInfo(visInfo, path);
        }

        /// <summary>
        /// Releases this handler's own lock first; the held stream would otherwise block deleting
        /// the old archive. Entries are stored without a base folder and named through
        /// ForwardSlashPathsEncoder. Returns false only when the delete prompt is not answered with
        /// Retry.
        /// </summary>
        private bool CreateNewBcfZipFile(string bcfProjectDirectory, string bcfZipFile)
        {
            // Close file stream if any
            UnlockBcfFile(m_currentlyLockedBcfFile);

            // Delete bcfzip file first if it exists
            if ((File.Exists(bcfZipFile)) && (!TryToDeleteBcfZipFile(bcfZipFile)))
            {
                return false;
            }

            // Set up forward-slash encoder
            var zipEncoding = new ForwardSlashPathsEncoder();

            // Create bcfzip
            ZipFile.CreateFromDirectory(bcfProjectDirectory, bcfZipFile, CompressionLevel.Fastest, false, zipEncoding);

            // The new archive is locked again, as after an open.
            LockBcfFile(bcfZipFile);

            return true;
        }

        /// <summary>
        /// Loops until the delete succeeds or the user picks anything other than Retry. Only
        /// IOException is caught, so UnauthorizedAccessException reaches the caller's catch.
        /// </summary>
        private bool TryToDeleteBcfZipFile(string bcfZipFile)
        {
            var success = false;

            do
            {
                try
                {
                    File.Delete(bcfZipFile);
                    success = true;
                }
                catch (IOException ioException)
                {
                    // Always retry / cancel, otherwise the create/update operation will fail
                    var result = m_messageBox.Show(ioException.Message, "Override BCF file", MessageBoxButtons.RetryCancel);

                    if (result != DialogResult.Retry)
                        return false;
                }

            } while (!success);

            return true;
        }

        /// <summary>
        /// Reads an extracted or freshly zipped directory back into a ProjectDTO, documents first
        /// and topics second. It does not change the lock or the read-only flag. Topics stays null
        /// when the directory has no subfolders, and becomes an empty list when subfolders exist
        /// but none holds a markup.bcf.
        /// </summary>
        private ResultDTO<ProjectDTO> ReturnProject(string projectRoot, string bcfZipSource, weldavik.bridge.format.external.bcf.workflow.WorkflowHandlerNetInterface workflowHandler)
        {
            var pathToProject = Path.Combine(projectRoot, "project.bcfp");

            var result = m_projectParser.ParseProject(pathToProject, bcfZipSource);
            if (result.Result == null)
            {
                return result;
            }

            var resultDocuments = m_documentHandler.ParseProjectDirectory(projectRoot, workflowHandler, result.Result.BcfVersion);
            if (resultDocuments != null && resultDocuments.HasError)
            {
                result.AddErrors(resultDocuments.Error);
            }

            // The document parse result is checked for null before Documents is set.
            result.Result.Documents = resultDocuments?.Result;

            // If there are no topics
            if (!Directory.EnumerateDirectories(projectRoot).Any())
            {
                return result;
            }

            result.Result.Topics = new List<TopicDTO>();

            var resultTopics = ParseTopics(projectRoot, workflowHandler, result.Result.BcfVersion);
            if (resultTopics.HasError)
            {
                result.AddErrors(resultTopics.Error);
            }

            if (resultTopics.Result != null)
            {
                result.Result.Topics = resultTopics.Result;
            }

            return result;
        }

        /// <summary>
        /// Copies the extensions file into the archive root as "extensions" plus its lowercased
        /// extension; for example, Bcf_Extensions.XSD becomes extensions.xsd. It then points
        /// ExtensionSchema at that name. An empty path or a missing file changes nothing, so
        /// SerializeProjectObject then writes no project.bcfp.
        /// </summary>
        private void CopyExtensionsFileFromSys(string extensionsFileOrPath, string tempPath, IProjectWrapper schemaProject)
        {
            if (string.IsNullOrEmpty(extensionsFileOrPath))
            {
                return;
            }

            var extensionFile = GetExtensionFile(extensionsFileOrPath);

            if (File.Exists(extensionFile))
            {
                var extensionsFileName = "extensions" + Path.GetExtension(extensionFile).ToLower(); //extensions.[xsd/xml]
                var destFile = Path.Combine(tempPath, extensionsFileName);
                File.Copy(extensionFile, destFile);

                schemaProject.ExtensionSchema = extensionsFileName;
            }
        }

        #endregion

        #region FileLock

        /// <summary>
        /// A missing file is not locked. If the open throws, no error is reported and
        /// m_currentlyLockedBcfFile is cleared.
        /// </summary>
        private void LockBcfFile(string pathToBcfFile)
        {
            if (File.Exists(pathToBcfFile))
            {
                try
                {
                    m_bcfFileLocker = new FileStream(pathToBcfFile, FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read);
                    m_currentlyLockedBcfFile = pathToBcfFile;
                }
                catch (Exception)
                {
                    m_currentlyLockedBcfFile = null;
                }
            }
        }

        /// <summary>
        /// Closes the stream only when the given path still exists. The field keeps the closed
        /// stream, which a later Dispose accepts.
        /// </summary>
        private void UnlockBcfFile(string pathToBcfFile)
        {
            if ((m_bcfFileLocker != null) && File.Exists(pathToBcfFile))
            {
                m_bcfFileLocker.Close();
                m_currentlyLockedBcfFile = null;
            }
        }

        /// <summary>
        /// Releases whatever archive the handler holds; with no lock the path is null, File.Exists
        /// returns false and nothing happens.
        /// </summary>
        public void UnlockCurrentlyLockedBcfFile()
        {
            UnlockBcfFile(m_currentlyLockedBcfFile);
        }

        /// <summary>
        /// Tries an exclusive read open. Any IOException counts as locked, including
        /// FileNotFoundException for a missing file.
        /// </summary>
        private bool IsFileLocked(string pathToBcfFile)
        {
            FileInfo file = new FileInfo(pathToBcfFile);
            FileStream stream = null;

            try
            {
                stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                stream?.Close();
            }

            //file is not locked
            return false;
        }

        #endregion

        #region TempDir

        /// <summary>
        /// Only one extraction per handler exists at a time.
        /// </summary>
        private void CreateNewTempDir()
        {
            DeleteTempDir();
            m_unzippedBcfTempDir = m_fileSystem.GetTempDir().Path;
        }

        /// <summary>
        /// Dispose does not call this, so the extraction stays on disk until it is called.
        /// </summary>
        public void DeleteTempDir()
        {
            if (!string.IsNullOrWhiteSpace(m_unzippedBcfTempDir) && Directory.Exists(m_unzippedBcfTempDir))
            {
                Directory.Delete(m_unzippedBcfTempDir, true);
            }
        }

        #endregion

        #region Helper

        private ResultDTO<ProjectDTO> ProjectNotSavedResult(Exception e)
        {
            var errorMsg = "Project was not saved.";
            var result = new ResultDTO<ProjectDTO>();
            result.AddError(new ErrorDTO(errorMsg, e, ErrorDTO.ErrorType.General));
            return result;
        }


        /// <summary>
        /// Returns the combined full path only if it lies inside baseDirectory, and null otherwise.
        /// The trailing separator stops a sibling such as C:\tmp\abc2 from matching base
        /// C:\tmp\abc. The comparison ignores case. An absolute part outside the base also gives
        /// null, since Path.Combine then discards the earlier parts.
        /// </summary>
        private static string CombineWithinDirectory(string baseDirectory, params string[] parts)
        {
            var basePath = Path.GetFullPath(baseDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(Path.Combine(new[] { baseDirectory }.Concat(parts).ToArray()));
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
        }

        /// <summary>
        /// Keeps this class and the schema wrapper factory on the same version.
        /// </summary>
        private void SaveBcfVersion(string bcfVersion)
        {
            m_bcfVersion = bcfVersion;
            m_schemaWrapperFactory.Version = bcfVersion;
        }

        /// <summary>
        /// Writes snapshot bytes of non-deleted topics to the paths their markup names. For
        /// example, DTO viewpoints A, B (deleted) and C are filtered to A and C, which line up with
        /// the markup's A and C after SerializeSchemas removed B.
        /// </summary>
        private void copySnapshots(IList<Tuple<IMarkupWrapper, IList<IVisualizationInfoWrapper>>> schemaTopics, ProjectDTO projectDTO, string pathToTemp)
        {
            // This requires markup wrapper topics and viewpoints (of the file to save) and project dto viewpoints in the same order

            if (schemaTopics != null)
            {
                for (var i = 0; i < schemaTopics.Count; i++)
                {
                    if (schemaTopics[i].Item1.Topic.IsDeleted)
                    {
                        continue;
                    }

                    // SerializeSchemas has dropped the deleted viewpoints from the markup, so skip them here too
                    var viewPoints = projectDTO.Topics[i].ViewPoints?.Where(vp => !vp.IsDeleted).ToList();
                    for (var j = 0; j < schemaTopics[i].Item1.ViewPoints.Length; j++)
                    {
                        if (schemaTopics[i].Item1.ViewPoints[j].SnapshotPath != null)
                        {
                            // A path that leaves pathToTemp is skipped without an error, unlike
                            // the read side, which reports one.
                            var path = CombineWithinDirectory(pathToTemp, schemaTopics[i].Item1.Topic.Guid, schemaTopics[i].Item1.ViewPoints[j].SnapshotPath);
                            if (path == null)
                            {
                                continue;
                            }
                            File.WriteAllBytes(path, viewPoints[j].Snapshot);
                        }
                    }
                }
            }
        }

        #endregion

        #region IDisposable Support

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the archive lock is released; the temp extraction is left for DeleteTempDir.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Release the lock on the bcf file
                m_bcfFileLocker?.Dispose();
            }
        }
        #endregion

        #region Helper Classes
        /// <summary>
        /// Passed to ZipFile.CreateFromDirectory as the entry-name encoding. GetBytes(string) turns
        /// every backslash into "/" before UTF-8 encoding; for example, "abc\markup.bcf" becomes
        /// "abc/markup.bcf". base(true) makes GetPreamble return the UTF-8 byte order mark.
        /// </summary>
        private class ForwardSlashPathsEncoder : UTF8Encoding
        {
            public ForwardSlashPathsEncoder() : base(true) { }

            public override byte[] GetBytes(string s)
            {
                s = s.Replace("\\", "/");
                return base.GetBytes(s);
            }
        }
        #endregion
    }
}
