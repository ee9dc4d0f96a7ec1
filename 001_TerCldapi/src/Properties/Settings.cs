/*
 * Exposes typed settings through ApplicationSettingsBase: each property reads or writes the
 * indexer entry under its own name. When no stored value exists, the attribute's default text is
 * converted to the property type. The application-scoped settings have only getters and come from
 * the application configuration. The user-scoped settings have setters, and their changes outlast
 * the process only when Save is called on the instance. All callers share the one instance in
 * Default.
 */
namespace TerCldapi.Properties
{
    /// <summary>
    /// The module's settings: application-scoped tuning of the sync (read only) and the user's
    /// last filter choices in the files overview dialog (saved per user).
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized marks this instance for synchronized property access and returns that same
        /// instance, so the cast back to Settings holds.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Read as bool; the default text True converts to true. The indexer key must match a
        /// declared property name, or the lookup throws at run time.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool enableImportExportSyncing
        {
            get { return (bool)this["enableImportExportSyncing"]; }
        }

        /// <summary>
        /// Default 3. The indexer returns a boxed object, so the cast to int depends on the stored
        /// value having the property's type, which the settings base converts to.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int maxDownloadAttempts
        {
            get { return (int)this["maxDownloadAttempts"]; }
        }

        /// <summary>
        /// Default 2 for background and 4 for foreground down-sync threads. Neither is
        /// range-checked here, so a configured zero or negative number passes through unchanged.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int downSyncThreadsBackground
        {
            get { return (int)this["downSyncThreadsBackground"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public int downSyncThreadsForeground
        {
            get { return (int)this["downSyncThreadsForeground"]; }
        }

        /// <summary>
        /// Default 4, read the same way as the download thread counts above.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public int uploadThreads
        {
            get { return (int)this["uploadThreads"]; }
        }

        /// <summary>
        /// Default 50. Like the other application-scoped values it has no setter, so changing it
        /// takes an edit of the configuration.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int autosyncMaxDownloadMegaBytesPerBackgroundIteration
        {
            get { return (int)this["autosyncMaxDownloadMegaBytesPerBackgroundIteration"]; }
        }

        /// <summary>
        /// TimeSpan defaults use the hh:mm:ss form: 00:05:00 converts to five minutes, 00:01:00
        /// below to one minute, and 00:00:01 to one second.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:05:00")]
        public global::System.TimeSpan updateRemoteProjectCooldown
        {
            get { return (global::System.TimeSpan)this["updateRemoteProjectCooldown"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:01:00")]
        public global::System.TimeSpan patchJobMaxWaitingTimeBase
        {
            get { return (global::System.TimeSpan)this["patchJobMaxWaitingTimeBase"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:00:01")]
        public global::System.TimeSpan patchJobPollingTimeInterval
        {
            get { return (global::System.TimeSpan)this["patchJobPollingTimeInterval"]; }
        }

        /// <summary>
        /// Declared long, so the default 200 is converted to a long and the unboxing cast matches;
        /// the upload value below has the same default and type.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("200")]
        public long patchJobDownloadWaitingTimeOffsetPerMegaByteMilliSec
        {
            get { return (long)this["patchJobDownloadWaitingTimeOffsetPerMegaByteMilliSec"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("200")]
        public long patchJobUploadWaitingTimeOffsetPerMegaByteMilliSec
        {
            get { return (long)this["patchJobUploadWaitingTimeOffsetPerMegaByteMilliSec"]; }
        }

        /// <summary>
        /// User-scoped: the setter changes the value in memory at once, and the default True
        /// applies until a value has been saved for this user.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool recentFilesShowFilesAlreadyInCurrentModel
        {
            get { return (bool)this["recentFilesShowFilesAlreadyInCurrentModel"]; }
            set { this["recentFilesShowFilesAlreadyInCurrentModel"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool recentFilesShowWholeProject
        {
            get { return (bool)this["recentFilesShowWholeProject"]; }
            set { this["recentFilesShowWholeProject"] = value; }
        }

        /// <summary>
        /// The default text AllFileTypes is converted to the FileTypeFilter enum by member name, so
        /// renaming that member breaks the default.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("AllFileTypes")]
        public global::TerCldapi.FilesOverviewUi.FileTypeFilter recentFilesFlags
        {
            get { return (global::TerCldapi.FilesOverviewUi.FileTypeFilter)this["recentFilesFlags"]; }
            set { this["recentFilesFlags"] = value; }
        }

        /// <summary>
        /// No default attribute, so this nullable DateTime reads as null until it is set; the same
        /// holds for each date filter below.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime? recentFilesModifiedBefore
        {
            get { return (global::System.DateTime?)this["recentFilesModifiedBefore"]; }
            set { this["recentFilesModifiedBefore"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime? recentFilesModifiedAfter
        {
            get { return (global::System.DateTime?)this["recentFilesModifiedAfter"]; }
            set { this["recentFilesModifiedAfter"] = value; }
        }

        /// <summary>
        /// The string filters of the machine control and visualization tools views all start as
        /// empty text and are set and read the same way.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string machineControlFilterImported
        {
            get { return (string)this["machineControlFilterImported"]; }
            set { this["machineControlFilterImported"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string machineControlFilterUnitType
        {
            get { return (string)this["machineControlFilterUnitType"]; }
            set { this["machineControlFilterUnitType"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string machineControlFilterUnit
        {
            get { return (string)this["machineControlFilterUnit"]; }
            set { this["machineControlFilterUnit"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string machineControlFilterVendorProject
        {
            get { return (string)this["machineControlFilterVendorProject"]; }
            set { this["machineControlFilterVendorProject"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime? machineControlModifiedBefore
        {
            get { return (global::System.DateTime?)this["machineControlModifiedBefore"]; }
            set { this["machineControlModifiedBefore"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime? machineControlModifiedAfter
        {
            get { return (global::System.DateTime?)this["machineControlModifiedAfter"]; }
            set { this["machineControlModifiedAfter"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string visualizationtoolsFilterImported
        {
            get { return (string)this["visualizationtoolsFilterImported"]; }
            set { this["visualizationtoolsFilterImported"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string visualizationtoolsFilterUnit
        {
            get { return (string)this["visualizationtoolsFilterUnit"]; }
            set { this["visualizationtoolsFilterUnit"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string visualizationtoolsFilterVendorProject
        {
            get { return (string)this["visualizationtoolsFilterVendorProject"]; }
            set { this["visualizationtoolsFilterVendorProject"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime? visualizationtoolsModifiedBefore
        {
            get { return (global::System.DateTime?)this["visualizationtoolsModifiedBefore"]; }
            set { this["visualizationtoolsModifiedBefore"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.DateTime? visualizationtoolsModifiedAfter
        {
            get { return (global::System.DateTime?)this["visualizationtoolsModifiedAfter"]; }
            set { this["visualizationtoolsModifiedAfter"] = value; }
        }
    }
}
