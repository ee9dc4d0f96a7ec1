/*
 * Lists distribution boards from per-board tab-separated report files and merges the files of
 * selected boards into one file per report kind. Boards come from every "*_InletCircuits.txt"
 * file, where columns 1 to 3 hold number, name and description. They also come from every
 * "*_Circuits.txt" file, which supplies only an id in column 0. Export writes Elp<kind>.txt into
 * the project directory for the InletCircuits, Circuits, Cdc and CableRouteList kinds.
 */
using System.Collections.Generic;
using System.Linq;
using ReportViewerUI.Services.Interfaces;

namespace ReportViewerUI.DataSourceSelector
{
    public class ElpTextFileReader : IElpTextFileReader
    {
        private IDirectoriesService m_directories;

        public ElpTextFileReader(IDirectoriesService directories)
        {
            m_directories = directories;
        }

        private IReportTxtFile GetReportTxtFile(string name)
        {
            return new ReportTxtFile(System.IO.Path.Combine(m_directories.ProjectDirectory, name));
        }

        public DistributionBoardDTO[] GetDistributionBoardInfos()
        {
            var distributionBoardInfos = GetDistributionBoardsFromInletCircuit();
            distributionBoardInfos.AddRange(GetDistributionBoardsFromCircuit());
            // Inlet entries are added first, and GroupBy keeps each group's first element. For
            // example, an inlet row "UV1" named "Main" plus a circuit row "UV1" gives a single
            // entry named "Main".
            return distributionBoardInfos.GroupBy(g => g.Id).Select(g => g.First()).ToArray();
        }

        private List<DistributionBoardDTO> GetDistributionBoardsFromInletCircuit()
        {
            var distributionBoards = new List<DistributionBoardDTO>();
            var reportFiles = GetSeperateReportTxtFile("InletCircuits.txt");
            foreach (var reportFile in reportFiles)
            {
                distributionBoards.AddRange(reportFile.GetAllFields().Select(l => GetDistributionBoardFromInletCircuit(l)).ToList());
            }
            return distributionBoards;
        }

        private List<IReportTxtFile> GetSeperateReportTxtFile(string name)
        {
            
            // Takes any file whose name ends with an underscore followed by the given name; the
            // matching itself is done by the directories service.
            return m_directories.GetMatchingReportTxtFiles("*_" + name);
        }

        private DistributionBoardDTO GetDistributionBoardFromInletCircuit(string[] reportLine)
        {
            // Each inlet line needs at least four fields, otherwise indexing throws; column 0 is
            // ignored.
            var number = reportLine[1];
            var name = reportLine[2];
            var description = reportLine[3];
            return new DistributionBoardDTO
            {
                Id = number,
                Name = name,
                Description = description
            };
        }

        private List<DistributionBoardDTO> GetDistributionBoardsFromCircuit()
        {
            var distributionBoards = new List<DistributionBoardDTO>();
            var reportFiles = GetSeperateReportTxtFile("Circuits.txt");
            foreach (var reportFile in reportFiles)
            {
                distributionBoards.AddRange(reportFile.GetAllFields().Select(l => GetDistributionBoardFromCircuit(l)).ToList());
            }
            return distributionBoards;
        }

        private DistributionBoardDTO GetDistributionBoardFromCircuit(string[] reportLine)
        {
            return new DistributionBoardDTO
            {
                Id = reportLine[0],
                Name = string.Empty,
                Description = string.Empty,
            };
        }

        public void ExportSelectedDistributionBoards(string[] ids)
        {

            // Each kind is combined separately, and each call rebuilds the board list, so all
            // board files are read again four times.
            CombineSeperateReportFiles(ids, "InletCircuits");
            CombineSeperateReportFiles(ids, "Circuits");
            CombineSeperateReportFiles(ids, "Cdc");
            CombineSeperateReportFiles(ids, "CableRouteList");
        }


        private void CombineSeperateReportFiles(string[] ids, string reportFileName)
        {
            var fileNames = GetMatchingReportFiles(ids, reportFileName);
            // Output goes to the project directory as "Elp" plus the kind plus ".txt", for example
            // ElpCdc.txt.
            m_directories.CombineFiles(fileNames, System.IO.Path.Combine(m_directories.ProjectDirectory, "Elp"+reportFileName+".txt"));
        }

        /// <summary>
        /// Files are gathered in the order of ids; files matched by the pattern
        /// "*&lt;id&gt;_&lt;kind&gt;.txt" that belong to a known board whose id ends with the given id
        /// are skipped.
        /// </summary>
        private List<string> GetMatchingReportFiles(string[] ids, string reportFileName)
        {
            var fileNames = new List<string>();
            // Null ids are dropped so the EndsWith checks below cannot be called on null.
            var allIds = GetDistributionBoardInfos().Select(b => b.Id).Where(o => o != null).ToList();
            foreach (var id in ids)
            {
                // For example, selecting "1" with known ids "1", "11" and "21" makes "11" and "21"
                // the longer ids. The id check is case-sensitive ordinal, while the file-name
                // check below ignores case.
                var longerIds = allIds.Where(o => o.Length > id.Length && o.EndsWith(id, System.StringComparison.Ordinal)).ToList();
                // The pattern "*1_Circuits.txt" matches both 1_Circuits.txt and 11_Circuits.txt;
                // the second is dropped because it ends with "11_Circuits.txt".
                fileNames.AddRange(m_directories.GetMatchingReportTxtFiles("*" + id +"_"+ reportFileName + ".txt").Select(f => f.Path)
                    .Where(p => !longerIds.Any(o => System.IO.Path.GetFileName(p).EndsWith(o + "_" + reportFileName + ".txt", System.StringComparison.OrdinalIgnoreCase))));
            }
            // Repeated ids in the input add the same files again, in the order the ids were given.
            return fileNames;
        }
    }
}
