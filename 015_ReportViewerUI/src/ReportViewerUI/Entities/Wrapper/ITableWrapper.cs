/*
 * Exposes a report table's name and location.
 */
namespace ReportViewerUI.Entities.Wrapper {
    public interface ITableWrapper {
        string Location { get; }

        string Name { get; }
    }
}
