/*
 * Ties a ClassificationDefinition to its XML file, named by the folder path and the id plus
 * ".xml". vLoad reads the file through XmlHelper.Deserialize, and vSave creates the folder and
 * writes the file back. The in-memory constructor takes the definition's id but no path, so sPath
 * must be set before vLoad or vSave.
 */
using System.IO;
using XmlClr;

namespace Definition.Entities
{
    /// <summary>
    /// One definition file: &lt;m_sDefinitionPath&gt;/&lt;m_sDefinitionId&gt;.xml.
    /// </summary>
    public class DefinitionAdmin : IAdmin<DefinitionAdmin>
    {
        public ClassificationDefinition m_definition;
        public string m_sDefinitionId { get; set; }
        public string m_sDefinitionPath { get; set; }

        public DefinitionAdmin(ClassificationDefinition definition)
        {
            m_definition = definition;
            m_sDefinitionId = definition.Id;
        }

        /// <summary>
        /// Reads the file; one that is missing or not a definition leaves m_definition null.
        /// </summary>
        public DefinitionAdmin(string sId, string sPath)
        {
            m_sDefinitionId = sId;
            m_sDefinitionPath = sPath;
            vLoad();
        }

        public string sId
        {
            get { return m_sDefinitionId; }
            set
            {
                m_sDefinitionId = value;
                // Also renames the wrapped definition, so the saved XML carries the same id as its
                // file name; m_definition must not be null here.
                m_definition.Id = value;
            }
        }

        public string sPath
        {
            get { return m_sDefinitionPath; }
            set { m_sDefinitionPath = value; }
        }

        public void vLoad()
        {
            m_definition = new XmlHelper().Deserialize<ClassificationDefinition>(Path.Combine(m_sDefinitionPath, m_sDefinitionId + ".xml"), true);
        }

        public void vSave()
        {
            Directory.CreateDirectory(m_sDefinitionPath);
            new XmlHelper().Serialize(Path.Combine(m_sDefinitionPath, m_sDefinitionId + ".xml"), m_definition);
        }

        public DefinitionAdmin GetEmptyCopy()
        {
            // Copies only the id and name; the copy's Entries and path stay null.
            return new DefinitionAdmin(new ClassificationDefinition { Id = m_definition.Id, Name = m_definition.Name });
        }
    }
}
