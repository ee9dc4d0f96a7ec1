/*
 * Builds the report tree for the current Purpose, turns a selected tree node into a report
 * document, and tracks the loaded documents until disposal. SetReportStructure fills the tree from
 * the configuration and then appends a "Custom Reports" branch from prefixed .rpt files found
 * through the directories service. GetReport uses each node's Tag to decide between a configured
 * report and a custom file, and stores the result in SelectedReport. The sub-report and
 * description methods, and the data source copy, all read SelectedReport, so a report must be
 * selected first. Dispose closes every report passed to LoadReport and then deletes the working
 * directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ReportViewer.Interfaces;
using ReportViewerUI.Configuration;
using ReportViewerUI.DataSourceSelector;
using ReportViewerUI.Entities;
using ReportViewerUI.Services.Interfaces;
using ReportViewerUI.UI;
using ReportViewerUI.Services;

namespace ReportViewer.Controllers
{
    public class ReportViewerController : IReportViewerController, IDisposable
    {
        /// <summary>
        /// Shared with every document, FileSelector and CustomReportsProvider created here; Dispose
        /// also uses it to delete the working directory.
        /// </summary>
        private IDirectoriesService m_directories;
        private IConfigFileSingleton m_configService;
        private IDataSourceSelectorUi m_dataSourceSelectorUi;
        private readonly ILocalizationService m_resourceManager;

        #region properties

        /// <summary>
        /// Key into the configuration and into the custom file prefix; it must be set before
        /// SetReportStructure or GetReport is called.
        /// </summary>
        public string Purpose { get; set; }
        /// <summary>
        /// Holds only reports added through LoadReport, which are the ones Dispose closes.
        /// </summary>
        public List<ICrystalReportDocument> Reports { get; set; }
        public ICrystalReportDocument SelectedReport { get; set; }
        /// <summary>
        /// Starts true and is set to false only when the board selector dialog returns anything
        /// other than OK.
        /// </summary>
        public bool ShowReportViewerUi { get; set; }

        #endregion properties

        public ReportViewerController(IDirectoriesService directoriesService, IConfigFileSingleton configService,
            IDataSourceSelectorUi dataSourceSelectorUi, ILocalizationService resourceManager)
        {
            // All four dependencies are checked before any field is assigned, so a failed
            // construction leaves no partly built controller.
            if (directoriesService == null)
            {
                throw new ArgumentNullException("directoriesService");
            }

            if (configService == null)
            {
                throw new ArgumentNullException("configService");
            }

            if (dataSourceSelectorUi == null)
            {
                throw new ArgumentNullException("dataSourceSelectorUi");
            }

            if (resourceManager == null)
            {
                throw new ArgumentNullException("resourceManager");
            }

            m_directories = directoriesService;
            m_configService = configService;
            m_dataSourceSelectorUi = dataSourceSelectorUi;
            m_resourceManager = resourceManager;

            Reports = new List<ICrystalReportDocument>();
            ShowReportViewerUi = true;
        }

        /// <summary>
        /// The comparison is exact and case-sensitive, so every other Purpose skips the board
        /// selector and keeps ShowReportViewerUi true.
        /// </summary>
        public void OpenBoardSelectorIfSwitchboardReport()
        {
            if (Purpose == "ElpSbdCircuit")
            {
                OpenBoardSelector();
            }
        }

        private void OpenBoardSelector()
        {
            try
            {
                // If ShowDialog throws, the assignment does not happen and ShowReportViewerUi
                // keeps its previous value; the error is only shown in a message box.
                ShowReportViewerUi = m_dataSourceSelectorUi.ShowDialog() == DialogResult.OK;
            }

            catch (Exception ex)
            {
                MessageBox.Show(m_resourceManager.GetString("ERROR_LOADINGREPORTS") + "\n" + ex.Message);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Each report is closed before the working directory is deleted, because the
                // reports' files are copied into that folder by HandleDataSourcesOfCurrentReport.
                foreach (ICrystalReportDocument report in Reports)
                {
                    report.Close();
                    
                }

                m_directories.DeleteWorkingDirectory();
            }
        }

        #region TreeView Node Building

        public void SetReportStructure(TreeNodeCollection treeNodes)
        {
            // Configured nodes are added first, so the custom branch always ends up after them.
            m_configService.Config.GetTreeNodeCollectionOfPurpose(Purpose, treeNodes);
            LoadCustomReportsIntoTreeView(treeNodes);
        }

        private void LoadCustomReportsIntoTreeView(TreeNodeCollection treeNodes)
        {
            var provider = new CustomReportsProvider(Purpose, m_directories);

            var fileList = provider.GetCustomFiles();

            // An empty list returns early, so no "Custom Reports" node appears when no files are
            // found.
            if (fileList.Count == 0)
            {
                return;
            }
            else
            {
                LoadMatchingFilesIntoTreeView(treeNodes, provider.GetPrefix(), fileList);
            }
        }

        private void LoadMatchingFilesIntoTreeView(TreeNodeCollection treeNodes, string prefix, List<string> fileList)
        {
            // The prefix and each file name are both lowercased, so the match ignores case.
            prefix = prefix.ToLower();
            // The branch node is added before the files are filtered, so it can end up empty when
            // files were found but none start with the prefix.
            var node = new TreeNode("Custom Reports");
            treeNodes.Add(node);

            foreach (var filepath in fileList)
            {
                var fileinfo = new System.IO.FileInfo(filepath);
                if (fileinfo.Name.ToLower().StartsWith(prefix))
                {
                    var customReports = new CustomReportConfigInfos();
                    customReports.FilePath = fileinfo.FullName;
                    // Example: with Purpose "Demo" the prefix is "custom_demo_" (12 characters),
                    // so "custom_Demo_Totals.rpt" becomes "Totals.rpt" after Substring and
                    // "Totals" after dropping the extension.
                    customReports.NameInUI = System.IO.Path.GetFileNameWithoutExtension(fileinfo.Name.Substring(prefix.Length));

                    var customReportNode = new TreeNode(customReports.NameInUI);
                    customReportNode.Tag = customReports;

                    node.Nodes.Add(customReportNode);
                }
            }
        }
        #endregion

        #region Report loading or document settings

        public ICrystalReportDocument GetReport(TreeNode selectedTreeNode)
        {
            CrystalReportDocument reportDoc = null;

            // allow standard sub reports to be loaded the standard way (based on configuration) or
            // custom sub reports that may be provided in workgroup or project folder interchangeably.
            // as in the old Visual Basic application reporter the resource directory has a higher priority
            // then the project directory which of course has a higher priority as the user directory (example: "Users\Public").

            if (selectedTreeNode.Tag is ReportConfigInfos)
            {
                // A node that fails IsNodeReportEnabled, such as a root node or a tag of a type
                // derived from ReportConfigInfos, loads "EmptyReport.rpt" instead.
                var selectedReportName = getReportNameFromTreeNode(selectedTreeNode);
                string reportLocation = GetReportLocation(selectedReportName);

                if (reportLocation == null)
                {
                    // Reached when neither the plain name nor "Export\" plus the name is found in
                    // any searched directory.
                    throw new NullReferenceException(m_resourceManager.GetString("ERROR_REPORT_NOT_FOUND") + " " + selectedReportName);
                }

                var fileSelector = new FileSelector(m_directories);
                // create report document
                reportDoc = new CrystalReportDocument(reportLocation, m_directories, new ReportParameters(new ReportParameterFieldsFactory(), m_resourceManager), 
                    m_configService.Config, m_resourceManager, fileSelector, Purpose);
            }
            else if (selectedTreeNode.Tag is CustomReportConfigInfos)
            {
                CustomReportConfigInfos customReports = (CustomReportConfigInfos)selectedTreeNode.Tag;

                reportDoc = GetCustomReport(customReports.FilePath);
            }
            else
            {
                // Any other Tag, including null, clears SelectedReport, so later calls that read
                // SelectedReport fail until a report is selected again.
                reportDoc = null;
            }

            // GetReport does not add the document to Reports; only LoadReport does, so a document
            // that is never loaded is not closed by Dispose.
            SelectedReport = reportDoc;

            return reportDoc;
        }

        private string GetReportLocation(string reportFileName)
        {
            // priority: resource dir.. user dir
            var result = m_directories.FindFileInResourcesProjectOrUser(reportFileName);

            // The Export subfolder is tried only after the plain file name is not found in any
            // directory, so a plain match always wins.
            if (result != null)
                return result;

            // priority: resource dir.. user dir
            return m_directories.FindFileInResourcesProjectOrUser(System.IO.Path.Combine("Export", reportFileName));
        }

        private CrystalReportDocument GetCustomReport(string reportPath)
        {
            // The file is checked again here because it may have been removed after the tree was
            // built.
            if (System.IO.File.Exists(reportPath))
            {
                var fileSelector = new FileSelector(m_directories);
                return new CrystalReportDocument(reportPath, m_directories, new ReportParameters(new ReportParameterFieldsFactory(), m_resourceManager),
                    m_configService.Config, m_resourceManager, fileSelector, Purpose);
            }
            else
            {
                throw new NullReferenceException("Report not found: " + reportPath);
            }
        }

        private string getReportNameFromTreeNode(TreeNode selectedTreeNode)
        {
            if (IsNodeReportEnabled(selectedTreeNode))
            {
                ReportConfigInfos reportConfigInfos = (ReportConfigInfos)selectedTreeNode.Tag;
                return reportConfigInfos.FileName;
            }
            else
            {
                return "EmptyReport.rpt";
            }
        }

        public List<ReportConfigInfos> GetSubReportsFromTreeNode(TreeNode selectedTreeNode)
        {
            if (!IsNodeReportEnabled(selectedTreeNode))
            {
                return null;
            }
            else
            {
                ReportConfigInfos reportConfigInfos = (ReportConfigInfos)selectedTreeNode.Tag;
                return reportConfigInfos.SubReports;
            }
        }

        /// <summary>
        /// TreeNode.Level counts from zero, so this test rejects only root nodes.
        /// </summary>
        public bool IsNodeReportEnabled(TreeNode treeNode)
        {
            // node must at least be at level 2
            if (treeNode.Level < 1)
            {
                return false;
            }

            var tag = treeNode.Tag;

            if (tag == null)
            {
                return false;
            }

            // The type test is exact, so objects of derived types are not treated as enabled.
            return tag.GetType() == typeof(ReportConfigInfos);
        }

        /// <summary>
        /// Called from UI: Sub reports are updated on run report action of report viewer
        /// </summary>
        public void UpdateEnabledSubreports(Dictionary<ReportConfigInfos, bool> dicWithNamesFromUi)
        {
            // The UI choices are merged into the document first, and only then pushed to the
            // sub-reports; the reverse order would apply the old values.
            SelectedReport.UpdateOrAddSubReportParameters(dicWithNamesFromUi);
            SelectedReport.SetSubReportParameters();
        }

        /// <summary>
        /// Enabled subreport names. We must check, if the current report is configuration report
        /// or a custom report provided in the project or user (System.Environment.UserName) path folders.
        /// If configuration report, use service (config singleton) else use the crystal report document.
        /// The list maybe came from the XmlFile, using XmlSerializer.Deserialize (config) or loaded solely from the object
        /// created by report from ".rpt".
        /// </summary>
        /// <returns>List of ReportConfigInfo objects</returns>
        public Dictionary<ReportConfigInfos, bool> GetEnabledSubreportNames()
        {
            if (isCurrentReportEnabledCustomerReport())
            {
                return SelectedReport.SubReportsChecked;
            }
            else
            {
                // For configured reports the document's own keys are swapped for the configuration
                // objects with the same FileName, and entries with no match are dropped.
                IEnumerable<ReportConfigInfos> subReports = m_configService.Config.GetSubReportsOfReport(Purpose, SelectedReport.sFullName);

                Dictionary<ReportConfigInfos, bool> retDic = new Dictionary<ReportConfigInfos, bool>();

                foreach (var subReportParameter in SelectedReport.SubReportsChecked)
                {
                    ReportConfigInfos subReportConfigFound = subReports.FirstOrDefault(r => r.FileName == subReportParameter.Key.FileName);
                    if (subReportConfigFound != null)
                    {
                        // If two checked entries share a FileName they map to the same
                        // configuration object, and Add throws ArgumentException.
                        retDic.Add(subReportConfigFound, subReportParameter.Value);
                    }
                }

                return retDic;
            }
        }

        private bool isCurrentReportEnabledCustomerReport()
        {
            // A report counts as custom only when the document flags it and the configuration
            // filter for this Purpose does not list it.
            return SelectedReport.isEnabledCustomerReportForCurrentPurpose && 
                !m_configService.Config.isReportInFilterOfPurpose(Purpose, SelectedReport.sFullName);
        }

        /// <summary>
        /// Gets the description of the current selected report or sub report.
        /// 
        /// This method only works for report example: Schaltplan DIN. 
        /// The therefor used reports are located in the Config.xml.
        /// Can't handle Custom reports.
        /// </summary>
        /// <returns>Description from Config.xml</returns>
        public string GetDescriptionOfSelectedReportOrSubReport()
        {
            // The null-conditional returns null when the configuration has no entry for the
            // selected report.
            return m_configService.Config.GetSelectedReportConfigInfo(Purpose, SelectedReport.sFullName)?.Description;
        }

        public void LoadReport(ICrystalReportDocument clickedReport)
        {
            if (clickedReport == null)
            {
                throw new ArgumentNullException("Clicked Report is null.");
            }

            // Added to Reports before Load runs, so a report whose Load throws is still closed on
            // Dispose.
            SelectedReport = clickedReport;
            // Kept in Reports so that Dispose closes it.
            Reports.Add(clickedReport);
            // load report
            SelectedReport.Load();
        }
        
        public void HandleDataSourcesOfCurrentReport()
        {
            // Requires a selected report; its data tables decide which files are copied into the
            // working folder.
            var dtCollection = SelectedReport.DataTables;
            m_directories.CopyReportFilesToWorkingFolder(dtCollection);
        }
            #endregion
        }
}
