/*
 * Supplies a list of custom report files and a prefix string.
 */
using System.Collections.Generic;

namespace ReportViewerUI.Services {
    internal interface ICustomReportsProvider {
        List<string> GetCustomFiles();

        string GetPrefix();
    }
}
