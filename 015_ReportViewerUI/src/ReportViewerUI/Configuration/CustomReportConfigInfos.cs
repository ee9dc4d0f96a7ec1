/*
 * Plain data pairing a report file path with its display name.
 */
namespace ReportViewerUI.Configuration
{
    public class CustomReportConfigInfos
    {
        public string FilePath { get; set; }
        public string NameInUI { get; set; }
    }
}
