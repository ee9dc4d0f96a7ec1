/*
 * Resolves the files that reports need. It gives logo paths, searches configuration or resources
 * together with project and user folders, and returns files matching a pattern as report text
 * files. It can also combine files into one, copy report data sources into a working folder and
 * delete that folder.
 */
using ReportViewer.Interfaces;
using ReportViewerUI.DataSourceSelector;
using System.Collections.Generic;

namespace ReportViewerUI.Services.Interfaces {
    public interface IDirectoriesService {
        string ProjectDirectory { get; }

        string GetLogoPath();

        string GetLogoSmallPath();

        string FindFileInConfigurationProjectOrUser(string fileName);

        string FindFileInResourcesProjectOrUser(string fileName);

        List<string> FindAllMatchingFilesInResourcesProjectOrUser(string fileName);

        List<IReportTxtFile> GetMatchingReportTxtFiles(string pattern);

        void CombineFiles(List<string> inputPaths, string outputPath);

        void CopyReportFilesToWorkingFolder(List<IReportTable> dataSourceFiles);

        void DeleteWorkingDirectory();
    }
}
