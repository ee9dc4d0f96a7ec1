/*
 * Lists, downloads and uploads project documents. Each method runs one adapter call through the
 * inherited CallAdapter with the server settings, then hands the raw result to the document
 * parser. A JSON response that is null, empty or not a string yields null instead of a ResultDTO.
 * A missing stream yields an empty ResultDTO with neither Result nor Error set, so callers must
 * handle both shapes.
 */
using weldavik.format.external.bcf.protocol.rest.Exceptions;
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.rest.interfaces;
using System;
using System.Collections.Generic;
using weldavik.format.external.bcf.protocol.utils;
using ClrLib.Rest;

namespace weldavik.format.external.bcf.protocol.rest
{
    public class DocumentHandler : AbstractHandler, IDocumentHandler
    {
        private IDocumentAdapter adapter;

        private IDocumentParser parser;

        public DocumentHandler(IDocumentAdapter adapter, IDocumentParser parser, IAuthenticationHandler authenticationHandler) : base(authenticationHandler)
        {
            this.adapter = adapter;
            this.parser = parser;
        }


        #region IDocumentHandler Member

        public ResultDTO<IList<DocumentDTO>> GetDocumentDTOs(ServerSettingsDTO serverSettings, ProjectDTO parentProject)
        {
            string documentsAsJson = CallAdapter(() =>
            {
                // Documents are listed per project, using the project's BCF version rather than
                // the one in the server settings.
                return adapter.GetDocuments(serverSettings.BcfURL, parentProject.BcfVersion, parentProject.Id);
            }, serverSettings) as string;
            if (String.IsNullOrWhiteSpace(documentsAsJson))
                return null;
            return parser.ParseMany(documentsAsJson, parentProject.BcfVersion, parentProject);
        }

        public ResultDTO<DocumentStreamDTO> GetDocumentStreamDTO(ServerSettingsDTO serverSettingsDTO, DocumentDTO document)
        {
            // The as cast yields null when CallAdapter returns anything other than a StreamResult,
            // which leads to the empty result below.
            StreamResult documentResult = CallAdapter(() =>
            {
                return adapter.GetDocument(serverSettingsDTO.BcfURL, document.BcfVersion, document.ParentProject.Id, document.Id);
            }, serverSettingsDTO) as StreamResult;

            ResultDTO<DocumentStreamDTO> resultDTO = new ResultDTO<DocumentStreamDTO>();

            if (documentResult == null)
                return resultDTO;

            // The stream is passed through unread; whoever consumes the DTO reads it.
            resultDTO.Result = new DocumentStreamDTO(document.BcfVersion) { Size = documentResult.Size, Stream = documentResult.Stream, Type = documentResult.Type };

            return resultDTO;
        }

        public ResultDTO<DocumentStreamDTO> GetAndSaveDocumentStreamDTO(ServerSettingsDTO serverSettings, DocumentDTO document)
        {
            StreamResult documentResult = CallAdapter(() =>
            {
                return adapter.GetDocument(serverSettings.BcfURL, document.BcfVersion, document.ParentProject.Id, document.Id);
            }, serverSettings) as StreamResult;

            ResultDTO<DocumentStreamDTO> resultDTO = new ResultDTO<DocumentStreamDTO>();

            if (documentResult == null)
                return resultDTO;

            resultDTO.Result = new DocumentStreamDTO(document.BcfVersion) { Size = documentResult.Size, Stream = documentResult.Stream, Type = documentResult.Type };

            // Unlike GetDocumentStreamDTO, this hands the result to the parser together with the
            // project id, document id and FileName, and returns the parser's ResultDTO.
            return parser.SaveDocumentStream(resultDTO, document.BcfVersion, document.ParentProject.Id, document.Id, document.FileName);
        }

        public ResultDTO<DocumentDTO> AddDocument(ServerSettingsDTO serverSettings, DocumentDTO document)
        {
            string documentAsJson = CallAdapter(() =>
			{
                // GetBinary and GetFileNameWithoutPath sit inside the lambda, so they are
                // evaluated only when CallAdapter invokes it.
                return adapter.PostDocument(serverSettings.BcfURL, document.BcfVersion, parser.GetBinary(document), parser.GetFileNameWithoutPath(document), document.ParentProject.Id);
            }, serverSettings) as string;
            if (String.IsNullOrWhiteSpace(documentAsJson))
                return null;
            // The created document is parsed against the parent project it was posted to.
            return parser.ParseSingle(documentAsJson, document.BcfVersion, document.ParentProject);
        }
        #endregion
    }
}
