/*
 * Creates, loads and saves the wrapper objects for projects, markups, topics, comments,
 * viewpoints, visualization infos, cameras, components and document references. Overloads that
 * take a path build the wrapper from that path, and the Save methods write a wrapper to a given
 * path. The isDeleted and id arguments go into new topics, viewpoints and visualization infos.
 */
using System.Collections.Generic;

namespace weldavik.format.external.bcf.csharp.Xml.Schemas.Wrapper
{
	public interface ISchemaWrapperFactory
	{
		/// <summary>
		/// Write-only setting; nothing in this interface reads it back.
		/// </summary>
		string Version { set; }

		IProjectWrapper CreateProject();
		IProjectWrapper CreateProject(string path);
		void SaveProject(IProjectWrapper project, string pathToProjectFile);

		IMarkupWrapper CreateMarkup(ITopicWrapper topic, IList<ICommentWrapper> comments, IList<IViewPointWrapper> viewPoints);
		IMarkupWrapper CreateMarkup();
		IMarkupWrapper CreateMarkup(string path);
		void SaveMarkup(IMarkupWrapper markup, string pathToMarkupFile);

		ITopicWrapper CreateTopic(bool isDeleted);
		ICommentWrapper CreateComment();
		IViewPointWrapper CreateViewPoint();
		IViewPointWrapper CreateViewPoint(string id, bool isDeleted);

		IVisualizationInfoWrapper CreateVisualizationInfos(string path);
		IVisualizationInfoWrapper CreateVisualizationInfos(bool isDeleted);
		void SaveVisualizationInfo(IVisualizationInfoWrapper visWrapper, string path);

		IPerspectiveCameraWrapper CreatePerspectiveCamera();
		IOrthogonalCameraWrapper CreateOrthogonalCamera();

		IComponentWrapper CreateComponent();

		IDocumentReferenceWrapper CreateDocumentReference(string id, string description, bool isExternal, string reference);
	}
}
