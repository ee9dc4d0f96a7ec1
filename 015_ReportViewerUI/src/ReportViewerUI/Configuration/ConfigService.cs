/*
 * Answers questions about the loaded configuration for a given purpose. It finds the Filter
 * elements whose Id attribute equals the purpose, builds a tree view from them, finds a report by
 * its FileName text, and lists that report's sub-reports. Filters are looked up only directly
 * under the root's Filters element. Element names are qualified with the root element's namespace.
 * Report lookups search only the first matching Filter, at any depth.
 */
using ReportViewerUI.Configuration;
using ReportViewerUI.Interfaces;
using ReportViewerUI.Services;
using ReportViewerUI.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace ReportViewerUI.Configuration
{
    public class ConfigService : IConfigService
    {
        #region Properties

        /// <summary>
        /// Shared configuration; every method except the tree-building one dereferences
        /// ConfigXml.Root without a check, so Load must have run first.
        /// </summary>
        private IConfigFile configFile = null;

        private readonly ILocalizationService m_resourceManager = null;
        #endregion

        #region Constructor
        public ConfigService(IConfigFile configFile, ILocalizationService resourceManager)
        {
            if (configFile == null)
            {
                throw new ArgumentNullException(nameof(configFile));
            }
            this.configFile = configFile;
            m_resourceManager = resourceManager;
        }

        #endregion

        #region Methods

        public TreeNodeCollection GetTreeNodeCollectionOfPurpose(string purpose, TreeNodeCollection treeNodeCollection)
        {
            if (purpose == null)
            {
                throw new ArgumentNullException("purposeName");
            }
            if (treeNodeCollection == null)
            {
                throw new ArgumentNullException(nameof(treeNodeCollection));
            }

            // Only this method tolerates an unloaded configuration, returning null instead of
            // throwing.
            if (configFile.ConfigXml == null)
            {
                return null;
            }
            var xmlPurpose = getFilterOfPurpose(purpose);
            // Count() runs the lazy filter query here, so a Filters element missing from the root
            // or a Filter without an Id surfaces at this point; an unknown purpose throws
            // ArgumentException with a localized message.
            if (xmlPurpose.Count() == 0)
            {
                throw new ArgumentException(string.Format(m_resourceManager.GetString("ERROR_CONFIG_FILTER_OF_PURPOSE_NOT_FOUND"), purpose));
            }

            var converter = new ReportConfigFileToTreeViewConverter(configFile);
            return converter.ConvertFromXElementToTreeViewCollection(xmlPurpose, treeNodeCollection);
        }

        /// <summary>
        /// Walks every matching Filter and returns true on the first FileName element, found by its
        /// name without a namespace, whose text equals reportName exactly; if no filter matches,
        /// the loop does nothing and the result is false.
        /// </summary>
        public bool isReportInFilterOfPurpose(string purpose, string reportName)
        {
            var xmlOfPurpose = getFilterOfPurpose(purpose);
            if (xmlOfPurpose == null)
            {
                throw new FormatException(string.Format(m_resourceManager.GetString("ERROR_CONFIG_PURPOSE_NOT_FOUND"), purpose));
            }

            foreach (var fileName in xmlOfPurpose.Descendants("FileName"))
            {
                if(fileName.Value == reportName)
                {
                    return true;
                }
            }
            return false;
        }

        private IEnumerable<XElement> getFilterOfPurpose(string purpose)
        {
            // The query is lazy, so nothing is evaluated until it is enumerated. Every Filter
            // checked must carry an Id attribute, otherwise reading Value throws.
            return configFile.ConfigXml.Root.Element(nameWithNamespace("Filters")).Elements(nameWithNamespace("Filter")).Where(x => x.Attribute("Id").Value == purpose);
        }

        public IEnumerable<ReportConfigInfos> GetSubReportsOfReport(string purpose, string reportName)
        {
            var xmlOfReportName = GetReportXmlOfReportName(purpose, reportName);
            // Null here means no Report in the first matching Filter has the given FileName.
            if (xmlOfReportName == null)
            {
                return null;
            }
            return getSubReportsOfReport(xmlOfReportName);
        }

        public ReportConfigInfos GetSelectedReportConfigInfo(string purpose, string reportName)
        {
            var xmlOfReportName = GetReportXmlOfReportName(purpose, reportName);
            if (xmlOfReportName != null)
            {
                return new ReportConfigInfos(xmlOfReportName);
            }
            return null;
        }

        private XElement GetReportXmlOfReportName(string purpose, string reportName)
        {
            // ToList runs the query once, so the count check and the search below see the same
            // elements.
            var xmlOfPurpose = getFilterOfPurpose(purpose).ToList();
            if (xmlOfPurpose.Count == 0)
            {
                throw new ArgumentException(string.Format(m_resourceManager.GetString("ERROR_CONFIG_FILTER_OF_PURPOSE_NOT_FOUND"), purpose));
            }

            return getReportInFilter(reportName, xmlOfPurpose);
        }

        private IEnumerable<ReportConfigInfos> getSubReportsOfReport(XElement xmlOfReportName)
        {
            var subReportsConfigInfos = new List<ReportConfigInfos>();
            // A report without a SubReports element yields an empty list rather than null.
            if(xmlOfReportName.Element(nameWithNamespace("SubReports")) == null)
            {
                return subReportsConfigInfos;
            }
            // Only direct Report children of SubReports are taken, in document order.
            foreach (var xmlSubReport in xmlOfReportName.Element(nameWithNamespace("SubReports")).Elements(nameWithNamespace("Report")).ToList())
            {
                subReportsConfigInfos.Add(new ReportConfigInfos(xmlSubReport));
            }

            return subReportsConfigInfos;

        }

        private XElement getReportInFilter(string reportName, List<XElement> xmlOfPurpose)
        {
            // Descendants includes Report elements nested under SubReports, so a sub-report's file
            // name also matches; the first match in document order wins. Every Report visited
            // before a match must have a FileName element, otherwise reading Value throws.
            return xmlOfPurpose.FirstOrDefault().Descendants(nameWithNamespace("Report")).Where(r => r.Element(nameWithNamespace("FileName")).Value == reportName).FirstOrDefault();
        }

        private XName nameWithNamespace(string elementName)
        {
            // For example, a root namespace N with "Filters" gives the qualified name {N}Filters.
            return configFile.ConfigXmlNameSpace + elementName;
        }
        #endregion
    }
}
