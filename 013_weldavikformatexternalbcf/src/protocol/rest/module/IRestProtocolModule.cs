/*
 * Facade over the REST side, serving projects, topics, comments, viewpoints, selected components,
 * documents and document references. Apart from Init, LoginAsync and GetAvailableServers, no call
 * takes server settings or a server id, so the target server comes from the login step. Reads and
 * writes return ResultDTO. Topics, comments and viewpoints also have backup, remove-backup and
 * restore calls that return plain values.
 */
using System.Collections.Generic;
using weldavik.format.external.bcf.protocol.rest.dto;

namespace weldavik.format.external.bcf.protocol.rest.module {

    public interface IRestProtocolModule {

        /// <summary>
        /// Takes a backup folder on top of what IWebServiceWrapper.Init takes, which goes with the
        /// backup and restore calls below.
        /// </summary>
        void Init(string applicationVersion, string certificate, string privateKey, string backupFolder);
        ResultDTO<IList<AvailableServerDTO>> GetAvailableServers();

        /// <summary>
        /// Returns void, so the login outcome is only reachable through retrieveLoginResultIfDone.
        /// </summary>
        void LoginAsync(string serverId);
        ResultDTO<bool> retrieveLoginResultIfDone();


        ResultDTO<IList<ProjectDTO>> getProjectDTOs();
        ResultDTO<ProjectExtensionsDTO> getProjectExtensions(ProjectDTO project);
        ResultDTO<ProjectDTO> saveProject(ProjectDTO project);


        ResultDTO<IList<TopicDTO>> getTopicDTOs(ProjectDTO project);
        ResultDTO<TopicDTO> addTopic(TopicDTO topic);
        ResultDTO<TopicDTO> saveTopic(TopicDTO topic);
        ResultDTO<bool> deleteTopic(TopicDTO topic);

        /// <summary>
        /// Backups are kept per item; RestoreTopics returns a plain list for a project, not a
        /// ResultDTO.
        /// </summary>
        void BackupTopic(TopicDTO topic);
        void RemoveTopicBackup(TopicDTO topic);
        IList<TopicDTO> RestoreTopics(ProjectDTO project);

        ResultDTO<IList<CommentDTO>> getCommentDTOs(TopicDTO topic);

        void BackupComment(CommentDTO comment);
        void RemoveCommentBackup(CommentDTO comment);
        IList<CommentDTO> RestoreComments(TopicDTO topic);
        ResultDTO<CommentDTO> addComment(CommentDTO comment);
        ResultDTO<CommentDTO> saveComment(CommentDTO comment);
        ResultDTO<bool> deleteComment(CommentDTO comment);

        ResultDTO<IList<ViewPointDTO>> getViewPointDTOs(TopicDTO parentTopic);
        ResultDTO<ViewPointDTO> saveViewPointDTO(ViewPointDTO viewPoint);

        void BackupViewPoint(ViewPointDTO viewPoint);
        void RemoveViewPointBackup(ViewPointDTO viewPoint);
        IList<ViewPointDTO> RestoreViewPoints(TopicDTO topic);

        ResultDTO<IList<ComponentDTO>> getSelectedComponentDTOs(ViewPointDTO viewPoint);

        ResultDTO<IList<DocumentDTO>> GetDocumentDTOs(ProjectDTO parentProject);
        ResultDTO<DocumentStreamDTO> GetDocumentStreamDTO(DocumentDTO document);
        ResultDTO<DocumentDTO> AddDocument(DocumentDTO document);

        ResultDTO<IList<DocumentReferenceDTO>> GetDocumentReferenceDTOs(TopicDTO topic);
        ResultDTO<DocumentReferenceDTO> AddDocumentReference(DocumentReferenceDTO documentReference);

        /// <summary>
        /// Reports token success as a bool rather than a ResultDTO.
        /// </summary>
        bool TryGetToken();
    }
}
