/*
 * Builds and persists the BCF 2.1 wrappers. Parameterless Create methods return fresh wrappers.
 * Path-taking Create methods get a schema object from the helper's Deserialize and wrap it. Save
 * methods cast the wrapper back to its 2.1 class and hand its schema object and the path to
 * Serialize. Through IVersionSpecific the class also reports version "2.1" and is marked as not
 * the default.
 */
using System;
using System.Collections.Generic;
using weldavik.format.external.bcf.bcfVersionHandling;
using weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v21.VisualizationInfo;
using weldavik.format.external.bcf.protocol.xml.schema.v21;
using XmlClr;
using PerspectiveCamera = weldavik.format.external.bcf.protocol.xml.schema.v21.PerspectiveCamera;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper.v21
{
    public class WrapperFactory21 : ISchemaWrapperFactory, IVersionSpecific
    {
        #region Private Members

        /// <summary>
        /// Every load and save method below uses this helper.
        /// </summary>
        private readonly IXmlHelper m_xmlHelper;

        #endregion

        #region Constructor

        public string Version
        {
            get => "2.1";
            set => throw new NotImplementedException();
        }

        public bool IsDefault => false;

        public WrapperFactory21(IXmlHelper xmlHelper)
        {
            m_xmlHelper = xmlHelper;
        }

        #endregion

        #region Interface ISchemaWrapperFactory


        public IProjectWrapper CreateProject()
        {
            return new ProjectWrapper21();
        }

        public IProjectWrapper CreateProject(string path)
        {
            // If Deserialize returns null, the ProjectWrapper21 constructor throws
            // ArgumentNullException. CreateMarkup(path) behaves the same way through
            // MarkupWrapper21.
            return new ProjectWrapper21(m_xmlHelper.Deserialize<protocol.xml.schema.ProjectExtension>(path, false));
        }

        public void SaveProject(IProjectWrapper project, string pathToProjectFile)
        {
            // Only the 2.1 wrapper class can be saved here, and any other IProjectWrapper throws
            // InvalidCastException before anything is written. The other Save methods cast in the
            // same way.
            ProjectWrapper21 p = (ProjectWrapper21)project;

            m_xmlHelper.Serialize(pathToProjectFile, p.SchemaProject);
        }

        public IMarkupWrapper CreateMarkup()
        {
            return new MarkupWrapper21();
        }

        public IMarkupWrapper CreateMarkup(string path)
        {
            return new MarkupWrapper21(m_xmlHelper.Deserialize<protocol.xml.schema.Markup>(path, false));
        }

        public void SaveMarkup(IMarkupWrapper markup, string pathToMarkupFile)
        {
            MarkupWrapper21 m = (MarkupWrapper21)markup;

            m_xmlHelper.Serialize(pathToMarkupFile, m.SchemaMarkup);
        }

        public IMarkupWrapper CreateMarkup(ITopicWrapper topic, IList<ICommentWrapper> comments, IList<IViewPointWrapper> viewPoints)
        {
            // The topic and every comment and viewpoint must be 2.1 wrappers, because
            // MarkupWrapper21 casts each one while it builds the markup.
            return new MarkupWrapper21(topic, comments, viewPoints);
        }

        public ITopicWrapper CreateTopic(bool isDeleted)
        {
            return new TopicWrapper21(isDeleted);
        }

        public ICommentWrapper CreateComment()
        {
            return new CommentWrapper21();
        }

        public IViewPointWrapper CreateViewPoint()
        {
            return new ViewPointWrapper21();
        }

        public IViewPointWrapper CreateViewPoint(string id, bool isDeleted)
        {
            return new ViewPointWrapper21(id, isDeleted);
        }

        public IDocumentReferenceWrapper CreateDocumentReference(string id, string description, bool isExternal, string reference)
        {
            // The id becomes the reference's Guid, and reference becomes its ReferencedDocument.
            DocumentReferenceWrapper21 d = new DocumentReferenceWrapper21(id, description, isExternal, reference);

            return d;
        }

        public IVisualizationInfoWrapper CreateVisualizationInfos(string path)
        {
            // VisualizationInfoWrapper21 does not reject a null schema, so whatever Deserialize
            // returns is wrapped as it is.
            return new VisualizationInfoWrapper21(m_xmlHelper.Deserialize<protocol.xml.schema.v21.VisualizationInfo>(path, false));
        }

        public IVisualizationInfoWrapper CreateVisualizationInfos(bool isDeleted)
        {
            return new VisualizationInfoWrapper21(isDeleted);
        }

        public void SaveVisualizationInfo(IVisualizationInfoWrapper visWrapper, string path)
        {
            VisualizationInfoWrapper21 visInfoWrapper = (VisualizationInfoWrapper21)visWrapper;

            m_xmlHelper.Serialize(path, visInfoWrapper.Schema);
        }

        /// <summary>
        /// The camera comes with its view point, direction and up vector already created, ready for
        /// a visualization info's camera setter.
        /// </summary>
        public IPerspectiveCameraWrapper CreatePerspectiveCamera()
        {
            return new PerspectiveCameraWrapper21();
        }

        public IOrthogonalCameraWrapper CreateOrthogonalCamera()
        {
            return new OrthogonalCameraWrapper21();
        }

        public IComponentWrapper CreateComponent()
        {
            return new ComponentWrapper21();
        }
        #endregion
    }
}
