/*
 * Loads configuration XML and exposes the document, its namespace and a loaded flag.
 */
using System.Xml.Linq;

namespace ReportViewerUI.Interfaces {
    public interface IConfigFile {
        bool IsLoaded { get; }

        XDocument ConfigXml { get; }

        XNamespace ConfigXmlNameSpace { get; }

        void Load();
    }
}
