/*
 * Converts topic document references between server JSON and DocumentReferenceDTO. A reference is
 * either external, identified by a url, or internal, pointing to a project document by
 * document_guid. When writing, the IsExternal flag decides which key is used; when reading,
 * IsExternal is derived from which key holds a value.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.rest.interfaces;

namespace weldavik.format.external.bcf.protocol.rest
{
    public class DocumentReferenceParser : AbstractParser, IDocumentReferenceParser
    {
        public ResultDTO<IList<DocumentReferenceDTO>> ParseMany(string documentReferencesAsJson,
            string bcfVersion, TopicDTO parentTopic)
        {
            ThrowArgumentNullExceptionIfParameterNull(documentReferencesAsJson, "documentReferencesAsJson");

            Func<JToken, DocumentReferenceDTO> parserFunction = (jtoken) =>
                ParseDocumentReferenceFromJToken(jtoken, bcfVersion, parentTopic);

            return TryParseMany(parserFunction, documentReferencesAsJson, "DocumentReference");
        }

        /// <summary>
        /// Writes only one of url or document_guid, chosen by IsExternal, and Reference supplies
        /// the value in both cases. Description is omitted when it is null, empty or whitespace.
        /// </summary>
        public string ParseSingle(DocumentReferenceDTO documentReference)
        {
            ThrowArgumentNullExceptionIfParameterNull(documentReference, "documentReference");

            JObject jsonDocumentReference = new JObject();

            string referenceJsonId = documentReference.IsExternal ? "url" : "document_guid";

            jsonDocumentReference.Add(referenceJsonId, documentReference.Reference);
            if( !string.IsNullOrWhiteSpace(documentReference.Description))
            {
                jsonDocumentReference.Add("description", documentReference.Description);
            }

            return jsonDocumentReference.ToString();
        }

        /// <summary>
        /// No null check is made here; the string goes directly to TryParseResponse.
        /// </summary>
        public ResultDTO<DocumentReferenceDTO> ParsePostResponse(string documentReferenceAsJson,
            string bcfVersion, TopicDTO parentTopic)
        {
            Func<JToken, DocumentReferenceDTO> parserFunction = (token) =>
                ParseDocumentReferenceFromJToken(token, bcfVersion, parentTopic);

            return TryParseResponse(parserFunction, documentReferenceAsJson, "Document Reference");
        }

        /// <summary>
        /// IsExternal is true only when url holds non-whitespace text; otherwise document_guid
        /// becomes the Reference, and it is null when that key is absent. An object with both keys
        /// set is treated as external, and its document_guid is not kept.
        /// </summary>
        private DocumentReferenceDTO ParseDocumentReferenceFromJToken(JToken documentReferenceJToken,
            string bcfVersion, TopicDTO parentTopic)
        {
            var guid = documentReferenceJToken.Value<string>("guid");
            var description = documentReferenceJToken.Value<string>("description");
            string documentGuid = documentReferenceJToken.Value<string>("document_guid");
            string url = documentReferenceJToken.Value<string>("url");

            DocumentReferenceDTO documentRef = new DocumentReferenceDTO(bcfVersion)
            {
                Id = guid,
                Description = description,
                IsExternal = !string.IsNullOrWhiteSpace(url),
                ParentTopic = parentTopic
            };

            if (documentRef.IsExternal)
            {
                documentRef.Reference = url;
            }
            else
            {
                documentRef.Reference = documentGuid;
            }

            return documentRef;
        }
    }
}
