/*
 * Loads a localization XML file once at construction and answers lookups by id from the in-memory
 * entry list. The file name without its extension becomes a prefix that marks strings with no
 * entry.
 */
using System.IO;
using System.Linq;
using System.Collections.Generic;
using XmlClr;

namespace LocalizationClr {

    public class LocalizationWrapperImpl : ILocalizationWrapper
    {
        public LocalizationWrapperImpl(string localizationFile) {
            m_prefix = Path.GetFileNameWithoutExtension(localizationFile);

            // A missing or unreadable file yields an empty entry list, so every lookup returns the
            // prefixed fallback.
            if(File.Exists(localizationFile)) {
                m_localization = new XmlHelper().Deserialize<Localization>(localizationFile, true) ?? new Localization() { Entries = new List<Entry>() };
            }
            else {
                m_localization = new Localization() {
                    Entries = new List<Entry>()
                };
            }
            
		}

        public string Localize(string stringId) {
            // Comparison is ordinal and case-sensitive, and a duplicate id makes SingleOrDefault
            // throw instead of choosing one.
            var entry = m_localization.Entries.SingleOrDefault(en => en.Id.Equals(stringId));

            // For example, file "Strings.de.xml" and missing id "Ok" give "Strings.de - Ok".
            if(entry == null)
                return m_prefix + " - " + stringId;

            return entry.Value;
        }

        private readonly Localization m_localization;
        private readonly string m_prefix;
    }
}
