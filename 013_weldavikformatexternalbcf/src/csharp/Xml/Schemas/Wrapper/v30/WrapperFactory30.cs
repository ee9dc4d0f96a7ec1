/*
 * Builds and saves version 3.0 wrappers. Create methods without a path return new empty wrappers,
 * those with a path deserialize a v30 schema object through the injected IXmlHelper and wrap it,
 * and Save methods unwrap a wrapper and serialize its schema object back to a file. Save methods
 * cast to the 3.0 concrete types, so they accept only wrappers made by this factory or by the v30
 * constructors. Version gives "3.0" and IsDefault gives true for callers that choose a factory
 * through IVersionSpecific.
 */
using System;
using System.Collections.Generic;
using weldavik.format.external.bcf.bcfVersionHandling;
using weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v30.VisualizationInfo;
using XmlClr;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v30
{
    using v30 = weldavik.format.external.bcf.protocol.xml.schema.v30;

    public class WrapperFactory30 : ISchemaWrapperFactory, IVersionSpecific
    {
        /// <summary>
        /// Used by every load and save call, and stored without a null check, so it must be
        /// supplied.
        /// </summary>
        private readonly IXmlHelper m_xmlHelper;

        public string Version { get => "3.0"; set => throw new NotImplementedException(); }
        public bool IsDefault => true;


        public WrapperFactory30(IXmlHelper xmlHelper)
        {
            m_xmlHelper = xmlHelper;
        }

        public IProjectWrapper CreateProject()
        {
            return new ProjectWrapper30();
        }

        public IProjectWrapper CreateProject(string path)
        {
            // If Deserialize returns null, ProjectWrapper30 throws ArgumentNullException.
            return new ProjectWrapper30(m_xmlHelper.Deserialize<v30.ProjectInfo>(path, false));
        }

        public void SaveProject(IProjectWrapper project, string pathToProjectFile)
        {
            // Throws InvalidCastException for a project wrapper of another version.
            var tmp = (ProjectWrapper30) project;
            m_xmlHelper.Serialize(pathToProjectFile, tmp.SchemaProject);
        }

        public IMarkupWrapper CreateMarkup()
        {
            return new MarkupWrapper30();
        }

        public IMarkupWrapper CreateMarkup(string path)
        {
            // A null result makes MarkupWrapper30 throw ArgumentNullException, and a markup
            // lacking a topic or its arrays gets empty ones.
            return new MarkupWrapper30(m_xmlHelper.Deserialize<v30.Markup>(path, false));
        }

        public void SaveMarkup(IMarkupWrapper markup, string pathToMarkupFile)
        {
            var tmp = (MarkupWrapper30)markup;
            m_xmlHelper.Serialize(pathToMarkupFile, tmp.SchemaMarkup);
        }

        /// <summary>
        /// Every element must be the v30 concrete wrapper type, because MarkupWrapper30 casts them.
        /// </summary>
        public IMarkupWrapper CreateMarkup(ITopicWrapper topic, IList<ICommentWrapper> comments, IList<IViewPointWrapper> viewPoints)
        {
            return new MarkupWrapper30(topic, comments, viewPoints);
        }

        public ITopicWrapper CreateTopic(bool isDeleted)
        {
            return new TopicWrapper30(isDeleted);
        }

        public ICommentWrapper CreateComment()
        {
            return new CommentWrapper30();
        }

        public IViewPointWrapper CreateViewPoint()
        {
            return new ViewPointWrapper30();
        }

        public IViewPointWrapper CreateViewPoint(string id, bool isDeleted)
        {
            return new ViewPointWrapper30(id, isDeleted);
        }

        public IDocumentReferenceWrapper CreateDocumentReference(string id, string description, bool isExternal, string reference)
        {
            // A null or empty id or reference raises ArgumentNullException.
            return new DocumentReferenceWrapper30(id, description, isExternal, reference);
        }

        public IVisualizationInfoWrapper CreateVisualizationInfos(string path)
        {
            // Unlike project and markup loading, a null result is wrapped without error and only
            // fails once a member is used.
            return new VisualizationInfoWrapper30(m_xmlHelper.Deserialize<v30.VisualizationInfo>(path, false));
        }

        public IVisualizationInfoWrapper CreateVisualizationInfos(bool isDeleted)
        {
            return new VisualizationInfoWrapper30(isDeleted);
        }

        public void SaveVisualizationInfo(IVisualizationInfoWrapper visWrapper, string path)
        {
            // The cast throws InvalidCastException for wrappers of other versions.
            var v30VisWrapper = (VisualizationInfoWrapper30)visWrapper;

            m_xmlHelper.Serialize(path, v30VisWrapper.Schema);
        }

        public IPerspectiveCameraWrapper CreatePerspectiveCamera()
        {
            return new PerspectiveCameraWrapper30();
        }

        /// <summary>
        /// A new camera is not attached to anything until it is assigned to the camera property of
        /// a visualization.
        /// </summary>
        public IOrthogonalCameraWrapper CreateOrthogonalCamera()
        {
            return new OrthogonalCameraWrapper30();
        }

        public IComponentWrapper CreateComponent()
        {
            return new ComponentWrapper30();
        }
    }
}
