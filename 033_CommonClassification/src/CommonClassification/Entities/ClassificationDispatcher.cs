/*
 * Sets up the dispatcher for classification mappings by giving DispatcherBase the system, user and
 * project roots and the folder name "Classification". It also keeps a DefinitionDispatcher built
 * on the same three roots, which callers reach through GetDefinition.
 */
using Definition.Entities;
using weldavik.bridge.cache;
using weldavik.bridge.cmc;
using System;
using Level = weldavik.bridge.cache.Level;

namespace CommonClassification.Entities
{
    public class ClassificationDispatcher : DispatcherBase<ClassificationMappingAdmin>, IClassificationDispatcher
    {
        DefinitionDispatcher m_definitions;

        public ClassificationDispatcher(string sSysPath, string sUserPath, string sProjectPath)
            : base(sSysPath, sUserPath, sProjectPath, "Classification")
        {
            m_definitions = new DefinitionDispatcher(sSysPath, sUserPath, sProjectPath);
        }

        protected override string sSubFolder()
        {
            return "Classification";
        }

        public DefinitionDispatcher GetDefinition()
        {
            return m_definitions;
        }

        /// <summary>
        /// Converts a cache level to the matching definition level. Any level other than product,
        /// installation or complete throws.
        /// </summary>
        public static Definition.Entities.Level getBaseLevel(Level level)
        {
            switch (level)
            {
                case Level.LEVEL_PRODUCT: return Definition.Entities.Level.Product;
                case Level.LEVEL_INSTALLATION: return Definition.Entities.Level.Installation;
                case Level.LEVEL_COMPLETE: return Definition.Entities.Level.Complete;
                default: throw new Exception("Illegal level");
            }
        }
    }
}
