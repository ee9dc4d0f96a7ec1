/*
 * Declares what the module needs from a classifier dialog: showing it modal or modeless with an
 * owner, choosing the mapping with levels and a definition to update, passing a source definition,
 * and holding a callback.
 */
using System.Windows.Forms;
using weldavik.bridge.definition;
using weldavik.bridge;
using weldavik.bridge.classification;
using weldavik.bridge.cmc;
using weldavik.bridge.cache;
using Definition.Entities;
using Level = weldavik.bridge.cache.Level;

namespace CommonClassification.UI
{
    public interface IClassifierUI
    {
        DialogResult ShowDialog();
        void Show(IWin32Window owner);
        string m_sClassificationMappingName { get; set; }
        void vSetClassificationMapper(string sClassificationMappingId, string sClassificationFilterMappingId, Level level, Level outputLevel = Level.LEVEL_INSTALLATION, string sDefinitionToUpdate = "");
        void vSetSourceDefinition(Definition.Entities.DefinitionAdmin sourceDefinition);
        CommonClassificationCallback uiCallback { get; set; }
    }
}
