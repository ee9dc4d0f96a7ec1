/*
 * Adapts an ILocalization service to ILocalizationWrapper by looking up every string id under the
 * fixed "CommonClassification" section name.
 */
using weldavik.bridge;
using LocalizationClr;

namespace CommonClassification.Util
{
    public class ClassificationLocalization : ILocalizationWrapper
    {
        private readonly ILocalization m_localization;

        public ClassificationLocalization(ILocalization localization)
        {
            m_localization = localization;
        }

        public string Localize(string stringId)
        {
            return m_localization.localize("CommonClassification", stringId);
        }
    }
}
