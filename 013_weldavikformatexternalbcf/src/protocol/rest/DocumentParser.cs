/*
 * Parses project documents from server JSON into DocumentDTO objects and handles their file
 * content on local disk. SaveDocumentStream writes a downloaded stream to a per-document path
 * under the system temporary folder. That path is built and checked by CreatePath and
 * IsInsideFolder, which reject ids or names that resolve outside it. GetBinary and
 * GetFileNameWithoutPath work from the path held in DocumentDTO.FileName.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.rest.interfaces;

namespace weldavik.format.external.bcf.protocol.rest
{
    public class DocumentParser : AbstractParser, IDocumentParser
    {
        public ResultDTO<IList<DocumentDTO>> ParseMany(string documentsAsJson, 
            string bcfVersion, ProjectDTO parentProject)
        {
            ThrowArgumentNullExceptionIfParameterNull(documentsAsJson, "documentsAsJson");

            Func<JToken, DocumentDTO> parserFunction = (jtoken) =>
                ParseDocumentFromJToken(jtoken, bcfVersion, parentProject);

            return TryParseMany(parserFunction, documentsAsJson, "Document");
        }

        /// <summary>
        /// Single-document counterpart of ParseMany, routed through TryParseResponse instead of
        /// TryParseMany.
        /// </summary>
        public ResultDTO<DocumentDTO> ParseSingle(string documentAsJson,
            string bcfVersion, ProjectDTO parentProject)
        {
            ThrowArgumentNullExceptionIfParameterNull(documentAsJson, "documentAsJson");

            Func<JToken, DocumentDTO> parserFunction = (jtoken) =>
                ParseDocumentFromJToken(jtoken, bcfVersion, parentProject);

            return TryParseResponse(parserFunction, documentAsJson, "Document");
        }

        private DocumentDTO ParseDocumentFromJToken(JToken documentJToken, 
            string bcfVersion, ProjectDTO parentProject)
        {
            var documentId = documentJToken.Value<string>("guid");
            var fileName = documentJToken.Value<string>("filename");

            return new DocumentDTO(bcfVersion)
            {
                Id = documentId,
                FileName = fileName,
                ParentProject = parentProject
            };
        }

        /// <summary>
        /// Returns the same ResultDTO it was given: unchanged when the stream is null, otherwise
        /// with Result.Path set to the written file. Result must not be null, and the stream must
        /// support seeking.
        /// </summary>
        public ResultDTO<DocumentStreamDTO> SaveDocumentStream(ResultDTO<DocumentStreamDTO> documentStreamDto, 
            string productId, string projectId, string documentId, string documentName)
        {
            Stream srcStream = documentStreamDto.Result.Stream;

            if( srcStream == null )
            {
                return documentStreamDto;
            }

            string pathOfFile = CreatePath(productId, projectId, documentId, documentName);

            // Any earlier file at this path is deleted first, so downloading the same document
            // again replaces it.
            if (File.Exists(pathOfFile))
            {
                File.Delete(pathOfFile);
            }

            using (FileStream file = File.Create(pathOfFile))
            {
                // Rewinding before the copy writes the whole stream even if it was already read;
                // rewinding afterwards leaves it at the start for the caller.
                srcStream.Seek(0, SeekOrigin.Begin);
                srcStream.CopyTo(file);
                srcStream.Seek(0, SeekOrigin.Begin);
            }

            documentStreamDto.Result.Path = pathOfFile;

            return documentStreamDto;
        }

        /// <summary>
        /// Builds temp/productId/projectId/documentId/documentName. Path.GetFullPath resolves ..
        /// segments, and Path.Combine drops earlier parts when a later one is rooted, so both
        /// checks run on resolved paths. A documentId of ../../x resolves above the temporary
        /// folder and throws. The directory is created only after the first check passes.
        /// </summary>
        private static string CreatePath(string productId, string projectId, string documentId, string documentName)
        {
            var basePath = Path.GetFullPath(Path.GetTempPath());
            var dir = Path.GetFullPath(Path.Combine(basePath, productId, projectId, documentId));

            if (!IsInsideFolder(basePath, dir))
            {
                throw new ArgumentException("Document location lies outside the temporary folder", "documentId");
            }

            Directory.CreateDirectory(dir);

            var pathOfFile = Path.GetFullPath(Path.Combine(dir, documentName));

            if (!IsInsideFolder(dir, pathOfFile))
            {
                throw new ArgumentException("Document name lies outside the document folder", "documentName");
            }

            return pathOfFile;
        }

        /// <summary>
        /// Compares after trimming trailing separators, ignoring case, and requires either equality
        /// or a separator directly after the folder prefix. With folder /tmp/, the path /tmp/a
        /// passes but /tmpx/a does not, although both start with /tmp.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string trimmedFolder = folder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string trimmedPath = path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

            return string.Equals(trimmedFolder, trimmedPath, StringComparison.OrdinalIgnoreCase)
                || path.StartsWith(trimmedFolder + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads the whole file into memory at once; a relative FileName resolves against the
        /// process's current directory.
        /// </summary>
        public byte[] GetBinary(DocumentDTO document)
        {
            return File.ReadAllBytes(document.FileName);
        }

        /// <summary>
        /// Returns only the last path segment of FileName, for example report.pdf from a full path.
        /// </summary>
        public string GetFileNameWithoutPath(DocumentDTO document)
        {
            var fileInfo = new FileInfo(document.FileName);

            return fileInfo.Name;
        }
    }
}
