/*
 * Reads and writes BCF project archives by delegating to a zip handler, a project parser and a
 * markup parser. Any exception from them is turned into a ResultDTO carrying one General error.
 * The three write paths share one order: reject a null project, start progress, parse the project
 * into a wrapper, then parse all topics into markup and visualisation wrappers. If the parse
 * reports errors they are returned; otherwise everything goes to the zip handler. Progress is
 * stopped in a finally block, and CloseProject releases the locked file and the temporary
 * directory.
 */
using ClrLib;
using weldavik.bridge.format.external.bcf.workflow;
using weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper;
using weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v21;
using weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v30;
using weldavik.format.external.bcf.protocol.xml.dto;
using weldavik.format.external.bcf.protocol.xml.handler;
using weldavik.format.external.bcf.protocol.xml.handler.v21;
using weldavik.format.external.bcf.protocol.xml.handler.v30;
using weldavik.format.external.bcf.protocol.xml.interfaces;
using weldavik.format.external.bcf.protocol.xml.Parser;
using weldavik.format.external.bcf.protocol.xml.Parser.v30;
using System;
using System.Collections.Generic;
using System.Linq;
using XmlClr;

namespace weldavik.format.external.bcf.protocol.xml.Handler
{
    public class XmlHandler : IXmlHandler
    {
        private readonly IBcfZipHandler m_bcfZipHandler;
        private readonly IMarkupParser m_markupParser;
        private readonly IProjectParser m_projectParser;
        /// <summary>
        /// Every parser built by the default constructor shares this factory. It stays null when
        /// the injecting constructor is used, and CreateProject checks for that before setting its
        /// Version.
        /// </summary>
        private readonly WrapperFactory m_schemaWrapperFactory;


        /// <summary>
        /// Builds the whole object graph by hand. One XmlHelper, one file system and one wrapper
        /// factory (with 2.1 and 3.0 variants) are shared by all parsers, document handlers and the
        /// zip handler.
        /// </summary>
        public XmlHandler() 
        {
            var xmlHelper = new XmlHelper();
            var factory21 = new WrapperFactory21(xmlHelper);
            var factory30 = new WrapperFactory30(xmlHelper);
            m_schemaWrapperFactory = new WrapperFactory(new List<bcfVersionHandling.IVersionSpecific>
            {
                factory21, 
                factory30
            }) ;
            // The topic parser is kept in a variable because both the markup parser and the 2.1
            // document handler receive it.
            var topicParser = new TopicParser(m_schemaWrapperFactory);
            m_markupParser = new MarkupParser(
                topicParser,
                new CommentParser(m_schemaWrapperFactory),
                new ViewPointParser(m_schemaWrapperFactory),
                new VisInfoParser(m_schemaWrapperFactory),
                new DocumentReferenceParser(m_schemaWrapperFactory),
                m_schemaWrapperFactory);
            var fileSystem = new ClrLib.FileSystem();
            m_projectParser = new ProjectParser(xmlHelper, new ProjectExtensionsParser(), fileSystem, m_schemaWrapperFactory);
            var documentHandler21 = new DocumentHandler21(m_projectParser, topicParser, fileSystem);
            var documentHandler30 = new DocumentHandler30(fileSystem, new DocumentParser30(), xmlHelper);
            // Document handling is selected per BCF version, in the same way as the wrapper
            // factory, from the 2.1 and 3.0 handlers.
            var documentHandler = new DocumentHandler(
                new List<bcfVersionHandling.IVersionSpecific>() { documentHandler21, documentHandler30 });
            m_bcfZipHandler = new BcfZipHandler(new WeldavikOpenFileDialog(), new WeldavikSaveFileDialog(), m_projectParser, m_markupParser, documentHandler, fileSystem, m_schemaWrapperFactory);
        }

        /// <summary>
        /// This constructor leaves the wrapper factory null, so CreateProject leaves the schema
        /// version to the given parsers.
        /// </summary>
        public XmlHandler(IBcfZipHandler bcfZipHandler, IMarkupParser markupParser, IProjectParser projectParser)
        {
            m_bcfZipHandler = bcfZipHandler;
            m_markupParser = markupParser;
            m_projectParser = projectParser;
        }

        /// <summary>
        /// Exceptions become a General error with the message "Could not open file". Results the
        /// zip handler returns, including its own errors, pass through unchanged.
        /// </summary>
        public ResultDTO<ProjectDTO> GetProject(string lookupDirectory, WorkflowHandlerNetInterface workflowHandler)
        {
            try 
            {
                return m_bcfZipHandler.GetProjectFromBcfZip(lookupDirectory, workflowHandler);
            }
            catch (Exception e)
            {
                return this.UnspecifiedError<ProjectDTO>("Could not open file", e);
            }
        }

        /// <summary>
        /// Wraps errors in the same way as GetProject, but opens the given path.
        /// </summary>
        public ResultDTO<ProjectDTO> OpenProject(string path, WorkflowHandlerNetInterface workflowHandler)
        {
            try
            {
                return m_bcfZipHandler.OpenProject(path, workflowHandler);
            }
            catch (Exception e)
            {
                return this.UnspecifiedError<ProjectDTO>("Could not open file", e);
            }
        }

        /// <summary>
        /// Writes a new archive to path. A null project gives a single Xml error and never starts
        /// progress.
        /// </summary>
        public ResultDTO<ProjectDTO> CreateProject(ProjectDTO projectDTO, string bcfExtensionsPath, string path, WorkflowHandlerNetInterface workflowHandler)
        {
            try
            {
                var resultDTO = new ResultDTO<ProjectDTO>();

                if(projectDTO == null)
                {
                    resultDTO.AddError(new ErrorDTO("Missing project information", new Exception(), ErrorDTO.ErrorType.Xml));
                    return resultDTO;
                }

                // The progress total is three units per topic plus three. For example, 4 topics
                // give Start 4*3+3 = 15 increments.
                workflowHandler.Start(UpdateTypes.Increment, GetNumberOfSteps(projectDTO) + 3);
                if (m_schemaWrapperFactory != null)
                {
                    // Sets the shared factory's Version to 3.0 before any parsing, ignoring
                    // projectDTO.BcfVersion. This is skipped when the factory was injected as
                    // null.
                    m_schemaWrapperFactory.Version = "3.0";
                }
                var projectWrapper = m_projectParser.ParseProjectDTO(projectDTO);

                // One progress increment counts the project parse.
                workflowHandler.Update();

                // On parse errors nothing is written, and only those errors are returned, with no
                // Result.
                var markupWrappersAndVisInfoWrapper = m_markupParser.ParseAllTopicDTOs(projectDTO.Topics);
                if(markupWrappersAndVisInfoWrapper.HasError)
                {
                    resultDTO.AddErrors(markupWrappersAndVisInfoWrapper.Error);
                    return resultDTO;
                }

                // Document paths come from each FQFileName. A null Documents list is passed as
                // null, not as an empty list.
                return m_bcfZipHandler.CreateBcfZip(projectWrapper, markupWrappersAndVisInfoWrapper.Result, projectDTO.Documents?.Select(doc => doc.FQFileName).ToList(), projectDTO,
                    bcfExtensionsPath, path, workflowHandler);
            }
            catch (Exception e)
            {
                // Any exception during parsing or writing becomes a General error with this
                // message.
                return this.UnspecifiedError<ProjectDTO>("Failed to save BCF project", e);
            }
            finally
            {
                // Runs on every exit, including the null-project return where Start was never
                // called.
                workflowHandler.Stop();
            }
        }

        public ResultDTO<ProjectExtensionsDTO> GetExtensions(string fileOrPath)
        {
            try
            {
                return m_bcfZipHandler.GetExtensions(fileOrPath);
            }
            catch(Exception e)
            {
                return this.UnspecifiedError<ProjectExtensionsDTO>("Extension error", e);
            }

        }

        /// <summary>
        /// Follows the same steps as CreateProject, but first shows a file dialog started at
        /// initialLookupDirectory. The wrapper factory's version is not set here.
        /// </summary>
        public ResultDTO<ProjectDTO> AddProject(ProjectDTO projectDTO, string bcfExtensionsPath, string initialLookupDirectory, WorkflowHandlerNetInterface workflowHandler)
        {
            try
            {
                var resultDTO = new ResultDTO<ProjectDTO>();
                if (projectDTO == null)
                {
                    resultDTO.AddError(new ErrorDTO("Missing project information", new Exception(), ErrorDTO.ErrorType.Xml));
                    return resultDTO;
                }

                workflowHandler.Start(UpdateTypes.Increment, GetNumberOfSteps(projectDTO) + 3);
                // When the dialog returns false, an empty result with a null Result and no error
                // is returned, and nothing is parsed or written.
                if (!m_bcfZipHandler.ShowCreateBcfFileDialog(initialLookupDirectory))
                {
                    return resultDTO;
                }
                var projectWrapper = m_projectParser.ParseProjectDTO(projectDTO);

                workflowHandler.Update();

                var markupWrappersAndVisInfoWrapper = m_markupParser.ParseAllTopicDTOs(projectDTO.Topics);
                if (markupWrappersAndVisInfoWrapper.HasError)
                {
                    resultDTO.AddErrors(markupWrappersAndVisInfoWrapper.Error);
                    return resultDTO;
                }

                // Unlike CreateBcfZip, no target path is passed here.
                return m_bcfZipHandler.AddBcfZip(projectWrapper, markupWrappersAndVisInfoWrapper.Result, projectDTO.Documents?.Select(doc => doc.FQFileName).ToList(), projectDTO,
                    bcfExtensionsPath, workflowHandler);
            }
            catch (Exception e)
            {
                return this.UnspecifiedError<ProjectDTO>("Failed to save BCF project", e);
            }
            finally
            {
                workflowHandler.Stop();
            }
        }

        /// <summary>
        /// Writes back the open archive. It parses the project wrapper and the project source
        /// separately, each counted as one progress step, before parsing the topics.
        /// </summary>
        public ResultDTO<ProjectDTO> UpdateProject(ProjectDTO projectDTO, WorkflowHandlerNetInterface workflowHandler)
        {
            try 
            {
                var resultDTO = new ResultDTO<ProjectDTO>();

                if (projectDTO == null)
                {
                    resultDTO.AddError(new ErrorDTO("Missing project information", new Exception(), ErrorDTO.ErrorType.Xml));
                    return resultDTO;
                }

                workflowHandler.Start(UpdateTypes.Increment, GetNumberOfSteps(projectDTO) + 3);

                var projectWrapper = m_projectParser.ParseProjectDTO(projectDTO);
                workflowHandler.Update();
                // The parsed source goes to UpdateBcfZip alongside the project wrapper.
                var source = m_projectParser.ParseSource(projectDTO);
                workflowHandler.Update();

                var markupWrappersAndVisInfoWrapper = m_markupParser.ParseAllTopicDTOs(projectDTO.Topics);
                if (markupWrappersAndVisInfoWrapper.HasError)
                {
                    resultDTO.AddErrors(markupWrappersAndVisInfoWrapper.Error);
                    return resultDTO;
                }
                return m_bcfZipHandler.UpdateBcfZip(projectWrapper, markupWrappersAndVisInfoWrapper.Result, projectDTO.Documents?.Select(doc => doc.FQFileName).ToList(),
                    projectDTO,  source ,workflowHandler);
            }
            catch (Exception e)
            {
                return this.UnspecifiedError<ProjectDTO>("Failed to save BCF project", e);
            }
            finally
            {
                workflowHandler.Stop();
            }
        }

        /// <summary>
        /// Each topic counts three progress units. A null topic list counts zero, so the callers'
        /// total is just their fixed three.
        /// </summary>
        private int GetNumberOfSteps(weldavik.format.external.bcf.protocol.xml.dto.ProjectDTO projectDTO)
        {
            if(projectDTO.Topics == null)
            {
                return 0;
            }
            return projectDTO.Topics.Count * 3;
        }

        /// <summary>
        /// Unlocks the current file, then deletes the temporary directory. Neither call is inside a
        /// try, so an exception from either propagates to the caller, unlike in the other public
        /// methods.
        /// </summary>
        public void CloseProject()
        {
            m_bcfZipHandler.UnlockCurrentlyLockedBcfFile();
            m_bcfZipHandler.DeleteTempDir();
        }

        /// <summary>
        /// Builds the failure shape every public method returns: a null Result and one General
        /// error holding the message and the exception.
        /// </summary>
        private ResultDTO<T> UnspecifiedError<T>(string message, Exception e)
        {
            var result = new ResultDTO<T>();
            result.AddError(new ErrorDTO(message, e, ErrorDTO.ErrorType.General));
            return result;
        }
    }
}
