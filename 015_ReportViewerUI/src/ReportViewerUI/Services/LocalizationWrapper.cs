/*
 * Loads an XML list of id and text entries from a resource file, and returns the text for an id.
 * The constructor requires the file to exist and reads it once. Localize then searches the loaded
 * entries, and when an id is missing it returns a marker string built from the file name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace ReportViewerUI.Services
{
    public class Entry
    {
        [XmlAttribute]
        public string Id { get; set; }
        [XmlText]
        public string Value { get; set; }
    }

    public class Localization
    {
        public List<Entry> Entries { get; set; }
    }

    public class LocalizationWrapper : ILocalizationWrapper
    {
        private readonly Localization m_localization;
        private readonly string m_prefix;

        public LocalizationWrapper(string resourcesFilePath)
        {
            if (!System.IO.File.Exists(resourcesFilePath))
            {
                throw new FileNotFoundException("ResourceFile not found.", resourcesFilePath);
            }

            m_prefix = System.IO.Path.GetFileNameWithoutExtension(resourcesFilePath);
            // A file that fails to parse leaves an empty entry list, so every lookup falls back
            // instead of throwing.
            m_localization = Deserialize<Localization>(resourcesFilePath) ?? new Localization { Entries = new List<Entry>() };
        }

        public string Localize(string stringId)
        {
            if (string.IsNullOrEmpty(stringId))
            {
                return string.Empty;
            }

            // SingleOrDefault throws when two entries share the id.
            var entry = m_localization.Entries.SingleOrDefault(en => en.Id.Equals(stringId));

            if (entry == null)
            {
                // For a file Reports.xml and the id Title, this returns "Reports - Title".
                return m_prefix + " - " + stringId;
            }

            return entry.Value;
        }

        private T Deserialize<T>(string pathToXml)
        {
            T t = default(T);
            Stream stream = null;
            try
            {
                stream = new FileStream(pathToXml, FileMode.Open, FileAccess.Read);
                t = (T)XmlSerializer.FromTypes(new[] { typeof(T) })[0].Deserialize(stream);
            }
            catch (Exception e)
            {
                // Any failure to open or parse the file is printed to the console, and default(T)
                // is returned.
                Console.Out.WriteLine(e.ToString());
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
            return t;
        }
    }
}
