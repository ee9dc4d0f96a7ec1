/*
 * Routes every schema-wrapper operation (projects, markups, comments, viewpoints, visualization
 * infos, cameras, components) to the factory registered for the currently selected BCF version.
 * The selection starts at "2.1" and is changed through the write-only Version property. The
 * matching factory is looked up again on every call rather than cached, so a change takes effect
 * on the next call. Apart from the version string nothing is kept between calls, so creating and
 * saving a wrapper only use the same factory if the version is left unchanged in between.
 */
using weldavik.format.external.bcf.bcfVersionHandling;
using System;
using System.Collections.Generic;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper
{
    public class WrapperFactory : VersionSpecificSelector, ISchemaWrapperFactory
    {
        public WrapperFactory( List<IVersionSpecific> versionSpecific )
            : base( versionSpecific )
        {
            // Lookups resolve against this key until Version is assigned.
            m_bcfVersion = "2.1";
        }

        public string Version { set { m_bcfVersion = value; } }

        public string m_bcfVersion;
        /// <summary>
        /// The as-cast turns an entry that is not an ISchemaWrapperFactory into null, and the
        /// forwarding call then throws NullReferenceException.
        /// </summary>
        private ISchemaWrapperFactory Factory {
            get {
                return GetVersionSpecific( m_bcfVersion ) as ISchemaWrapperFactory;
            }
        }

        public IProjectWrapper CreateProject()
        {
            return Factory.CreateProject();
        }

        public IProjectWrapper CreateProject( string path )
        {
            return Factory.CreateProject( path );
        }

        /// <summary>
        /// Saving uses the factory of the version selected at call time, which need not be the one
        /// that created the project.
        /// </summary>
        public void SaveProject( IProjectWrapper project, string pathToProjectFile )
        {
            Factory.SaveProject( project, pathToProjectFile );
        }

        public ICommentWrapper CreateComment()
        {
            return Factory.CreateComment();
        }

        public IDocumentReferenceWrapper CreateDocumentReference( string id, string description, bool isExternal, string reference )
        {
            return Factory.CreateDocumentReference( id, description, isExternal, reference );
        }

        public IMarkupWrapper CreateMarkup( ITopicWrapper topic, IList<ICommentWrapper> comments, IList<IViewPointWrapper> viewPoints )
        {
            return Factory.CreateMarkup( topic, comments, viewPoints );
        }

        public IMarkupWrapper CreateMarkup()
        {
            return Factory.CreateMarkup();
        }

        public IMarkupWrapper CreateMarkup( string path )
        {
            return Factory.CreateMarkup( path );
        }

        public ITopicWrapper CreateTopic( bool isDeleted )
        {
            return Factory.CreateTopic( isDeleted );
        }

        public IViewPointWrapper CreateViewPoint()
        {
            return Factory.CreateViewPoint();
        }

        public IViewPointWrapper CreateViewPoint( string id, bool isDeleted )
        {
            return Factory.CreateViewPoint( id, isDeleted );
        }

        public void SaveMarkup( IMarkupWrapper markup, string pathToMarkupFile )
        {
            Factory.SaveMarkup( markup, pathToMarkupFile );
        }

        public IVisualizationInfoWrapper CreateVisualizationInfos( string path )
        {
            return Factory.CreateVisualizationInfos( path );
        }

        public IVisualizationInfoWrapper CreateVisualizationInfos( bool isDeleted )
        {
            return Factory.CreateVisualizationInfos( isDeleted );
        }

        public void SaveVisualizationInfo( IVisualizationInfoWrapper visWrapper, string path )
        {
            Factory.SaveVisualizationInfo( visWrapper, path );
        }

        public IPerspectiveCameraWrapper CreatePerspectiveCamera()
        {
            return Factory.CreatePerspectiveCamera();
        }

        public IOrthogonalCameraWrapper CreateOrthogonalCamera()
        {
            return Factory.CreateOrthogonalCamera();
        }

        public IComponentWrapper CreateComponent()
        {
            return Factory.CreateComponent();
        }
    }
}
