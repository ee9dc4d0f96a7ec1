/*
 * Exposes one shared configuration service through its Config property.
 */
namespace ReportViewerUI.Configuration {
    public interface IConfigFileSingleton {
        IConfigService Config { get; }
    }
}
