/*
 * Turns a string id into its localized text.
 */
namespace ReportViewerUI.Services
{
    public interface ILocalizationWrapper{
        string Localize(string stringId);
    }
}
