/*
 * Keeps a many-to-many mapping between source item ids and classification item ids, read from and
 * written to an XML file named after the mapping in the mapping's folder. Two dictionaries index
 * the same pairs in both directions, and every add, set, remove and clear method writes to both.
 * The ClassificationMapping object holds the header: definition ids, roots, layout type, filter
 * and whether several sources or classifications are allowed. It only gets its entry list when
 * vSave flattens the forward index. vSetMapping rebuilds both indexes from a mapping's entries,
 * which is how vLoad and GetEmptyCopy fill an instance.
 */
using Definition.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using XmlClr;

namespace CommonClassification.Entities
{
    public class ClassificationMappingAdmin : IAdmin<ClassificationMappingAdmin>
    {
        public string m_sClassificationName { get; set; }
        public string m_sClassificationPath { get; set; }

        /// <summary>
        /// Forward index from source item id to its linked classification item ids. The remove
        /// methods drop a key once its list empties. The reverse dictionary below holds the same
        /// pairs keyed by classification id.
        /// </summary>
        private Dictionary<string, List<string>> m_mapSourceToClassification = new Dictionary<string, List<string>>();
        private Dictionary<string, List<string>> m_mapClassificationToSource = new Dictionary<string, List<string>>();
        /// <summary>
        /// Header and serialized form of the mapping; its Entries are refreshed only by vSave.
        /// </summary>
        private ClassificationMapping m_mapping;

        public ClassificationMappingAdmin() { } // Only for C# Dispatcher

        /// <summary>
        /// Wraps an existing mapping without building the indexes, so lookups find no pairs until
        /// vSetMapping is called with it.
        /// </summary>
        public ClassificationMappingAdmin(ClassificationMapping mapping)
        {
            m_mapping = mapping;
            m_sClassificationName = mapping.Id;
        }

        /// <summary>
        /// Loads at once; the name is also the file name without its .xml extension.
        /// </summary>
        public ClassificationMappingAdmin(string sName, string sPath)
        {
            m_sClassificationName = sName;
            m_sClassificationPath = sPath;

            vLoad();
        }

        /// <summary>
        /// Creates a new in-memory mapping without loading a file.
        /// </summary>
        public ClassificationMappingAdmin(string sName, string sPath, string sSourceDefinitionId, string sClassDefinitionId, bool boMultipleSource, bool boMultipleClassification)
        {
            m_sClassificationName = sName;
            m_sClassificationPath = sPath;

            m_mapping = new ClassificationMapping();
            m_mapping.SourceId = sSourceDefinitionId;
            m_mapping.ClassificationId = sClassDefinitionId;
            m_mapping.MultipleSource = boMultipleSource;
            m_mapping.MultipleClassification = boMultipleClassification;
        }

        public void vLoad()
        {
            XmlHelper xmlHelper = new XmlHelper();

            // When the folder does not exist nothing is read, the indexes stay empty and the
            // header stays unset.
            if (Directory.Exists(m_sClassificationPath))
            {
                // Folder F and name N read F\N.xml, then both indexes are rebuilt from its
                // entries.
                m_mapping = xmlHelper.Deserialize<ClassificationMapping>(Path.Combine(m_sClassificationPath, m_sClassificationName + ".xml"), true);
                vSetMapping(m_mapping);
            }
        }

        /// <summary>
        /// Writes one entry per pair taken from the forward index only, so a pair added twice is
        /// written twice.
        /// </summary>
        public void vSave()
        {
            XmlHelper xmlHelper = new XmlHelper();
            List<ClassificationMappingEntry> entries = new List<ClassificationMappingEntry>();
            foreach (string sSourceItemId in m_mapSourceToClassification.Keys)
            {
                foreach (string sClassificationItemId in m_mapSourceToClassification[sSourceItemId])
                {
                    entries.Add(new ClassificationMappingEntry { SourceItemId = sSourceItemId, ClassificationItemId = sClassificationItemId });
                }
            }

            // Replaces whatever entries the header held since loading, so the file reflects the
            // current indexes.
            m_mapping.Entries = entries.ToArray();
            // Lets a mapping whose folder does not exist yet be written; CreateDirectory does
            // nothing when the folder is already there.
            Directory.CreateDirectory(m_sClassificationPath);
            xmlHelper.Serialize<ClassificationMapping>(Path.Combine(m_sClassificationPath, m_sClassificationName + ".xml"), m_mapping);
        }

        /// <summary>
        /// Adopts the given header and rebuilds both indexes from its entries, discarding the pairs
        /// held before. Example: entries (A,X), (A,Y), (B,X) give forward A→[X,Y], B→[X] and
        /// reverse X→[A,B], Y→[A]. Null entries leave both indexes empty.
        /// </summary>
        public void vSetMapping(ClassificationMapping mapping)
        {
            m_mapping = mapping;

            if (m_mapSourceToClassification.Count > 0)
                m_mapSourceToClassification.Clear();

            if (m_mapClassificationToSource.Count > 0)
                m_mapClassificationToSource.Clear();

            if (m_mapping.Entries != null)
            {
                foreach (ClassificationMappingEntry entry in m_mapping.Entries)
                {
                    if (!m_mapSourceToClassification.ContainsKey(entry.SourceItemId))
                    {
                        m_mapSourceToClassification[entry.SourceItemId] = new List<string>();
                    }

                    if (!m_mapClassificationToSource.ContainsKey(entry.ClassificationItemId))
                    {
                        m_mapClassificationToSource[entry.ClassificationItemId] = new List<string>();
                    }

                    m_mapSourceToClassification[entry.SourceItemId].Add(entry.ClassificationItemId);
                    m_mapClassificationToSource[entry.ClassificationItemId].Add(entry.SourceItemId);
                }
            }
        }

        /// <summary>
        /// Setting the id changes both the file name used by vLoad and vSave and the header Id, so
        /// the header must exist first.
        /// </summary>
        public string sId
        {
            get
            {
                return m_sClassificationName;
            }

            set
            {
                m_sClassificationName = value;
                m_mapping.Id = value;
            }
        }

        public string sPath
        {
            get
            {
                return m_sClassificationPath;
            }

            set
            {
                m_sClassificationPath = value;
            }
        }

        /// <summary>
        /// Creates a copy that holds only the header data of the mapping, without entries.
        /// </summary>
        /// <returns></returns>
        public ClassificationMappingAdmin GetEmptyCopy()
        {
            // The copy gets the name and a new header with the same settings but no entries, so
            // its indexes start empty. It has no folder path until sPath is set.
            ClassificationMappingAdmin copy = new ClassificationMappingAdmin { m_sClassificationName = m_sClassificationName };
            ClassificationMapping mapping = new ClassificationMapping();
            mapping.Id = m_mapping.Id;
            mapping.SourceId = m_mapping.SourceId;
            mapping.ClassificationId = m_mapping.ClassificationId;
            mapping.SourceRoot = m_mapping.SourceRoot;
            mapping.ClassificationRoot = m_mapping.ClassificationRoot;
            mapping.MultipleSource = m_mapping.MultipleSource;
            mapping.MultipleClassification = m_mapping.MultipleClassification;
            mapping.LayoutType = m_mapping.LayoutType;
            mapping.ClassificationFilter = m_mapping.ClassificationFilter;
            copy.vSetMapping(mapping);

            return copy;
        }

        public string sGetLayoutType()
        {
            return m_mapping.LayoutType;
        }

        public string sGetClassificationFilter()
        {
            return m_mapping.ClassificationFilter;
        }

        public string sGetSourceRoot()
        {
            return m_mapping.SourceRoot;
        }

        public string sGetClassificationRoot()
        {
            return m_mapping.ClassificationRoot;
        }

        public string GetClassificationDefinitionId()
        {
            return m_mapping.ClassificationId;
        }

        public string GetSourceDefinitionId()
        {
            return m_mapping.SourceId;
        }

        /// <summary>
        /// Creates lists on first use. It checks neither the multiple flags nor existing pairs, so
        /// the same pair added twice is stored twice.
        /// </summary>
        public void vAddMapping(string sSourceId, string sClassificationId)
        {
            if (!m_mapSourceToClassification.ContainsKey(sSourceId))
            {
                m_mapSourceToClassification[sSourceId] = new List<string>();
            }

            if (!m_mapClassificationToSource.ContainsKey(sClassificationId))
            {
                m_mapClassificationToSource[sClassificationId] = new List<string>();
            }

            m_mapSourceToClassification[sSourceId].Add(sClassificationId);
            m_mapClassificationToSource[sClassificationId].Add(sSourceId);
        }

        /// <summary>
        /// Allowed only when both multiple flags are off. It replaces the source's list and the
        /// classification's list with just this pair: with A→[X] stored, setting (A,Y) gives A→[Y]
        /// and Y→[A].
        /// </summary>
        public void vSetMapping(string sSourceId, string sClassificationId)
        {
            if (m_mapping.MultipleClassification || m_mapping.MultipleSource)
            {
                throw new Exception("Not allowed to set mapping. Use add for this type instead");
            }

            m_mapSourceToClassification[sSourceId] = new List<string>();
            m_mapClassificationToSource[sClassificationId] = new List<string>();
            m_mapSourceToClassification[sSourceId].Add(sClassificationId);
            m_mapClassificationToSource[sClassificationId].Add(sSourceId);
        }

        /// <summary>
        /// True only when the source key exists and its list holds an item equal to the
        /// classification id.
        /// </summary>
        public bool boHasMapping(string sSourceItemId, string sClassificationItemId)
        {
            return m_mapSourceToClassification.ContainsKey(sSourceItemId) && m_mapSourceToClassification[sSourceItemId].Find((string item) => { return item == sClassificationItemId; }) != null;
        }

        /// <summary>
        /// Removes one pair from both sides and drops any key whose list becomes empty. A pair that
        /// is not stored leaves the indexes unchanged.
        /// </summary>
        public void vRemoveMapping(string sSourceId, string sClassificationId)
        {
            if (m_mapSourceToClassification.ContainsKey(sSourceId))
            {
                m_mapSourceToClassification[sSourceId].Remove(sClassificationId);
                if (m_mapSourceToClassification[sSourceId].Count == 0)
                {
                    m_mapSourceToClassification.Remove(sSourceId);
                }
            }

            if (m_mapClassificationToSource.ContainsKey(sClassificationId))
            {
                m_mapClassificationToSource[sClassificationId].Remove(sSourceId);
                if (m_mapClassificationToSource[sClassificationId].Count == 0)
                {
                    m_mapClassificationToSource.Remove(sClassificationId);
                }
            }
        }

        /// <summary>
        /// Unlinks the source from each of its classifications; a classification left without a
        /// source is dropped, so an absent key means unmapped.
        /// </summary>
        public void vRemoveFromSource(string sSourceItemId)
        {
            if (m_mapSourceToClassification.ContainsKey(sSourceItemId))
            {
                foreach (string sClassificationItemId in m_mapSourceToClassification[sSourceItemId])
                {
                    m_mapClassificationToSource[sClassificationItemId].Remove(sSourceItemId);
                    if (m_mapClassificationToSource[sClassificationItemId].Count == 0)
                        m_mapClassificationToSource.Remove(sClassificationItemId);
                }
                m_mapSourceToClassification.Remove(sSourceItemId);
            }
        }

        /// <summary>
        /// Mirror of vRemoveFromSource.
        /// </summary>
        public void vRemoveFromClassified(string sClassificationItemId)
        {
            if (m_mapClassificationToSource.ContainsKey(sClassificationItemId))
            {
                foreach (string sSourceItemId in m_mapClassificationToSource[sClassificationItemId])
                {
                    m_mapSourceToClassification[sSourceItemId].Remove(sClassificationItemId);
                    if (m_mapSourceToClassification[sSourceItemId].Count == 0)
                        m_mapSourceToClassification.Remove(sSourceItemId);
                }
                m_mapClassificationToSource.Remove(sClassificationItemId);
            }
        }

        /// <summary>
        /// Single-classification lookup. It throws when several classifications are allowed;
        /// otherwise it returns the first linked id, or null when the source has none.
        /// </summary>
        public string GetClassifiedId(string sSourceId)
        {
            if (m_mapping.MultipleClassification)
            {
                throw new Exception("Use GetClassifiedIds() when classification has multiple classification");
            }
            if (m_mapSourceToClassification.ContainsKey(sSourceId) && m_mapSourceToClassification[sSourceId].Count > 0)
            {
                return m_mapSourceToClassification[sSourceId][0];
            }
            return null;
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so a caller changing it changes the index.
        /// Returns null when the source has no links.
        /// </summary>
        public List<string> GetClassifiedIds(string sSourceId)
        {
            if (m_mapSourceToClassification.ContainsKey(sSourceId))
            {
                return m_mapSourceToClassification[sSourceId];
            }
            return null;
        }

        /// <summary>
        /// Lists keys of the reverse index.
        /// </summary>
        public List<string> GetClassifiedIds()
        {
            List<string> classifiedIds = new List<string>();
            foreach(string sClassifiedId in m_mapClassificationToSource.Keys)
            {
                classifiedIds.Add(sClassifiedId);
            }
            return classifiedIds;
        }

        /// <summary>
        /// Mirror of GetClassifiedId for the reverse index, guarded by the multiple-source flag
        /// instead.
        /// </summary>
        public string GetSourceId(string sClassId)
        {
            if (m_mapping.MultipleSource)
            {
                throw new Exception("Use GetSourceIds() when classification has multiple sources");
            }
            if (m_mapClassificationToSource.ContainsKey(sClassId) && m_mapClassificationToSource[sClassId].Count > 0)
            {
                return m_mapClassificationToSource[sClassId][0];
            }
            return null;
        }

        public List<string> GetSourceIds(string sClassId)
        {
            if (m_mapClassificationToSource.ContainsKey(sClassId))
            {
                return m_mapClassificationToSource[sClassId];
            }
            return null;
        }

        /// <summary>
        /// Empties both indexes but keeps the header; the file changes only on the next vSave.
        /// </summary>
        public void vClearMappings()
        {
            m_mapSourceToClassification.Clear();
            m_mapClassificationToSource.Clear();
        }
    }
}
