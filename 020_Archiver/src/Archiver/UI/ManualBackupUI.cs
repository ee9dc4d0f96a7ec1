/*
 * A fixed-size modal form that asks for a backup's name and description. The name box starts with
 * a localized default text. OK disables itself while the trimmed name is empty, and the caller
 * reads both values after the form closes with OK.
 */
using System.Windows.Forms;
using weldavik.bridge;
using Archiver.UI.Interface;

namespace Archiver.UI {
	/// <summary>
	/// Asks for the name and the description of a backup made now.
	/// </summary>
	internal class ManualBackupUI : Form, IManualBackupUI {
		private readonly TextBox m_tbName = new TextBox();
		private readonly TextBox m_tbDescription = new TextBox();

		public ManualBackupUI(ILocalization localization) {
			Text = localization.localize("Archiver", "Dialog_Title_ManualBackup");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new System.Drawing.Size(360, 150);

			Label lbName = new Label { Text = localization.localize("Archiver", "Label_Name") };
			lbName.SetBounds(12, 12, 336, 18);
			m_tbName.SetBounds(12, 32, 336, 20);
			m_tbName.Text = localization.localize("Archiver", "Manual backup");
			Label lbDescription = new Label { Text = localization.localize("Archiver", "Label_Description") };
			lbDescription.SetBounds(12, 60, 336, 18);
			m_tbDescription.SetBounds(12, 80, 336, 20);
			Button bnOK = new Button { Text = localization.localize("Archiver", "Button_OK"), DialogResult = DialogResult.OK };
			bnOK.SetBounds(192, 115, 75, 23);
			Button bnCancel = new Button { Text = localization.localize("Archiver", "Button_Cancel"), DialogResult = DialogResult.Cancel };
			bnCancel.SetBounds(273, 115, 75, 23);
			// This check runs only when the text changes, so OK keeps its initial enabled state
			// until the name is first edited. After that, a blank or whitespace-only name disables
			// OK.
			m_tbName.TextChanged += (s, e) => bnOK.Enabled = m_tbName.Text.Trim().Length > 0;

			Controls.AddRange(new Control[] { lbName, m_tbName, lbDescription, m_tbDescription, bnOK, bnCancel });
			AcceptButton = bnOK;
			CancelButton = bnCancel;
		}

		/// <summary>
		/// Both values are trimmed, so "  Weekly " comes back as "Weekly". The description may be
		/// empty.
		/// </summary>
		public string RevisionName => m_tbName.Text.Trim();

		public string Description => m_tbDescription.Text.Trim();
	}
}
