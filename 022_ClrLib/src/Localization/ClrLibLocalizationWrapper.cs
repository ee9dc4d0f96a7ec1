using LocalizationClr;
using System.IO;

namespace ClrLib.Localization
{
    public class ClrLibLocalizationWrapper : ILocalizationWrapper
    {
        private readonly ILocalizationWrapper m_localization;

        /// <summary>
        /// Wrapper needed because of an bad usage of LocalizationWrapper in previous WELDAVIK-Releases.
        /// </summary>
        /// <param name="installDirectory">Where WELDAVIK is or local debug directory.</param>
        public ClrLibLocalizationWrapper(string installDirectory)
        {
            // Texts are read from Resources\Localization\ClrLib.localize below the given
            // directory. installDirectory must not be null.
            m_localization = new LocalizationWrapper(Path.Combine(installDirectory, "Resources", "Localization", "ClrLib.localize"));
        }

        public string Localize(string stringId)
        {
            return m_localization.Localize(stringId);
        }
    }
}
