/*
 * Looks up localized strings and fills in a control's texts.
 */
using System.Windows.Forms;

namespace ReportViewerUI.Services {
    public interface ILocalizationService {
        string GetString(string stringName);

        void PopulateControlTexts(Control control);
    }
}
