/*
 * Raw document-reference calls for a project's topic: get them as a string and post one given as
 * JSON.
 */
using System;

namespace weldavik.format.external.bcf.protocol.rest.interfaces
{
    public interface IDocumentReferenceAdapter
    {
		String GetDocumentReferences(String serverURL, String bcfVersion, String projectId, String topicId);

		String PostDocumentReference(String serverURL, String bcfVersion, String documentReferenceAsJson, String projectId, 
			String topicId);
	}
}
