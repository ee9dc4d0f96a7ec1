/*
 * Lists what a host supplies to App_Interface: identity strings, feature flags, and view, zoom,
 * snapshot and selection calls. Setting App_Interface.Callback copies every Has flag and the tool
 * tip once into static fields.
 */
namespace BCF_Manager
{
    /// <summary>
    /// Interface for Basic App Interface to call add-in methods
    /// </summary>
    public interface IWeldavikAppInterfaceCallback
    {
        string Token { get; }
        /// <summary>
        /// Also returned as the application client id.
        /// </summary>
        string RegistryValuePrefix { get; }
        /// <summary>
        /// App_Interface appends a directory separator to this path.
        /// </summary>
        string LanguageFilesPath { get; }
        string ApplicationName { get; }
        bool HasModel { get; }

        bool HasButtonBoundingBox { get; }
        bool HasButtonQuickZoom { get; }
        bool HasButtonToggleColor { get; }
        bool HasButtonImportIssues { get; }
        string ImportIssuesToolTip { get; }
        bool HasButtonMinMax { get; }
        bool HasComponentsInViewpointOptionVisible { get; }
        bool HasComponentsInViewpointOptionSelected { get; }
        bool HasSaveSelectionAsSelectedComponentsOption { get; }

        void Initialize(string token, string registryValuePrefix, string languageFilesPath, string applicationName);
        /// <summary>
        /// App_Interface turns exceptions from this, SetView3D and SelectComponent into false.
        /// </summary>
        bool CreateSnapshot(string snapshotPath);
        bool IsItOkToSetView(ref string message, ref bool is2D, bool resetView=false);
        void SetView2D(ViewPoint viewpoint, Settings settings);
        bool SetView3D(ViewPoint viewpoint, Settings settings);
        /// <summary>
        /// App_Interface shows a zoom error message when this or ZoomTo3D throws.
        /// </summary>
        void ZoomTo2D(ViewPoint viewpoint, Settings settings);
        void ZoomTo3D(ViewPoint viewpoint, Settings settings,bool fullZoom, bool controlKeyPressed = false);
        bool IsComponentCacheCreated(ViewPoint viewpoint);
        bool SelectComponent(string ifcGuid);
        /// <summary>
        /// Exceptions become an empty string in App_Interface.
        /// </summary>
        string GetComponentIfcType(string ifcGuid);

        // Additional buttons
        void SetBoundingBox();
        void ImportIssues();
    }
}
