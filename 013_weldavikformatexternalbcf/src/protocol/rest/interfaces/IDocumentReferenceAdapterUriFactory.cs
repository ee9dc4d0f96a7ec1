/*
 * Builds the get and post URIs for a topic's document references from server, version, project and
 * topic.
 */
using System;

namespace weldavik.format.external.bcf.protocol.rest.interfaces
{
	public interface IDocumentReferenceAdapterUriFactory
	{
		Uri CreateGetDocumentReferencesUri(string serverUrl, string bcfVersion, string projectId, string topicId);

		Uri CreatePostDocumentReferenceUri(string serverUrl, string bcfVersion, string projectId, string topicId);
	}
}
