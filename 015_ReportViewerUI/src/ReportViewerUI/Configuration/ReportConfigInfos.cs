/*
 * Holds one report entry from the configuration: its file, display name, description and nested
 * subreports. The XML constructor reads child elements in the report element's own namespace. It
 * builds subreports recursively from every child of a SubReports element, so a configuration tree
 * becomes a tree of these objects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ReportViewerUI.Configuration {
    public class ReportConfigInfos {
        public string Description {
            get;
            set;
        }

        public string FileName {
            get;
            set;
        }

        public string NameInUI {
            get;
            set;
        }

        public List<ReportConfigInfos> SubReports {
            get;
            set;
        }

        public bool ShowReportInUI {
            get {
                // A null NameInUI differs from the marker, so such an entry still counts as shown.
                return NameInUI != IGNORESTRING;
            }
        }

        public override string ToString() {
            return NameInUI;
        }

        /// <summary>
        /// A child with the same local name in another namespace is not found; a missing element
        /// gives an empty string, not null.
        /// </summary>
        private string GetNodeValue(XElement reportXml, string nodeName) {
            var element = reportXml.Element(reportXml.Name.Namespace + nodeName);
            if (element != null) {
                return element.Value;
            }

            return string.Empty;
        }

        private List<ReportConfigInfos> GetSubReports(XElement reportXml) {
            var element = reportXml.Element(reportXml.Name.Namespace + "SubReports");

            if (element == null) {
                return new List<ReportConfigInfos>();
            }

            return element.Elements().Select(subReportXml => new ReportConfigInfos(subReportXml)).ToList();
        }
        private const string IGNORESTRING = "$#DEL#";

        /// <summary>
        /// Leaves SubReports null, as the three-argument constructor does too.
        /// </summary>
        public ReportConfigInfos() {
        }

        public ReportConfigInfos(string fileName, string nameInUi, string description) {
            FileName = fileName;
            NameInUI = nameInUi;
            Description = description;
        }

        public ReportConfigInfos(XElement reportXml) {
            Description = GetNodeValue(reportXml, "Description");
            FileName = GetNodeValue(reportXml, "FileName");
            NameInUI = GetNodeValue(reportXml, "NameInUi");
            SubReports = GetSubReports(reportXml);
        }
    }
}
