/*
 * Contract for mapping a string id to its localized text.
 */
namespace LocalizationClr
{
	public interface ILocalizationWrapper
	{
		string Localize(string stringId);
	}
}
