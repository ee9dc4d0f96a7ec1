/*
 * Keeps BCF 3.0 project documents, which are listed in documents.xml and stored under documents/
 * with each file named by its GUID. CopyDocuments reads any existing documents.xml in the temp
 * folder and matches each requested path to an entry by file name. A match is reused, and
 * otherwise the parser builds a new entry and the file is copied in and renamed to its GUID. The
 * index is then rewritten from the requested list alone. ParseProjectDirectory reads the same
 * index back and checks that each listed GUID file exists before turning its entry into a
 * DocumentDTO.
 */
using weldavik.format.external.bcf.bcfVersionHandling;
using weldavik.format.external.bcf.protocol.xml.dto;
using weldavik.format.external.bcf.protocol.xml.Parser.v30;
using weldavik.format.external.bcf.protocol.xml.schema.v30;
using weldavik.bridge.format.external.bcf.workflow;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using ClrLib;
using XmlClr;
using Document = weldavik.format.external.bcf.protocol.xml.schema.v30.Document;

namespace weldavik.format.external.bcf.protocol.xml.handler.v30
{
  // BCF 3.0
  public class DocumentHandler30 : IDocumentHandler, IVersionSpecific
  {
    private const string DOCUMENTS_XML_NAME = "documents.xml";
    private const string DOCUMENTS_SUBFOLDER_NAME = "documents";

    private readonly IFileSystem m_fileSystem;
    private readonly IDocumentParser30 m_documentParser;
    private readonly IXmlHelper m_xmlHelper;

    public string Version
    {
      get { return "3.0"; }
    }

    public bool IsDefault
    {
      get { return true; }
    }

    public DocumentHandler30( IFileSystem fileSystem, IDocumentParser30 documentFileParser, IXmlHelper xmlHelper )
    {
      m_fileSystem = fileSystem;
      m_documentParser = documentFileParser;
      m_xmlHelper = xmlHelper;
    }

    public void CopyDocuments( IList<string> projectDocumentsFQN, string tempPath, string bcfVersion )
    {
      if ( projectDocumentsFQN == null )
        return;

      if ( tempPath == null )
        throw new ArgumentNullException( "tempPath" );

      // Null when no documents.xml exists yet, and then every path is copied fresh.
      DocumentInfo existingDocumentInfo = LoadExistingDocumentInfo( tempPath );

      var newDocumentInfo = new DocumentInfo();
      var documentInfos = new List<Document>();

      foreach ( string documentFQN in projectDocumentsFQN )
      {
        // Reuse keeps the GUID and skips the copy, so a rerun does not duplicate files.
        Document existingDocument = GetExistingDocument( existingDocumentInfo, documentFQN );

        if ( existingDocument == null )
        {
          Document createdDocument = CopyDocument( tempPath, documentFQN );
          documentInfos.Add( createdDocument );
        }
        else
        {
          documentInfos.Add( existingDocument );
        }
      }

      // Only the passed paths are written, so an old entry whose file name is not listed drops out
      // of the index, though its GUID file stays in documents/.
      newDocumentInfo.Documents = documentInfos.ToArray();

      m_xmlHelper.Serialize( Path.Combine( tempPath, DOCUMENTS_XML_NAME ), newDocumentInfo );
    }

    private DocumentInfo LoadExistingDocumentInfo( string tempPath )
    {
      string docInfoPath = Path.Combine( tempPath, DOCUMENTS_XML_NAME );
      if ( !m_fileSystem.Exists( docInfoPath ) )
      {
        return null;
      }

      return m_xmlHelper.Deserialize<DocumentInfo>( Path.Combine( tempPath, DOCUMENTS_XML_NAME ), false );
    }

    private Document GetExistingDocument( DocumentInfo existingDocumentInfo, string documentPath )
    {
      if ( existingDocumentInfo == null )
        return null;

      // Matching is by file name alone: "C:\a\plan.pdf" and "D:\b\plan.pdf" both match an entry
      // named "plan.pdf", and the first such entry wins.
      return existingDocumentInfo.Documents.FirstOrDefault( d => d.Filename == Path.GetFileName( documentPath ) );
    }

    private Document CopyDocument( string tempPath, string documentPath )
    {
      Document createdDocument = AddDocument( documentPath );

      // The GUID from the new entry is the file name on disk, which keeps index and folder in
      // step.
      CopyFile( tempPath, documentPath, createdDocument.Guid );

      return createdDocument;
    }

    private Document AddDocument( string documentPath )
    {
      Guid guid = Guid.NewGuid();
      return m_documentParser.ToDocument( guid, documentPath );
    }

    private void CopyFile( string tempPath, string documentPath, string guid )
    {
      string documentsFolder = Path.Combine( tempPath, DOCUMENTS_SUBFOLDER_NAME );
      // The folder must exist before the copy into it.
      m_fileSystem.CreateDir( documentsFolder );
      m_fileSystem.Copy( documentPath, documentsFolder );
      // Copy keeps the source name, so the file is found as documents/plan.pdf and renamed to
      // documents/<guid>.
      m_fileSystem.Rename( Path.Combine( documentsFolder, Path.GetFileName( documentPath ) ), Path.Combine( documentsFolder, guid ) );
    }

    public ResultDTO<IList<DocumentDTO>> ParseProjectDirectory( string projectDirectory, WorkflowHandlerNetInterface workflowHandler, string bcfVersion )
    {
      var result = new ResultDTO<IList<DocumentDTO>>() {Result = new List<DocumentDTO>()};

      try
      {
        DocumentInfo existingDocumentInfo = LoadExistingDocumentInfo( projectDirectory );

        // Without documents.xml the result is empty and carries no error.
        if ( existingDocumentInfo == null )
          return result;

        var documentSubFolder = Path.Combine( projectDirectory, DOCUMENTS_SUBFOLDER_NAME );

        foreach ( Document document in existingDocumentInfo.Documents )
        {
          workflowHandler.Update();

          if ( !m_fileSystem.Exists( Path.Combine( documentSubFolder, document.Guid ) ) )
          {
            // Caught below: entries added before the missing file stay in the result, later ones
            // are skipped, and one error is recorded.
            throw new FileNotFoundException(
              "File with ID " + document.Guid + " not found in document subfolder path" );
          }

          DocumentDTO documentDTO = m_documentParser.ToDocumentDTO( document );
          result.Result.Add( documentDTO );
        }
      }
      catch ( Exception e )
      {
        result.AddError( new ErrorDTO( projectDirectory + ", contains invalid file.", e, ErrorDTO.ErrorType.Xml ) );
      }

      return result;
    }
  }
}
