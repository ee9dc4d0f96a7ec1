/*
 * Reads the configuration XML and its schema into strings as soon as it is constructed. Load then
 * parses the configuration and validates it against the schema. ConfigXml is set before validation
 * runs, so a document that fails validation is still held and IsLoaded reports true even though
 * Load threw.
 */
using ReportViewerUI.Exceptions;
using ReportViewerUI.Interfaces;
using System.IO;
using System.Xml.Linq;
using System.Xml.Schema;

namespace ReportViewerUI.Configuration
{
    public class ConfigFile : IConfigFile
    {
        private string m_configFileText;
        private string m_schemaFileText;

        public XDocument ConfigXml { get; private set; }

        public XNamespace ConfigXmlNameSpace
        {
            get
            {
                // Throws if read before Load, because ConfigXml is still null then.
                return ConfigXml.Root.Name.Namespace;
            }
        }

        public bool IsLoaded
        {
            get
            {
                return ConfigXml != null;
            }
        }

        public ConfigFile(Stream configFileStream, Stream schemaFileStream)
        {
            var configReader = new StreamReader(configFileStream);
            m_configFileText = configReader.ReadToEnd();

            var schemaReader = new StreamReader(schemaFileStream);
            m_schemaFileText = schemaReader.ReadToEnd();
        }

        public void Load()
        {
            ConfigXml = XDocument.Parse(m_configFileText);
            ValidateXml();
        }

        private bool ValidateXml()
        {
            var schemaSet = new XmlSchemaSet();
            schemaSet.Add("http://schema.vendor.example/schemas/crystalReport/", System.Xml.XmlReader.Create(new StringReader(m_schemaFileText)));

            // The handler throws on the first validation event, warnings included. Load therefore
            // fails with a ConfigValidationException at that point, and the true result is
            // returned only when no event fires.
            ConfigXml.Validate(schemaSet, (o, e) =>
            {
                throw new ConfigValidationException(e.Message);
            });

            return true;
        }
    }
}
