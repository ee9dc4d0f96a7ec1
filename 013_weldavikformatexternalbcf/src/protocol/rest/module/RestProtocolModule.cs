/*
 * Connects a BCF REST client to the caller by building one shared RequestClient, a web service
 * wrapper, an authentication handler and one handler per entity kind, each handler combining an
 * adapter, its URI factory and a parser. Login runs in steps: Init, then LoginAsync with a server
 * id to fetch server settings and start authentication, then repeated TryGetToken calls until a
 * token is placed in AuthenticationTokenSingleton, which retrieveLoginResultIfDone reads. Every
 * entity call passes the stored server settings to its handler through CallFuncToGetDTO, so
 * exceptions come back as a ResultDTO carrying an ErrorDTO instead of being thrown. Backup and
 * restore calls go to a local save handler that only exists after Init.
 */
using System;
using System.Collections.Generic;
using System.Security.Authentication;
using ClrLib;
using ClrLib.Rest;
using weldavik.format.external.bcf.bcfVersionHandling;
using weldavik.format.external.bcf.csharp.Rest.LocalSave;
using weldavik.format.external.bcf.csharp.Rest.Parser;
using weldavik.format.external.bcf.csharp.Rest.Parser.v21;
using weldavik.format.external.bcf.csharp.Rest.Parser.v30;
using weldavik.format.external.bcf.protocol.rest.Adapter;
using weldavik.format.external.bcf.protocol.rest.Authentication;
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.rest.Handler;
using weldavik.format.external.bcf.protocol.rest.interfaces;
using weldavik.format.external.bcf.protocol.rest.Parser;

namespace weldavik.format.external.bcf.protocol.rest.module
{
    public class RestProtocolModule : IRestProtocolModule
    {
        
        /// <summary>
        /// Supplies the server list, the settings for one server and the authorization code for a
        /// session, and is also handed to the authentication handler.
        /// </summary>
        private IWebServiceWrapper m_webServiceWrapper;
        /// <summary>
        /// Assigned only by GetServerSettings during LoginAsync and null until that succeeds;
        /// GetToken returns false while it is null, and every entity call passes it to its handler
        /// as it stands.
        /// </summary>
        private ServerSettingsDTO m_serverSettings;
        /// <summary>
        /// One instance is reused by every retrieveLoginResultIfDone call, so each call overwrites
        /// Result on the object returned by earlier calls.
        /// </summary>
        private ResultDTO<bool> m_resultDTO;

        private IFileSystem m_fileSystem;

        /// <summary>
        /// Set while TryGetToken is running so that a second call arriving meanwhile returns false
        /// at once instead of requesting another code and token.
        /// </summary>
        private bool m_busyRetrievingToken;

        private IAuthenticationHandler m_authenticationHandler;
        private IProjectHandler m_projectHandler;
        private IProjectExtensionsHandler m_projectExtensionsHandler;
        private ITopicHandler m_topicHandler;
        private ICommentHandler m_commentHandler;
        private IViewPointHandler m_viewPointHandler;
        private IComponentHandler m_componentHandler;
        /// <summary>
        /// Assigned as a side effect of createViewPointHandler rather than directly in
        /// InitHandlers, and the viewpoint handler receives this same instance.
        /// </summary>
        private SnapshotHandler m_snapshotHandler;
        private IDocumentHandler m_documentHandler;
        private IDocumentReferenceHandler m_documentReferenceHandler;

        /// <summary>
        /// Stays null until Init runs, so any Backup, Remove or Restore call made before Init
        /// throws a NullReferenceException.
        /// </summary>
        private ILocalSaveHandler m_localSaveHandler;

        private ITopicParser m_topicParser;
        private ICommentParser m_commentParser;
        private IViewPointParser m_viewPointParser;
        private IProjectParser m_projectParser;
        private IProjectExtensionsParser m_projectExtensionsParser;
        private IComponentParser m_componentParser;
        private ISnapshotParser m_snapshotParser;
        private IDocumentParser m_documentParser;
        private IDocumentReferenceParser m_documentReferenceParser;
        /// <summary>
        /// The order matters: the wrapper must exist before InitHandlers because
        /// CreateAuthenticationHandler passes m_webServiceWrapper, and InitParsers must run before
        /// InitHandlers because the handler factories read the parser fields, which would otherwise
        /// still be null.
        /// </summary>
        public RestProtocolModule()
        {
            // This single client is shared by the web service wrapper and every adapter built
            // below.
            IRequestClient requestClient = new RequestClient();

            m_webServiceWrapper = CreateWebServiceWrapper(requestClient);
            InitParsers();
            InitHandlers(requestClient);

            m_resultDTO = new ResultDTO<bool>();
        }

        /// <summary>
        /// The authentication handler is created first because every other handler receives it as a
        /// constructor argument.
        /// </summary>
        private void InitHandlers(IRequestClient requestClient)
        {
            m_authenticationHandler = CreateAuthenticationHandler(requestClient);
            m_projectHandler = CreateProjectHandler(requestClient, m_authenticationHandler);
            m_projectExtensionsHandler = createProjectExtensionsHandler(requestClient, m_authenticationHandler);
            m_topicHandler = createTopicHandler(requestClient, m_authenticationHandler);
            m_commentHandler = createCommentHandler(requestClient, m_authenticationHandler);
            m_viewPointHandler = createViewPointHandler(requestClient, m_authenticationHandler);
            m_componentHandler = createComponentHandler(requestClient, m_authenticationHandler);
            m_documentHandler = createDocumentHandler(requestClient, m_authenticationHandler);
            m_documentReferenceHandler = createDocumentReferenceHandler(requestClient, m_authenticationHandler);
        }

        private void InitParsers()
        {
            // The file system created here is used by Init to build the local save handler.
            m_fileSystem = new FileSystem();

            m_topicParser = new TopicParser();
            m_commentParser = new CommentParser();
            // The camera parser gets a list holding the v21 and v30 camera parsers, each with its
            // own point and vector parser, and the viewpoint parser is built around it.
            m_viewPointParser = new ViewPointParser(new CameraParser(new List<IVersionSpecific>()
            {
                new CameraParser21(new PointParser(), new VectorParser()),
                new CameraParser30(new PointParser(), new VectorParser())
            }));
            m_projectParser = new ProjectParser();
            m_projectExtensionsParser = new ProjectExtensionsParser();
            m_componentParser = new ComponentParser();
            m_snapshotParser = new SnapshotParser();
            m_documentParser = new DocumentParser();
            m_documentReferenceParser = new DocumentReferenceParser();
        }

        /// <summary>
        /// Must be called before login and before any backup call: it builds the local save handler
        /// over the topic, comment, viewpoint and snapshot parsers with the given backup folder,
        /// then initializes the wrapper with the application version, certificate and private key.
        /// </summary>
        public void Init(string applicationVersion, string certificate, string privateKey, string backupFolder)
        {
            m_localSaveHandler = new LocalSaveHandler(m_topicParser, m_commentParser, m_viewPointParser, m_snapshotParser, m_fileSystem, backupFolder);
            m_webServiceWrapper.Init(applicationVersion, certificate, privateKey);
        }
        /// <summary>
        /// Failures from the wrapper come back as an error result labelled "Get available BCF
        /// servers" instead of being thrown.
        /// </summary>
        public ResultDTO<IList<AvailableServerDTO>> GetAvailableServers()
        {
            return CallFuncToGetDTO(() =>
            {
                return m_webServiceWrapper.GetAvailableServers();
            }, "Get available BCF servers");
        }

        /// <summary>
        /// Returns true only when a token is stored and its ExpiresInSeconds is above zero; no
        /// token, or for example 0 seconds left, gives false, and Error is never set on this path.
        /// </summary>
        public ResultDTO<bool> retrieveLoginResultIfDone()
        {
            if (AuthenticationTokenSingleton.Instance.AuthenticationToken == null)
            {
                m_resultDTO.Result = false;
                return m_resultDTO;
            }

            m_resultDTO.Result = AuthenticationTokenSingleton.Instance.AuthenticationToken.ExpiresInSeconds > 0;
            return m_resultDTO;
        }
        /// <summary>
        /// Starts login without reporting failure: exceptions from either step are swallowed, so
        /// the caller learns the outcome only by polling TryGetToken or retrieveLoginResultIfDone.
        /// </summary>
        public void LoginAsync(string serverId)
        {
            try
            {
                GetServerSettings(serverId);
            }
            catch (Exception)
            {
                // If fetching settings throws, the assignment in GetServerSettings never happens,
                // so m_serverSettings keeps its earlier value and authentication is not started.
                return;
            }

            try
            {
                startAuthentication();
            }
            catch (Exception)
            {
            }
        }
        private void GetServerSettings(string serverId)
        {
            m_serverSettings = m_webServiceWrapper.GetServerSettings(serverId);
        }
        
        private void startAuthentication()
        {
            // The BCF URL goes through RequestClient.SanitizeUrl and its absolute URI string is
            // passed together with the version, client credentials, session id, scope and OAuth2
            // code URL from the fetched settings.
            Uri uri = RequestClient.SanitizeUrl(m_serverSettings.BcfURL);
            m_authenticationHandler.StartProcessToCallLogin(uri.AbsoluteUri, m_serverSettings.BcfVersion, m_serverSettings.ClientId, m_serverSettings.ClientSecret, m_serverSettings.SessionId, m_serverSettings.Scope, m_serverSettings.OAuth2CodeUrl);
        }
        /// <summary>
        /// Returns true only when GetToken stores a token; a call made while another is in
        /// progress, an exception, or a code or token not yet available all give false, so callers
        /// can poll this repeatedly.
        /// </summary>
        public bool TryGetToken()
        {
            if (m_busyRetrievingToken)
            {
                return false;
            }
            m_busyRetrievingToken = true;
            try
            {
                return GetToken();
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs on every exit, including the successful return, so the guard is always
                // cleared even if GetToken throws.
                m_busyRetrievingToken = false;
            }
            
            // Reached only when GetToken threw, because the try block otherwise returns its result
            // directly.
            return false;
        }
        
        /// <summary>
        /// Asks the wrapper for the authorization code of the stored session id; an empty or null
        /// code means none is available yet, otherwise the handler exchanges the code with the
        /// client id, secret and OAuth2 code URL, and a non-null token is stored in the singleton
        /// that later calls read.
        /// </summary>
        private bool GetToken()
        {
            if (m_serverSettings == null)
            {
                return false;
            }
            
            IAuthenticationToken authToken = null;

            string authorizationCode = m_webServiceWrapper.GetAuthorizationCode(m_serverSettings.SessionId);
            if (string.IsNullOrEmpty(authorizationCode))
            {
                // This reset repeats the one in TryGetToken's finally block, which clears the flag
                // on every path anyway.
                m_busyRetrievingToken = false;
                return false;
            }

            authToken = m_authenticationHandler.GetTokenIfExist(authorizationCode, m_serverSettings.ClientId, m_serverSettings.ClientSecret, m_serverSettings.OAuth2CodeUrl);
            if (authToken != null)
            {
                AuthenticationTokenSingleton.Instance.AuthenticationToken = authToken;
                m_busyRetrievingToken = false;
                return true;
            }
            else
            {
                m_busyRetrievingToken = false;
                return false;
            }
        }

        /// <summary>
        /// Passes the stored settings as they stand, which are null if no settings fetch has
        /// succeeded yet; any exception becomes an error result labelled "Get projects".
        /// </summary>
        public ResultDTO<IList<ProjectDTO>> getProjectDTOs()
        {
            return CallFuncToGetDTO(() =>
            {
                return m_projectHandler.getProjectDTOs(m_serverSettings);
            }, "Get projects");
        }

        /// <summary>
        /// The extensions returned for the given project come from the handler unchanged, wrapped
        /// in a result.
        /// </summary>
        public ResultDTO<ProjectExtensionsDTO> getProjectExtensions(ProjectDTO project)
        {
            return CallFuncToGetDTO(() =>
            {
                return m_projectExtensionsHandler.getProjectExtensionsDTO(m_serverSettings, project);
            }, "Get project extensions");
        }

        /// <summary>
        /// Returns the project the handler gives back after saving, or an error result if the call
        /// throws.
        /// </summary>
        public ResultDTO<ProjectDTO> saveProject(ProjectDTO project)
        {
            return CallFuncToGetDTO(() =>
            {
                return m_projectHandler.saveProject(project, m_serverSettings);
            }, "Save project");
        }

        /// <summary>
        /// The topics of the given project come from the topic handler using the stored server
        /// settings.
        /// </summary>
        public ResultDTO<IList<TopicDTO>> getTopicDTOs(ProjectDTO project)
        {
            return CallFuncToGetDTO(() =>
            {
                return m_topicHandler.getTopicDTOs(m_serverSettings, project);
            }, "Get topics");
        }

        /// <summary>
        /// Adding and saving both return the topic the handler gives back, so callers should use
        /// the returned instance.
        /// </summary>
        public ResultDTO<TopicDTO> addTopic(TopicDTO topic)
        {
            return CallFuncToGetDTO(() =>
            {
                return m_topicHandler.addTopic(topic, m_serverSettings);
            }, "Add topic");
        }
        public ResultDTO<TopicDTO> saveTopic(TopicDTO topic)
        {
            return CallFuncToGetDTO(() =>
            {
                return m_topicHandler.saveTopic(topic, m_serverSettings);
            }, "Save topic");
        }

        /// <summary>
        /// The bool result comes from the handler; an exception instead gives an error result with
        /// no meaningful Result.
        /// </summary>
        public ResultDTO<bool> deleteTopic(TopicDTO topic)
        {
            return CallFuncToGetDTO(() =>
            {
                return m_topicHandler.DeleteTopic(topic, m_serverSettings);
            }, "Delete topic");
        }

        /// <summary>
        /// Comments are read per topic, with the stored settings passed first to the handler.
        /// </summary>
        public ResultDTO<IList<CommentDTO>> getCommentDTOs(TopicDTO topic)
        {
            return CallFuncToGetDTO(() =>
            {
                return m_commentHandler.getCommentDTOs(m_serverSettings, topic);
            }, "Get comments");
        }
        public ResultDTO<CommentDTO> addComment(CommentDTO comment)
        {
            return CallFuncToGetDTO(() =>
            {
                return m_commentHandler.addComment(m_serverSettings, comment);
            }, "Add comment");
        }

        public ResultDTO<CommentDTO> saveComment(CommentDTO comment)
        {
            return CallFuncToGetDTO(() =>
            {
                return m_commentHandler.saveComment(comment, m_serverSettings);
            }, "Save comment");
        }
        /// <summary>
        /// Deletion failures surface as an error result labelled "Delete comment" rather than an
        /// exception.
        /// </summary>
        public ResultDTO<bool> deleteComment(CommentDTO comment)
        {
            return CallFuncToGetDTO(() =>
            {
                return m_commentHandler.DeleteComment(comment, m_serverSettings);
            }, "Delete comment");
        }

        /// <summary>
        /// Gets the components that are selected for the given viewpoint.
        /// </summary>
        public ResultDTO<IList<ComponentDTO>> getSelectedComponentDTOs(ViewPointDTO viewPoint)
        {
            return CallFuncToGetDTO(() =>
            {
                return m_componentHandler.getSelectedComponentDTOs(m_serverSettings, viewPoint);
            }, "Get selected components");
        }

        /// <summary>
        /// The viewpoint handler also holds the snapshot handler created alongside it.
        /// </summary>
        public ResultDTO<IList<ViewPointDTO>> getViewPointDTOs(TopicDTO parentTopic)
        {
            return CallFuncToGetDTO(() =>
            {
                return m_viewPointHandler.getViewPointDTOs(m_serverSettings, parentTopic);
            }, "Get viewpoints");
        }

        /// <summary>
        /// Returns the viewpoint the handler gives back after saving.
        /// </summary>
        public ResultDTO<ViewPointDTO> saveViewPointDTO(ViewPointDTO viewPoint)
        {
            return CallFuncToGetDTO(() =>
            {
                return m_viewPointHandler.saveViewPoint(m_serverSettings, viewPoint);
            }, "Save viewpoint");
        }

        public ResultDTO<IList<DocumentDTO>> GetDocumentDTOs(ProjectDTO parentProject)
        {
            return CallFuncToGetDTO(() =>
            {
                return m_documentHandler.GetDocumentDTOs(m_serverSettings, parentProject);
            }, "Get documents");
        }

        /// <summary>
        /// Calls the handler's GetAndSaveDocumentStreamDTO for the given document and wraps its
        /// result.
        /// </summary>
        public ResultDTO<DocumentStreamDTO> GetDocumentStreamDTO(DocumentDTO document)
        {
            return CallFuncToGetDTO(() =>
            {
                return m_documentHandler.GetAndSaveDocumentStreamDTO(m_serverSettings, document);
            }, "Get document stream");
        }

        /// <summary>
        /// Returns the document the handler gives back after adding it.
        /// </summary>
        public ResultDTO<DocumentDTO> AddDocument(DocumentDTO document)
        {
            return CallFuncToGetDTO(() =>
            {
                return m_documentHandler.AddDocument(m_serverSettings, document);
            }, "Add document");
        }

        public ResultDTO<IList<DocumentReferenceDTO>> GetDocumentReferenceDTOs(TopicDTO topic)
        {
            return CallFuncToGetDTO(() =>
            {
                return m_documentReferenceHandler.GetDocumentReferenceDTOs(m_serverSettings, topic);
            }, "Get document references");
        }

        /// <summary>
        /// Returns the reference the handler gives back after adding it.
        /// </summary>
        public ResultDTO<DocumentReferenceDTO> AddDocumentReference(DocumentReferenceDTO documentReference)
        {
            return CallFuncToGetDTO(() =>
            {
                return m_documentReferenceHandler.AddDocumentReference(m_serverSettings, documentReference);
            }, "Add document reference");
        }

        private IAuthenticationHandler CreateAuthenticationHandler(IRequestClient requestClient)
        {
            // One URI factory instance, holding the 2.1 and 3.0 factories, is shared by the
            // adapter and the handler so both resolve URIs the same way.
            AuthenticationAdapterUriFactory authenticationAdapterUriFactory = new AuthenticationAdapterUriFactory(new List<IVersionSpecific>()
            {
                new AuthenticationAdapterUriFactory21(), new AuthenticationAdapterUriFactory30()
            });

            AuthenticationAdapter authenticationAdapter = new AuthenticationAdapter(authenticationAdapterUriFactory, requestClient);
            AuthenticationParser authenticationParser = new AuthenticationParser();
            // The handler also gets the web service wrapper, so the wrapper must already be
            // assigned when this runs.
            return new AuthenticationHandler(authenticationAdapter, authenticationAdapterUriFactory, authenticationParser, m_webServiceWrapper);
        }

        private IWebServiceWrapper CreateWebServiceWrapper(IRequestClient requestClient)
        {
            // The wrapper gets its own AuthenticationParser, separate from the one given to the
            // authentication handler.
            return new WebServiceWrapper(requestClient, new AuthenticationParser());
        }

        private IProjectHandler CreateProjectHandler(IRequestClient requestClient, IAuthenticationHandler authenticationHandler)
        {
            return new ProjectHandler(new ProjectAdapter(new ProjectAdapterUriFactory(), requestClient), m_projectParser, authenticationHandler);
        }

        private IProjectExtensionsHandler createProjectExtensionsHandler(IRequestClient requestClient, IAuthenticationHandler authenticationHandler)
        {
            return new ProjectExtensionsHandler(new ProjectExtensionsAdapter(new ProjectExtensionsAdapterUriFactory(), requestClient), m_projectExtensionsParser, authenticationHandler);
        }
        private ITopicHandler createTopicHandler(IRequestClient requestClient, IAuthenticationHandler authenticationHandler)
        {
            return new TopicHandler(new TopicAdapter(new TopicAdapterUriFactory(), requestClient), m_topicParser, authenticationHandler);
        }

        private ICommentHandler createCommentHandler(IRequestClient requestClient, IAuthenticationHandler authenticationHandler)
        {
            return new CommentHandler(new CommentAdapter(new CommentAdapterUriFactory(), requestClient), m_commentParser, authenticationHandler);
        }

        private IViewPointHandler createViewPointHandler(IRequestClient requestClient, IAuthenticationHandler authenticationHandler)
        {
            // Creating the viewpoint handler also builds the snapshot handler and stores it in
            // m_snapshotHandler before passing it in.
            ViewPointAdapter viewPointAdapter = new ViewPointAdapter(new ViewPointAdapterUriFactory(), requestClient);
            m_snapshotHandler = createSnapshotHandler(requestClient, authenticationHandler);
            return new ViewPointHandler(viewPointAdapter, m_viewPointParser, authenticationHandler, m_snapshotHandler);
        }

        private IComponentHandler createComponentHandler(IRequestClient requestClient, IAuthenticationHandler authenticationHandler)
        {
            ComponentAdapter componentAdapter = new ComponentAdapter(new ComponentAdapterUriFactory(), requestClient);

            return new ComponentHandler(componentAdapter, m_componentParser, authenticationHandler);
        }
        /// <summary>
        /// Returns the concrete SnapshotHandler type, which the field and the viewpoint handler
        /// constructor receive.
        /// </summary>
        private SnapshotHandler createSnapshotHandler(IRequestClient requestClient, IAuthenticationHandler authenticationHandler)
        {
            SnapshotAdapter snapshotAdapter = new SnapshotAdapter(new SnapshotAdapterUriFactory(), requestClient);
            return new SnapshotHandler(snapshotAdapter, m_snapshotParser, authenticationHandler);
        }

        private IDocumentHandler createDocumentHandler(IRequestClient requestClient, IAuthenticationHandler authenticationHandler)
        {
            DocumentAdapter documentAdapter = new DocumentAdapter(new DocumentAdapterUriFactory(), requestClient);
            
            return new DocumentHandler(documentAdapter, m_documentParser, authenticationHandler);
        }

        private IDocumentReferenceHandler createDocumentReferenceHandler(IRequestClient requestClient, IAuthenticationHandler authenticationHandler)
        {
            DocumentReferenceAdapter documentReferenceAdapter = new DocumentReferenceAdapter(new DocumentReferenceAdapterUriFactory(), requestClient);

            return new DocumentReferenceHandler(documentReferenceAdapter, m_documentReferenceParser, authenticationHandler);
        }

        /// <summary>
        /// Runs the call and maps each exception to a result whose Error message names the purpose;
        /// for example a RestCallException with purpose "Get topics" gives "Your request to the
        /// server had some issues: Get topics" with type Network, and a blank purpose leaves the
        /// base message alone.
        /// </summary>
        private ResultDTO<T> CallFuncToGetDTO<T>(Func<ResultDTO<T>> function, string purpose)
        {
            try
            {
                return function.Invoke();
            }
            catch (EntityNotFoundException httpEx)
            {
                string finalMessage = "Server could not find entity";
                if(!String.IsNullOrWhiteSpace(purpose))
                {
                    finalMessage += ": " + purpose;
                }
                return new ResultDTO<T>() { Error = new ErrorDTO(finalMessage, httpEx, ErrorDTO.ErrorType.Network) };
            } 
            catch (RestCallException httpEx)
            {
                string finalMessage = "Your request to the server had some issues";
                if (!String.IsNullOrWhiteSpace(purpose))
                {
                    finalMessage += ": " + purpose;
                }
                return new ResultDTO<T>() { Error = new ErrorDTO(finalMessage, httpEx, ErrorDTO.ErrorType.Network) };
            } 
            catch (AuthenticationException httpEx)
            {
                string finalMessage = "Request to server needs authentication";
                if (!String.IsNullOrWhiteSpace(purpose))
                {
                    finalMessage += ": " + purpose;
                }
                return new ResultDTO<T>() { Error = new ErrorDTO(finalMessage, httpEx, ErrorDTO.ErrorType.Network) };
            } 
            catch (Exception e)
            {
                string finalMessage = "Something went wrong";
                if (!String.IsNullOrWhiteSpace(purpose))
                {
                    finalMessage += ": " + purpose;
                }
                return new ResultDTO<T>() { Error = new ErrorDTO(finalMessage, e, ErrorDTO.ErrorType.General) };
            }
        }
        /// <summary>
        /// Backup and restore calls pass straight to the local save handler and are not wrapped, so
        /// its exceptions reach the caller.
        /// </summary>
        public void BackupTopic(TopicDTO topic)
        {
            m_localSaveHandler.SaveTopic(topic);
        }

        public void RemoveTopicBackup(TopicDTO topic)
        {
            m_localSaveHandler.RemoveTopic(topic);
        }

        public void RemoveCommentBackup(CommentDTO comment)
        {
            m_localSaveHandler.RemoveComment(comment);
        }

        public void RemoveViewPointBackup(ViewPointDTO viewPoint)
        {
            m_localSaveHandler.RemoveViewPoint(viewPoint);
        }

        /// <summary>
        /// Returns whatever topics the local save handler loads for the project.
        /// </summary>
        public IList<TopicDTO> RestoreTopics(ProjectDTO project)
        {
            return m_localSaveHandler.LoadTopics(project);
        }

        public void BackupComment(CommentDTO comment)
        {
            m_localSaveHandler.SaveComment(comment);
        }

        /// <summary>
        /// Comments restored here come from the local save handler for the given topic.
        /// </summary>
        public IList<CommentDTO> RestoreComments(TopicDTO topic)
        {
            return m_localSaveHandler.LoadComments(topic);
        }

        public void BackupViewPoint(ViewPointDTO viewPoint)
        {
            m_localSaveHandler.SaveViewPoint(viewPoint);
        }

        /// <summary>
        /// Viewpoints restored here come from the local save handler for the given topic.
        /// </summary>
        public IList<ViewPointDTO> RestoreViewPoints(TopicDTO topic)
        {
            return m_localSaveHandler.LoadViewPoints(topic);
        }
    }
}
