/*
 * Collects project documents for BCF 2.1, in which documents sit as plain files with no index.
 * CopyDocuments copies each listed file that exists into the temp folder under its own name.
 * ParseProjectDirectory walks the root, its subdirectories and their subdirectories, and turns
 * each file into a DocumentDTO with a fresh GUID, so the IDs differ on every parse. The project
 * and topic parsers decide which files belong to BCF itself and are left out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using weldavik.format.external.bcf.bcfVersionHandling;
using weldavik.format.external.bcf.protocol.xml.dto;
using weldavik.format.external.bcf.protocol.xml.interfaces;
using weldavik.bridge.format.external.bcf.workflow;
using ClrLib;

namespace weldavik.format.external.bcf.protocol.xml.handler.v21
{
  // BCF 2.1
  public class DocumentHandler21 : IDocumentHandler, IVersionSpecific
  {
    private readonly IProjectParser m_projectParser;
    private readonly ITopicParser m_topicParser;
    private readonly IFileSystem m_fileSystem;

    public DocumentHandler21( IProjectParser projectParser, ITopicParser topicParser, IFileSystem fileSystem )
    {
      m_projectParser = projectParser;
      m_topicParser = topicParser;
      m_fileSystem = fileSystem;
    }

    public string Version
    {
      get { return "2.1"; }
    }

    public bool IsDefault
    {
      get { return false; }
    }

    public void CopyDocuments( IList<string> projectDocumentsFQN, string tempPath, string bcfVersion )
    {
      // A null list copies nothing and throws nothing.
      if ( projectDocumentsFQN == null )
        return;

      // Paths missing on disk are skipped, and copies land flat in tempPath, so two sources with
      // the same file name target one path.
      foreach ( string file in projectDocumentsFQN.Where( file => File.Exists( file ) ) )
      {
        // Copy the file to the temp path.
        m_fileSystem.Copy( file, Path.Combine( tempPath, Path.GetFileName( file ) ) );
      }
    }

    public ResultDTO<IList<DocumentDTO>> ParseProjectDirectory( string projectDirectory, WorkflowHandlerNetInterface workflowHandler, string bcfVersion )
    {
      var result = new ResultDTO<IList<DocumentDTO>>() { Result = new List<DocumentDTO>() };

      // A missing directory gives an empty list with no error.
      if ( !Directory.Exists( projectDirectory ) )
        return result;

      ParseDirectory( projectDirectory, result );

      // Now handle anything in a whole sub directory.
      foreach ( string subDirectory in Directory.EnumerateDirectories( projectDirectory ) )
      {
        // Update is called once per first-level subdirectory, not per file.
        workflowHandler.Update();

        if ( Directory.Exists( subDirectory ) )
        {
          ParseDirectory( subDirectory, result );

          // Third-level folders take every file with no BCF filter, and nothing below them is
          // visited.
          foreach ( string directory in Directory.EnumerateDirectories( subDirectory ) )
          {
            ParseFilesInDirectory( directory, result );
          }
        }
      }
      return result;
    }

    private void ParseDirectory( string directory , ResultDTO<IList<DocumentDTO>> resultDTO )
    {
      foreach ( string file in Directory.EnumerateFiles( directory ) )
      {
        try
        {
          // A file either parser claims as BCF content is not a document.
          if ( ( m_projectParser.IsBcfRelatedFile( directory, file ) ) || ( m_topicParser.IsBcfRelatedFile( directory, file ) ) )
            continue;
          resultDTO.Result.Add( new DocumentDTO( Guid.NewGuid().ToString(), file ) );
        }
        catch ( Exception e )
        {
          // A failure is recorded for that file and the loop goes on, so one bad file does not
          // stop the rest.
          resultDTO.AddError( new ErrorDTO( directory + ", contains invalid file.", e, ErrorDTO.ErrorType.Xml ) );
        }
      }
    }

    private void ParseFilesInDirectory( string directory, ResultDTO<IList<DocumentDTO>> resultDTO )
    {
      if ( !Directory.Exists( directory ) )
        return;

      foreach ( string file in Directory.EnumerateFiles( directory ) )
      {
        resultDTO.Result.Add(new DocumentDTO(Guid.NewGuid().ToString(), file));
      }
    }
  }
}
