/*
 * Turns the first Filter element of a purpose into a WinForms tree. It adds one root node, named
 * from NameInUi or "Reports", then recursively adds a node for each visible child filter and a
 * leaf for each report that should be shown. Each leaf carries its ReportConfigInfos in Tag and
 * its description as the tooltip. A filter that lists Professions is shown only when the current
 * profession appears there, compared case-insensitively. Any node left without children is removed
 * bottom-up, and this includes the root, which can leave the collection empty.
 */
using ReportViewerUI.Interfaces;
using ReportViewerUI.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace ReportViewerUI.Configuration
{
    public class ReportConfigFileToTreeViewConverter
    {
        IConfigFile m_configFile = null;
        public ReportConfigFileToTreeViewConverter(IConfigFile configFile)
        {
            m_configFile = configFile;
        }

        public TreeNodeCollection ConvertFromXElementToTreeViewCollection(IEnumerable<XElement> filtersGeneral, TreeNodeCollection tnCollection)
        {
            try
            {
                // Clearing first makes the count check in the populate step always true on this
                // path, so a fresh root node is created on every call.
                tnCollection.Clear();
                vPopulateFilterWithXmlFilters(filtersGeneral, tnCollection);
                return tnCollection;
            }
            catch (Exception)
            {
                throw;
            }
        }
        private TreeNodeCollection vPopulateFilterWithXmlFilters(IEnumerable<XElement> filtersGeneral, TreeNodeCollection tnCollection)
        {

            // Only the first filter is used; an empty sequence throws ArgumentOutOfRangeException
            // here.
            XElement xUrsprung = filtersGeneral.ToList()[0];

            if (tnCollection.Count == 0)
            {
                XElement nameInUi = xUrsprung.Element(nameWithNamespace("NameInUi"));
                string ursprungNodeName = nameInUi == null ? "Reports" : nameInUi.Value;
                tnCollection.Add(new TreeNode(ursprungNodeName));
            }
            
            // The root XML filter's children are attached under the first node, which is the root
            // node created above when the collection was empty.
            vAddTreeNodeRecursive(xUrsprung, tnCollection[0]);
            return tnCollection;
        }

        private void vAddTreeNodeRecursive(XElement parentXml, TreeNode parentTreeNode)
        {
            vAddTreeNodesForFilters(parentXml, parentTreeNode);
            vAddTreeNodesForReports(parentXml, parentTreeNode);
            // Children are processed before this check. For example, if filter A holds only filter
            // B, and B shows no reports, B is removed first, A is then left with zero nodes and is
            // removed as well.
            if (parentTreeNode.Nodes.Count == 0)
            {
                parentTreeNode.Remove();
            }

        }

        private void vAddTreeNodesForFilters(XElement parentXml, TreeNode parentTreeNode)
        {
            var filters = GetChildFilters(parentXml);

            foreach (XElement xmlChild in filters)
            {
                if (!filterIsVisible(xmlChild))
                {
                    continue;
                }

                TreeNode childTreeNode = new TreeNode(sGetNodeNameForFilters(xmlChild));
                // The node is attached before recursing so that the recursion can detach it again
                // if it ends up empty.
                parentTreeNode.Nodes.Add(childTreeNode);
                vAddTreeNodeRecursive(xmlChild, childTreeNode);
            }
        }


        private bool filterIsVisible(XElement xmlChild)
        {
            var professionsOfFilter = xmlChild.Element(nameWithNamespace("Professions"));
            if(professionsOfFilter == null)
            {
                // A filter without a Professions element is visible to every profession.
                return true;  
            }

            var currentProfession = ProfessionService.Profession;
            // An empty Professions element hides the filter, because Any over no elements is
            // false.
            return professionsOfFilter.Elements(nameWithNamespace("Profession")).Any(x => x.Value.ToLower() == currentProfession.ToLower());
        }

        private IEnumerable<XElement> GetChildFilters(XElement xml)
        {
            // Only Filter elements and the ReportViewerConfig root, both in the config namespace,
            // can contribute child filters; any other element yields none.
            if (!boIsValidNode(xml) || xml.Element(nameWithNamespace("Filters")) == null)
            {
                return new List<XElement>();
            }
            // Every child of Filters is taken regardless of its element name, and each one is
            // treated as a filter.
            return xml.Element(nameWithNamespace("Filters")).Elements();
        }

        private bool boIsValidNode(XElement xml)
        {
            return (xml.Name == m_configFile.ConfigXmlNameSpace + "Filter") || (xml.Name == (m_configFile.ConfigXmlNameSpace + "ReportViewerConfig"));
        }

        private string sGetNodeNameForFilters(XElement xmlNode)
        {
            if (xmlNode.Element(nameWithNamespace("NameInUi")) != null)
            {
                return xmlNode.Element(nameWithNamespace("NameInUi")).Value;
            }

            // Naming falls back in order: NameInUi text, then the Id attribute, then an empty
            // string.
            if (xmlNode.Attribute("Id") == null)
            {
                return "";
            }
            return xmlNode.Attribute("Id").Value;
        }

        private void vAddTreeNodesForReports(XElement parentXml, TreeNode parentTreeNode)
        {
            var reports = GetChildReports(parentXml);
            foreach (var xmlChild in reports)
            {
                var reportConfigInfos = getConfigInfosFromXml(xmlChild); 
                // Reports whose ShowReportInUI is false get no node, so they also do not keep
                // their parent filter alive.
                if (!reportConfigInfos.ShowReportInUI)
                {
                    continue;
                }

                var childTreeNode = new TreeNode(reportConfigInfos.NameInUI);
                childTreeNode.Tag = reportConfigInfos;
                childTreeNode.ToolTipText = reportConfigInfos.Description;
                parentTreeNode.Nodes.Add(childTreeNode);
            }
        }

        private IEnumerable<XElement> GetChildReports(XElement xml)
        {
            if (xml.Element(nameWithNamespace("Reports")) == null)
            {
                return new List<XElement>();
            }
            // Every child of Reports is taken regardless of its element name.
            return xml.Element(nameWithNamespace("Reports")).Elements();
        }

        private string sGetReportName(XElement reportXml)
        {
            // Returns null when the report has no NameInUi element.
            if (reportXml.Element(nameWithNamespace("NameInUi")) == null)
            {
                return null;
            }
            return (reportXml.Element(nameWithNamespace("NameInUi")).Value);
        }

        private ReportConfigInfos getConfigInfosFromXml(XElement reportXml)
        {
            // Elements that are missing leave the matching properties at whatever the
            // ReportConfigInfos constructor set.
            var reportConfigInfos = new ReportConfigInfos();
            if (reportXml.Element(nameWithNamespace("Description")) != null)
            {
                reportConfigInfos.Description = reportXml.Element(nameWithNamespace("Description")).Value;
            }
            if (reportXml.Element(nameWithNamespace("FileName")) != null)
            {
                reportConfigInfos.FileName = reportXml.Element(nameWithNamespace("FileName")).Value;

            }
            if (reportXml.Element(nameWithNamespace("NameInUi")) != null)
            {
                reportConfigInfos.NameInUI = reportXml.Element(nameWithNamespace("NameInUi")).Value;
            }
            if (reportXml.Element(nameWithNamespace("SubReports")) != null)
            {
                reportConfigInfos.SubReports = new List<ReportConfigInfos>();
                // Each child of SubReports is converted recursively, so sub-reports nested at any
                // depth become nested SubReports lists.
                foreach (var subReportXml in reportXml.Element(nameWithNamespace("SubReports")).Elements())
                {
                    reportConfigInfos.SubReports.Add(getConfigInfosFromXml(subReportXml));
                }
            }

            return reportConfigInfos;
        }

        private XName nameWithNamespace(string elementName) 
        {
            return m_configFile.ConfigXmlNameSpace + elementName;
        }
    }
}
