/*
 * Finds files by search pattern in the folders named by the start parameters, and copies report
 * files into a working folder. Lookups try the project folders, then the user folders, then the
 * resources or configuration folders, and return results from the first group with any match. A
 * shared search helper skips files under an "Archive" subfolder and drops names that repeat
 * case-insensitively. All file system access goes through the wrapper.
 * CopyReportFilesToWorkingFolder creates the working folder, and DeleteWorkingDirectory removes
 * it.
 */
using ReportViewer;
using ReportViewer.Interfaces;
using ReportViewerUI.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace ReportViewerUI.Services
{
  using DataSourceSelector;

  public class DirectoriesService : IDirectoriesService
  {
    private IStartParameters m_startParameter;
    private IFileAccessWrapper m_fileAccessWrapper;

    public string ProjectDirectory => m_startParameter?.ProjectFolder;

    public DirectoriesService( IStartParameters parameter, IFileAccessWrapper fileAccessWrapper )
    {
      m_startParameter = parameter ?? throw new ArgumentNullException( "parameter" );
      m_fileAccessWrapper = fileAccessWrapper ?? throw new ArgumentNullException( "fileAccessWrapper" );
    }

    public string GetLogoPath()
    {
      return FindFileInResourcesProjectOrUser( "Logo_Frontpage.bmp" );
    }

    public string GetLogoSmallPath()
    {
      return FindFileInResourcesProjectOrUser( "Logo_7x2.bmp" );
    }

    /// <summary>
    /// Returns the first hit from the project, user and resources search, or null when nothing
    /// matches; the first hit within a group is the first file in the wrapper's order.
    /// </summary>
    public string FindFileInResourcesProjectOrUser( string pattern )
    {
      var resultList = FindAllMatchingFilesInResourcesProjectOrUser( pattern );

      return (resultList.Count > 0) ? resultList.First() : null;
    }


    /// <summary>
    /// Uses the same first-match order as above, but falls back to the configuration folder rather
    /// than the resources folder.
    /// </summary>
    public string FindFileInConfigurationProjectOrUser( string pattern )
    {
      var resultList = FindFilesWithPatternInFolder( m_startParameter.ProjectFolder, pattern );
      if( resultList.Count > 0 )
      {
        return resultList.First();
      }

      resultList = FindFilesWithPatternInFolder( m_startParameter.UserFolders, pattern );
      if( resultList.Count > 0 )
      {
        return resultList.First();
      }

      resultList = FindFilesWithPatternInFolder( m_startParameter.ConfigurationFolder, pattern );
      if( resultList.Count > 0 )
      {
        return resultList.First();
      }

      return null;
    }

    /// <summary>
    /// Returns the whole hit list of the first folder group with any match, so later groups are
    /// never searched once an earlier group has one file.
    /// </summary>
    public List<string> FindAllMatchingFilesInResourcesProjectOrUser( string pattern )
    {
      var resultList = FindFilesWithPatternInFolder( m_startParameter.ProjectFolder, pattern );
      if( resultList.Count > 0 )
      {
        return resultList;
      }

      resultList = FindFilesWithPatternInFolder( m_startParameter.UserFolders, pattern );
      if( resultList.Count > 0 )
      {
        return resultList;
      }

      resultList = FindFilesWithPatternInFolder( m_startParameter.ResourcesFolder, pattern );
      if( resultList.Count > 0 )
      {
        return resultList;
      }

      return new List<string>();
    }

    /// <summary>
    /// Joins the hits of all directories in array order; duplicates are removed only within each
    /// single directory, so the same name can appear once per folder.
    /// </summary>
    private List<string> FindFilesWithPatternInFolder( string[] directories, string pattern )
    {
      var fileList = new List<string>();
      foreach( var dir in directories )
      {
        fileList.AddRange( FindFilesWithPatternInFolder( dir, pattern ) );
      }
      return fileList;
    }

    private List<string> FindFilesWithPatternInFolder( string directory, string pattern )
    {
      var fileList = new List<FileInfo>();

      // Strips the searched directory from each file's folder path and skips files whose remainder
      // starts with separator plus Archive. Searching C:\P, files in C:\P and C:\P\Reports are
      // kept, while C:\P\Archive\old and C:\P\Archive2 are skipped.
      foreach(var file in m_fileAccessWrapper.GetFilesInDirectoryPath(directory, pattern).Where(f => !f.DirectoryName.Replace(directory, string.Empty).StartsWith(Path.DirectorySeparatorChar + "Archive")))
      {
        // Keeps only the first file with each name, ignoring case, so later files with an equal
        // name are dropped whatever their folder.
        if(!fileList.Any(f => f.Name.ToLower() == file.Name.ToLower()))
        {
          fileList.Add(file);
        }
      }

      return fileList.Select(f => f.FullName).ToList();
    }

    public List<IReportTxtFile> GetMatchingReportTxtFiles( string pattern )
    {
      return FindFilesWithPatternInFolder( m_startParameter.ProjectFolder, pattern ).Select( f => new ReportTxtFile( f ) ).ToList<IReportTxtFile>();
    }

    /// <summary>
    /// Writes all lines of the input files in list order, each prefixed by a tab-separated running
    /// number that continues across files; inputs of 2 and 1 lines get numbers 0, 1 and 2.
    /// </summary>
    public void CombineFiles( List<string> inputPaths, string outputPath )
    {
      var nextId = 0;
      using( var w = m_fileAccessWrapper.GetStreamWriter( outputPath ) )
      {
        foreach( var fp in inputPaths )
        {
          var lines = m_fileAccessWrapper.ReadAllLines( fp );
          for( int lineIndex = 0; lineIndex < lines.Count(); ++lineIndex )
          {
            w.WriteLine( string.Format( "{0}\t{1}", nextId++, lines[lineIndex] ) );
          }
        }
      }
    }

    /// <summary>
    /// A missing file raises FileNotFoundException and stops the loop, and files already copied
    /// stay in place.
    /// </summary>
    public void CopyReportFilesToWorkingFolder( List<IReportTable> dataTables )
    {
      m_fileAccessWrapper.CreateDirectory( m_startParameter.WorkingFolder );
      foreach( var table in dataTables )
      {
        if( table.IsRessourceTable )
        {
          CopyFileToWorkingDirectory( m_startParameter.ResourcesFolder, table.FileName );
        }
        else
        {
          CopyFileToWorkingDirectory( m_startParameter.ProjectFolder, table.FileName );
        }
      }
      CopyFileToWorkingDirectory( m_startParameter.ConfigurationFolder, "schema.ini" );
    }

    private void CopyFileToWorkingDirectory( string sourceFolder, string fileName )
    {
      // The name is passed as a search pattern, so archived copies are ignored; the first hit is
      // copied under fileName, overwriting any existing file.
      var resultList = FindFilesWithPatternInFolder( sourceFolder, fileName );
      if( resultList.Count == 0 )
      {
        throw new FileNotFoundException( fileName, fileName );
      }
      m_fileAccessWrapper.CopyFile( resultList.First(), Path.Combine( m_startParameter.WorkingFolder, fileName ), true );
    }

    public void DeleteWorkingDirectory()
    {
      // Removes the working folder that CopyReportFilesToWorkingFolder creates, if it is present.
      m_fileAccessWrapper.DeleteIfExists( m_startParameter.WorkingFolder, true );
    }
  }
}
