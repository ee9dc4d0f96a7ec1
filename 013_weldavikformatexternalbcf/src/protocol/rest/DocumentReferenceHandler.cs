/*
 * Lists and creates document references on a topic. CallAdapter performs the request, and the
 * reference parser handles the JSON in both directions. Empty or non-string responses give null
 * instead of a ResultDTO.
 */
using System;
using System.Collections.Generic;
using weldavik.format.external.bcf.protocol.rest.interfaces;
using weldavik.format.external.bcf.protocol.rest.dto;

namespace weldavik.format.external.bcf.protocol.rest
{
    public class DocumentReferenceHandler : AbstractHandler, IDocumentReferenceHandler
    {
        #region Constructor

        private IDocumentReferenceAdapter m_adapter;
        private IDocumentReferenceParser m_parser;

        public DocumentReferenceHandler(IDocumentReferenceAdapter adapter, IDocumentReferenceParser parser, IAuthenticationHandler authenticationHandler) : base(authenticationHandler)
        {
            m_adapter = adapter;
            m_parser = parser;
        }

        #endregion
                
        #region IDocumentReferenceHandler Members

        public ResultDTO<IList<DocumentReferenceDTO>> GetDocumentReferenceDTOs(ServerSettingsDTO serverSettings, TopicDTO parentTopic)
        {
            string json = CallAdapter(() =>
            {
                // References are addressed by the parent topic's id and the id of that topic's
                // project.
                return m_adapter.GetDocumentReferences(serverSettings.BcfURL, parentTopic.BcfVersion, parentTopic.ParentProject.Id, parentTopic.Id);
            }, serverSettings) as string;
            if (string.IsNullOrWhiteSpace(json))
                return null;
            return m_parser.ParseMany(json, parentTopic.BcfVersion, parentTopic);
        }

        public ResultDTO<DocumentReferenceDTO> AddDocumentReference(ServerSettingsDTO serverSettings, DocumentReferenceDTO documentReference)
        {
            // The reference is serialized before the request. Unlike the topic and project
            // handlers, there is no empty check on this string, so it is posted exactly as the
            // parser returns it.
            string documentReferenceAsJson = m_parser.ParseSingle(documentReference);
            string json = CallAdapter(() =>
            {
                return m_adapter.PostDocumentReference(serverSettings.BcfURL, documentReference.BcfVersion, documentReferenceAsJson, documentReference.ParentTopic.ParentProject.Id, documentReference.ParentTopic.Id);
            }, serverSettings) as string;
            if (String.IsNullOrWhiteSpace(json))
                return null;
            // The post response is parsed with the parent topic, which becomes the parent of the
            // resulting reference DTO.
            return m_parser.ParsePostResponse(json, documentReference.BcfVersion, documentReference.ParentTopic);            
        }

        #endregion
    }
}
