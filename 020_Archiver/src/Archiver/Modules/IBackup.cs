using System;

namespace Archiver.Modules {
	/// <summary>
	/// The backups of one project, as the settings dialog works with them.
	/// </summary>
	public interface IBackup : IDisposable {
		bool boRunAutoRevision { get; set; }
		string ProjectPath { get; }
		string UserPath { get; }
		bool boBackup(string sName, string sComment);
		bool restoreToSubFolder();
		void vRestoreRevision();
		void vSaveProjectFilesForArchiving();
		void ShowHelp();
	}
}
