namespace Archiver.Modules {
	/// <summary>
	/// Settings object to hold user related settings.
	/// These settings are saved automatically.
	/// </summary>
	public class Settings {

		/// <summary>
		/// Indicates whether an automated backup should be made during the WELDAVIK archiving process.
		/// </summary>
		public bool RunAutomaticBackup { get; set; } = true;

		/// <summary>
		/// Indicates whether the user should be tracked when a Autobackup is made.
		/// </summary>
		public bool TrackUser { get; set; } = false;

	}
}
