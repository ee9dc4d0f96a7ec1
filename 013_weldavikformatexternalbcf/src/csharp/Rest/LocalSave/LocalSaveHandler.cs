/*
 * Stores BCF topics, comments and viewpoints as JSON files in a folder tree under the save folder,
 * and can load or remove them again. A topic sits at saveFolder/projectId/topicId/topic.json, a
 * comment at .../topicId/Comments/commentId/comment.json and a viewpoint at
 * .../topicId/ViewPoints/viewPointId/viewpoint.json. Save, load and remove all build these paths
 * with the same helpers, so they agree on where each item lives. The injected parsers turn items
 * into JSON and back, and every disk access goes through the injected file system.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClrLib;
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.rest.interfaces;

namespace weldavik.format.external.bcf.csharp.Rest.LocalSave
{
    public class LocalSaveHandler : ILocalSaveHandler
    {
        // ReSharper disable once InconsistentNaming
        private const string TOPIC_FILE_NAME = "topic.json";
        // ReSharper disable once InconsistentNaming
        private const string COMMENT_FILE_NAME = "comment.json";
        // ReSharper disable once InconsistentNaming
        private const string VIEWPOINTS_FILE_NAME = "viewpoint.json";
        // ReSharper disable once InconsistentNaming
        private const string COMMENTS_SUBFOLDER_NAME = "Comments";
        // ReSharper disable once InconsistentNaming
        private const string VIEWPOINTS_SUBFOLDER_NAME = "ViewPoints";

        private readonly ITopicParser m_topicParser;
        private readonly ICommentParser m_commentParser;
        private readonly IViewPointParser m_viewPointParser;
        private readonly ISnapshotParser m_snapshotParser;
        private readonly IFileSystem m_fileSystem;
        private readonly string m_saveFolder;

        /// <summary>
        /// All six arguments are required; a null throws here so later calls never meet a null
        /// field.
        /// </summary>
        public LocalSaveHandler(ITopicParser topicParser, ICommentParser commentParser, IViewPointParser viewPointParser,ISnapshotParser snapshotParser ,IFileSystem fileSystem ,string saveFolder)
        {
            m_topicParser = topicParser ?? throw new ArgumentNullException(nameof(topicParser));
            m_commentParser = commentParser ?? throw new ArgumentNullException(nameof(commentParser));
            m_viewPointParser = viewPointParser ?? throw new ArgumentNullException(nameof(viewPointParser));
            m_snapshotParser = snapshotParser ?? throw new ArgumentNullException(nameof(snapshotParser));
            m_fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            m_saveFolder = saveFolder ?? throw new ArgumentNullException(nameof(saveFolder));
        }

        /// <summary>
        /// The folder comes from topic.ParentProject.Id and topic.Id, both checked by
        /// CombineSubfolder, so a bad Id throws before anything is written.
        /// </summary>
        public void SaveTopic(TopicDTO topic)
        {
            if (topic == null)
            {
                throw new ArgumentNullException(nameof(topic));
            }
            var saveDirectoryPath = GetTopicSaveDirectoryPath(topic);
            var json = m_topicParser.DTOToJson(topic);
            SaveToFile(json,saveDirectoryPath, TOPIC_FILE_NAME);
        }

        /// <summary>
        /// The comment folder is nested in its parent topic's folder, so comment.ParentTopic and
        /// its ParentProject must be set.
        /// </summary>
        public void SaveComment(CommentDTO comment)
        {
            if (comment == null)
            {
                throw new ArgumentNullException(nameof(comment));
            }

            var json = m_commentParser.ParseSingleAllProperties(comment);
            var saveDirectoryPath = GetCommentSaveDirectoryPath(comment);
            SaveToFile(json, saveDirectoryPath, COMMENT_FILE_NAME);
        }
        /// <summary>
        /// No separate snapshot file is written; LoadViewPoint reads the snapshot back out of this
        /// same viewpoint JSON.
        /// </summary>
        public void SaveViewPoint(ViewPointDTO viewPoint)
        {
            if (viewPoint == null)
            {
                throw new ArgumentNullException(nameof(viewPoint));
            }

            var json = m_viewPointParser.ParseSingleAllProperties(viewPoint);

            var saveDirectoryPath = GetViewPointSaveDirectoryPath(viewPoint);
            SaveToFile(json, saveDirectoryPath, VIEWPOINTS_FILE_NAME);
        }

        /// <summary>
        /// The folder is created before the write so the nested project, topic and item folders
        /// exist. Each item has one fixed file name, so saving the same item again targets the same
        /// file.
        /// </summary>
        private void SaveToFile(string json, string saveDirectoryPath,string fileName)
        {
            m_fileSystem.CreateDir(saveDirectoryPath);

            m_fileSystem.WriteAllText(Path.Combine(saveDirectoryPath, fileName), json);
        }

        /// <summary>
        /// Each subfolder of the project folder counts as one topic. A missing project folder gives
        /// an empty list instead of an error. Folders without topic.json, or whose JSON the parser
        /// turns into null, are dropped.
        /// </summary>
        public List<TopicDTO> LoadTopics(ProjectDTO projectDTO)
        {
            if (projectDTO == null)
            {
                throw new ArgumentNullException(nameof(projectDTO));
            }

            var projectFolder = CombineSubfolder(m_saveFolder, projectDTO.Id);

            if (!m_fileSystem.DirectoryExists(projectFolder))
            {
                return new List<TopicDTO>();
            }
            return m_fileSystem.GetDirs(projectFolder)
                .Select(t => LoadTopic(t, projectDTO))
                .Where(t => t != null).ToList();
            
        }

        /// <summary>
        /// Returning null lets LoadTopics skip folders that hold no topic. The project is passed on
        /// so the parsed topic is tied to it.
        /// </summary>
        private TopicDTO LoadTopic(string topicFolder, ProjectDTO projectDTO)
        {
            var saveFilePath = Path.Combine(topicFolder, TOPIC_FILE_NAME);
            if (!m_fileSystem.Exists(saveFilePath))
            {
                return null;
            }

            var topicInJSON = m_fileSystem.ReadAllText(saveFilePath);
            return m_topicParser.JsonToDTO(topicInJSON,projectDTO);
        }

        /// <summary>
        /// Comments are the subfolders of the topic's Comments folder. No such folder means an
        /// empty list, and null parse results are filtered out.
        /// </summary>
        public List<CommentDTO> LoadComments(TopicDTO topicDTO)
        {
            if (topicDTO == null)
            {
                throw new ArgumentNullException(nameof(topicDTO));
            }

            var commentsFolder = Path.Combine(GetTopicSaveDirectoryPath(topicDTO), COMMENTS_SUBFOLDER_NAME);
            if (!m_fileSystem.DirectoryExists(commentsFolder))
            {
                return new List<CommentDTO>();
            }
            return m_fileSystem.GetDirs(commentsFolder).Select(t => LoadComment(t, topicDTO)).Where(t => t != null)
                .ToList();
        }
        private CommentDTO LoadComment(string commentFolder, TopicDTO topicDTO)
        {
            var saveFilePath = Path.Combine(commentFolder, COMMENT_FILE_NAME);
            var commentInJSON = m_fileSystem.ReadAllText(saveFilePath); 

            return m_commentParser.JsonToDTO(commentInJSON, topicDTO);
        }
        public List<ViewPointDTO> LoadViewPoints(TopicDTO topicDTO)
        {
            if (topicDTO == null)
            {
                throw new ArgumentNullException(nameof(topicDTO));
            }
            var viewPointsFolder = Path.Combine(GetTopicSaveDirectoryPath(topicDTO), VIEWPOINTS_SUBFOLDER_NAME);
            if (!m_fileSystem.DirectoryExists(viewPointsFolder))
            {
                return new List<ViewPointDTO>();
            }
            return m_fileSystem.GetDirs(viewPointsFolder).Select(t => LoadViewPoint(t, topicDTO)).Where(t => t != null)
                .ToList();
        }
        /// <summary>
        /// Null text or a null parse result gives null, which LoadViewPoints filters out. The
        /// snapshot lookup needs the viewpoint's ParentTopic and its ParentProject to be set by the
        /// parser.
        /// </summary>
        private ViewPointDTO LoadViewPoint(string viewPointFolder, TopicDTO topicDTO)
        {
            var saveFilePath = Path.Combine(viewPointFolder, VIEWPOINTS_FILE_NAME);
            string viewPointInJSON = m_fileSystem.ReadAllText(saveFilePath);
            if (viewPointInJSON == null)
            {
                return null;
            }
            var viewPoint =  m_viewPointParser.JsonToDTO(viewPointInJSON, topicDTO);
            if (viewPoint == null)
            {
                return null;
            }

            var snapshotResult = m_snapshotParser.ParseFromJson(viewPointInJSON, viewPoint.BcfVersion,viewPoint.ParentTopic.ParentProject.Id,viewPoint.ParentTopic.Id,viewPoint.Id);
            // A null result, or a null Result, leaves the Snapshot that the viewpoint parser set
            // unchanged.
            if (snapshotResult?.Result != null)
            {
                viewPoint.Snapshot = snapshotResult.Result;
            }

            return viewPoint;
        }

        /// <summary>
        /// Deletes the whole topic folder, including its Comments and ViewPoints subfolders, and
        /// then prunes parent folders that are left empty.
        /// </summary>
        public void RemoveTopic(TopicDTO topic)
        {
            var directoryPath = GetTopicSaveDirectoryPath(topic);
            DeleteFolderAndAllEmptyParentFolders(directoryPath);
        }

        public void RemoveComment(CommentDTO comment)
        {
            var directoryPath = GetCommentSaveDirectoryPath(comment);
            DeleteFolderAndAllEmptyParentFolders(directoryPath);
        }

        public void RemoveViewPoint(ViewPointDTO viewPoint)
        {
            var directoryPath = GetViewPointSaveDirectoryPath(viewPoint);
            DeleteFolderAndAllEmptyParentFolders(directoryPath);
        }

        /// <summary>
        /// An absent folder is a no-op, so removing the same item twice does nothing. Pruning
        /// starts at the deleted folder's parent and stops at the parent of the save folder, so an
        /// empty save folder is removed as well.
        /// </summary>
        private void DeleteFolderAndAllEmptyParentFolders(string saveDirectoryPath)
        {
            if(!m_fileSystem.DirectoryExists(saveDirectoryPath))
            {
                return;
            }

            m_fileSystem.DeleteDirectoryIgnoringReadOnlyFiles(saveDirectoryPath);
            CleanUpParentFolders(Directory.GetParent(saveDirectoryPath).FullName, Directory.GetParent(this.m_saveFolder).FullName);
        }


        /// <summary>
        /// Climbs one level at a time while the folder's size is zero. For example, removing the
        /// only comment deletes the now-empty Comments folder and then stops at the topic folder,
        /// which still holds topic.json. The stop test is an exact string match on full paths.
        /// </summary>
        private void CleanUpParentFolders(string path, string root)
        {
            var currentPath = path;
            while (currentPath != root && m_fileSystem.GetDirectorySize(currentPath) == 0)
            {
                m_fileSystem.DeleteDirectoryIgnoringReadOnlyFiles(currentPath);
                currentPath = Directory.GetParent(currentPath).FullName;
            }
        }

        private string GetTopicSaveDirectoryPath(TopicDTO topic)
        {
            return CombineSubfolder(CombineSubfolder(m_saveFolder, topic.ParentProject.Id), topic.Id);
        }
        private string GetCommentSaveDirectoryPath(CommentDTO comment)
        {
            return CombineSubfolder(Path.Combine(GetTopicSaveDirectoryPath(comment.ParentTopic), COMMENTS_SUBFOLDER_NAME), comment.Id);
        }

        private string GetViewPointSaveDirectoryPath(ViewPointDTO viewPoint)
        {
            return CombineSubfolder(Path.Combine(GetTopicSaveDirectoryPath(viewPoint.ParentTopic), VIEWPOINTS_SUBFOLDER_NAME), viewPoint.Id);
        }

        /// <summary>
        /// Accepts only a name that resolves to a direct child of baseFolder. With base C:\save,
        /// the name "p1" passes. "a\b" resolves under C:\save\a and throws. ".." and an empty name
        /// also throw. Trailing separators and letter case are ignored in the comparison. An empty
        /// base is checked against the current directory. The result is built from baseFolder as
        /// given, so a relative save folder gives relative paths.
        /// </summary>
        private static string CombineSubfolder(string baseFolder, string name)
        {
            var separators = new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            var baseFullPath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            var fullPath = Path.GetFullPath(Path.Combine(baseFullPath, name));
            var parent = Path.GetDirectoryName(fullPath);
            if (parent == null || !string.Equals(parent.TrimEnd(separators), baseFullPath.TrimEnd(separators), StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException($"Invalid identifier '{name}'.", nameof(name));
            }
            return Path.Combine(baseFolder, name);
        }
    }
}
