/*
 * Public localizer that builds an implementation from the given file at construction and forwards
 * every lookup to it.
 */
#pragma warning disable CS1591

namespace LocalizationClr
{
	public class LocalizationWrapper : ILocalizationWrapper
	{
		public LocalizationWrapper(string localizationFile)
		{
			m_localization = new LocalizationWrapperImpl(localizationFile);
		}

		public string Localize(string stringId) => m_localization.Localize(stringId);

		private readonly ILocalizationWrapper m_localization;
	}
}
