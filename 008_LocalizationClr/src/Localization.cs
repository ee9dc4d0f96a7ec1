/*
 * XML-serializable model: each entry carries its id as an attribute and its text as element
 * content.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LocalizationClr {
    public class Entry {
        [XmlAttribute]
        public string Id { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    public class Localization {
        public List<Entry> Entries { get; set; }
    }
}
