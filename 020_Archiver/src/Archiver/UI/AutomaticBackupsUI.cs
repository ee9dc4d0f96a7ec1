using System;
using System.Windows.Forms;
using weldavik.bridge;
using Archiver.Modules;
using Archiver.UI.Interface;

namespace Archiver.UI {
	/// <summary>
	/// The archiver's settings: automatic backups on or off (taken over with OK), a backup now,
	/// restoring a revision over the project or into a subfolder, and the help. When the start
	/// failed, the backup and restore buttons are off.
	/// </summary>
	internal class AutomaticBackupsUI : Form, IAutomaticBackupsUI {
		private readonly ILocalization m_localization;
		private readonly IBackup m_Backup;
		private readonly CheckBox m_cbRunAutomaticBackup = new CheckBox();

		public AutomaticBackupsUI(ILocalization localization, IBackup backup, bool boErrorOnStart) {
			m_localization = localization;
			m_Backup = backup;
			Text = Localize("Dialog_Title_AutomaticBackups");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new System.Drawing.Size(380, 210);

			m_cbRunAutomaticBackup.SetBounds(12, 12, 356, 22);
			m_cbRunAutomaticBackup.Text = Localize("CheckBox_RunAutomaticBackup");
			Controls.Add(m_cbRunAutomaticBackup);

			AddButton("Button_BackupNow", 44, !boErrorOnStart, vBackupNow);
			AddButton("Button_RestoreRevision", 74, !boErrorOnStart, () => m_Backup.vRestoreRevision());
			AddButton("Button_RestoreIntoSubfolder", 104, !boErrorOnStart, () => m_Backup.restoreToSubFolder());
			AddButton("Button_Help", 134, true, () => m_Backup.ShowHelp());

			Button bnOK = new Button { Text = Localize("Button_OK"), DialogResult = DialogResult.OK };
			bnOK.SetBounds(212, 175, 75, 23);
			bnOK.Click += (s, e) => m_Backup.boRunAutoRevision = m_cbRunAutomaticBackup.Checked;
			Button bnCancel = new Button { Text = Localize("Button_Cancel"), DialogResult = DialogResult.Cancel };
			bnCancel.SetBounds(293, 175, 75, 23);
			Controls.AddRange(new Control[] { bnOK, bnCancel });
			AcceptButton = bnOK;
			CancelButton = bnCancel;
		}

		protected override void OnVisibleChanged(EventArgs e) {
			if (Visible)
				m_cbRunAutomaticBackup.Checked = m_Backup.boRunAutoRevision;
			base.OnVisibleChanged(e);
		}

		private string Localize(string key) => m_localization.localize("Archiver", key);

		private void AddButton(string key, int y, bool enabled, Action action) {
			Button button = new Button { Text = Localize(key), Enabled = enabled };
			button.SetBounds(12, y, 220, 24);
			button.Click += (s, e) => action();
			Controls.Add(button);
		}

		/// <summary>
		/// Saves the host's open files, then commits them under the name and description asked for.
		/// </summary>
		private void vBackupNow() {
			using (ManualBackupUI ui = new ManualBackupUI(m_localization)) {
				if (ui.ShowDialog(this) != DialogResult.OK)
					return;
				m_Backup.vSaveProjectFilesForArchiving();
				bool ok = m_Backup.boBackup(ui.RevisionName, ui.Description);
				MessageBox.Show(this, Localize(ok ? "MessageBox_BackupCreated" : "MessageBox_BackupFailed"));
			}
		}
	}
}
