/*
 * Gives each localized text as a static property that looks itself up by name through one shared
 * ResourceManager, with the optional Culture choosing the language. Each property passes nameof
 * itself to Get, so the property name and the resource key are the same text. Renaming a property
 * therefore renames the key it asks for. The DirSyncMode_ keys are also built by concatenation in
 * the include folder form, which calls ResourceManager directly.
 */
namespace TerCldapi.Resources
{
    /// <summary>
    /// The module's texts, from Strings.resx in the culture of the UI thread.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// The base name must equal the embedded resource name in this assembly; if it does not,
        /// lookups throw MissingManifestResourceException instead of returning text.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager { get; } =
            new global::System.Resources.ResourceManager("TerCldapi.Resources.Strings", typeof(Strings).Assembly);

        /// <summary>
        /// Null unless set; GetString with a null culture uses the current UI culture. Setting it
        /// fixes the language for every property of this class, but not for callers that use
        /// ResourceManager itself.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture { get; set; }

        private static string Get(string name)
        {
            // Looks the name up in Culture, then in its parent cultures down to the neutral
            // resources; a name found in none of them returns null rather than throwing.
            return ResourceManager.GetString(name, Culture);
        }

        /// <summary>
        /// Each property does a lookup on every read, and nothing is cached here beyond what
        /// ResourceManager keeps, so a change of Culture shows on the next read.
        /// </summary>
        public static string CldTag_Project => Get(nameof(CldTag_Project));

        public static string CldTag_SiteFlow => Get(nameof(CldTag_SiteFlow));

        public static string CldTag_UserDir => Get(nameof(CldTag_UserDir));

        public static string CldTag_VisualizationTools => Get(nameof(CldTag_VisualizationTools));

        /// <summary>
        /// These five names are also formed as DirSyncMode_ plus the enum member name, so they have
        /// to keep that pattern to be found.
        /// </summary>
        public static string DirSyncMode_Default => Get(nameof(DirSyncMode_Default));

        public static string DirSyncMode_Download => Get(nameof(DirSyncMode_Download));

        public static string DirSyncMode_None => Get(nameof(DirSyncMode_None));

        public static string DirSyncMode_UpAndDown => Get(nameof(DirSyncMode_UpAndDown));

        public static string DirSyncMode_Upload => Get(nameof(DirSyncMode_Upload));

        public static string FileOverwrite_Prompt => Get(nameof(FileOverwrite_Prompt));

        public static string FilesAdded_Prompt => Get(nameof(FilesAdded_Prompt));

        public static string FilesAdded_Title => Get(nameof(FilesAdded_Title));

        public static string FilesOverviewUi_All => Get(nameof(FilesOverviewUi_All));

        public static string FilesOverviewUi_Applayer => Get(nameof(FilesOverviewUi_Applayer));

        public static string FilesOverviewUi_Import => Get(nameof(FilesOverviewUi_Import));

        public static string FilesOverviewUi_No => Get(nameof(FilesOverviewUi_No));

        public static string FilesOverviewUi_Yes => Get(nameof(FilesOverviewUi_Yes));

        public static string ImportResult_Text => Get(nameof(ImportResult_Text));

        public static string ImportToFileDialog_ErrorMessages => Get(nameof(ImportToFileDialog_ErrorMessages));

        public static string ImportToFileDialog_Filter => Get(nameof(ImportToFileDialog_Filter));

        public static string ImportToFileDialog_SelectUnlistedFolder => Get(nameof(ImportToFileDialog_SelectUnlistedFolder));

        public static string ImportToFileDialog_Title => Get(nameof(ImportToFileDialog_Title));

        public static string ImportToFileDialog_UnlistedFolder => Get(nameof(ImportToFileDialog_UnlistedFolder));

        public static string IncludeFolder_AddFolderToBeDeletedError => Get(nameof(IncludeFolder_AddFolderToBeDeletedError));

        public static string IncludeFolder_AddIgnoredDirAttempt => Get(nameof(IncludeFolder_AddIgnoredDirAttempt));

        public static string IncludeFolder_AddOutsideRootDirAttempt => Get(nameof(IncludeFolder_AddOutsideRootDirAttempt));

        public static string IncludeFolder_AddSubDirOfSpecialPurposeAttempt => Get(nameof(IncludeFolder_AddSubDirOfSpecialPurposeAttempt));

        public static string IncludeFolder_DeletionFailure => Get(nameof(IncludeFolder_DeletionFailure));

        public static string IncludeFolder_DeletionSuccess => Get(nameof(IncludeFolder_DeletionSuccess));

        public static string IncludeFolder_SyncFolderAddPrompt => Get(nameof(IncludeFolder_SyncFolderAddPrompt));

        public static string IncludeFolder_SyncFolderLockedByOther => Get(nameof(IncludeFolder_SyncFolderLockedByOther));

        public static string IncludeFolder_SyncFolderOutsideProjDir => Get(nameof(IncludeFolder_SyncFolderOutsideProjDir));

        public static string LockedBy_None => Get(nameof(LockedBy_None));

        public static string NoRightToCreateFolder_Prompt => Get(nameof(NoRightToCreateFolder_Prompt));

        public static string NoRightToCreateFolder_Title => Get(nameof(NoRightToCreateFolder_Title));

        public static string ProgressFailed => Get(nameof(ProgressFailed));

        public static string ProgressNotStarted => Get(nameof(ProgressNotStarted));

        public static string RemoveOrDelete_Multiple => Get(nameof(RemoveOrDelete_Multiple));

        public static string RemoveOrDelete_Prompt => Get(nameof(RemoveOrDelete_Prompt));

        public static string RemoveOrDelete_Single => Get(nameof(RemoveOrDelete_Single));

        /// <summary>
        /// The SyncStatus_ texts follow the same nameof pattern. Adding a text needs both a resx
        /// entry and a property here, because a property without an entry returns null.
        /// </summary>
        public static string SyncStatus_Deleting => Get(nameof(SyncStatus_Deleting));

        public static string SyncStatus_Downloading => Get(nameof(SyncStatus_Downloading));

        public static string SyncStatus_Locking => Get(nameof(SyncStatus_Locking));

        public static string SyncStatus_Renaming => Get(nameof(SyncStatus_Renaming));

        public static string SyncStatus_Unlocking => Get(nameof(SyncStatus_Unlocking));

        public static string SyncStatus_Uploading => Get(nameof(SyncStatus_Uploading));

        public static string SyncStatus_WaitingUpload => Get(nameof(SyncStatus_WaitingUpload));

        public static string SynchronizationError_Prompt => Get(nameof(SynchronizationError_Prompt));

        public static string SynchronizationError_Title => Get(nameof(SynchronizationError_Title));

        public static string UnableToImportToFieldFolder_Prompt => Get(nameof(UnableToImportToFieldFolder_Prompt));

        public static string UnableToImportToFolder_Prompt => Get(nameof(UnableToImportToFolder_Prompt));

        public static string UnableToImportToFolder_Title => Get(nameof(UnableToImportToFolder_Title));

        public static string UnableToImportToInvalidFolder_Prompt => Get(nameof(UnableToImportToInvalidFolder_Prompt));

        public static string UploadNewFiles_Prompt => Get(nameof(UploadNewFiles_Prompt));

        public static string UploadNewFiles_Title => Get(nameof(UploadNewFiles_Title));
    }
}
