/*
 * Shows the revisions in a three-column detail list of date, name and author. Each row holds its
 * Revision in its Tag, so the selection maps back to that object. The rows come from the revision
 * handler each time the form becomes visible. Selecting a row enables OK, and a double-click on a
 * selected row also closes the dialog with OK.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using weldavik.bridge;
using Archiver.Domain;
using Archiver.Modules;
using Archiver.UI.Interface;

namespace Archiver.UI {
	/// <summary>
	/// Lists the project's revisions, newest first; OK is possible once one is selected.
	/// The list is read again each time the dialog is shown.
	/// </summary>
	internal class SelectRevisionUI : Form, ISelectRevisionUI {
		private readonly IDeprecatedGitRevisionHandling m_RevisionHandling;
		private readonly ListView m_lvRevisions = new ListView();
		private readonly Button m_bnOK = new Button();
		private readonly Button m_bnCancel = new Button();

		public SelectRevisionUI(IDeprecatedGitRevisionHandling revisionHandling, ILocalization localization, bool projectDirIsOnNetwork) {
			m_RevisionHandling = revisionHandling;
			StartPosition = FormStartPosition.CenterScreen;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new System.Drawing.Size(560, 320);

			m_lvRevisions.SetBounds(12, 12, 536, 262);
			m_lvRevisions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_lvRevisions.View = View.Details;
			m_lvRevisions.FullRowSelect = true;
			// Single selection means SelectedRevision picks the one chosen row.
			m_lvRevisions.MultiSelect = false;
			m_lvRevisions.HideSelection = false;
			m_lvRevisions.Columns.Add(localization.localize("Archiver", "Column_Date"), 140);
			m_lvRevisions.Columns.Add(localization.localize("Archiver", "Column_Name"), 260);
			m_lvRevisions.Columns.Add(localization.localize("Archiver", "Column_Author"), 130);
			// This runs on both selection and deselection, so clearing the selection disables OK
			// again.
			m_lvRevisions.SelectedIndexChanged += (s, e) => m_bnOK.Enabled = SelectedRevision != null;
			m_lvRevisions.DoubleClick += (s, e) => { if (SelectedRevision != null) DialogResult = DialogResult.OK; };

			m_bnOK.SetBounds(392, 286, 75, 23);
			m_bnOK.Text = localization.localize("Archiver", "Button_OK");
			m_bnOK.DialogResult = DialogResult.OK;
			m_bnCancel.SetBounds(473, 286, 75, 23);
			m_bnCancel.Text = localization.localize("Archiver", "Button_Cancel");
			m_bnCancel.DialogResult = DialogResult.Cancel;
			// Anchored bottom-right, the buttons follow that corner when the form is resized,
			// while the list stretches.
			m_bnOK.Anchor = m_bnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			Controls.AddRange(new Control[] { m_lvRevisions, m_bnOK, m_bnCancel });
			AcceptButton = m_bnOK;
			CancelButton = m_bnCancel;
		}

		public void SetDialogText(string text) {
			Text = text;
		}

		/// <summary>
		/// This is null when nothing is selected; otherwise it is the Revision stored in the
		/// selected row's Tag.
		/// </summary>
		public Revision SelectedRevision => m_lvRevisions.SelectedItems.Cast<ListViewItem>().Select(i => (Revision) i.Tag).FirstOrDefault();

		protected override void OnVisibleChanged(EventArgs e) {
			if (Visible) {
				m_lvRevisions.Items.Clear();
				// The "g" format gives the current culture's short date followed by its short
				// time.
				foreach (Revision revision in m_RevisionHandling.GetAllRevisions())
					m_lvRevisions.Items.Add(new ListViewItem(new[] { revision.CreationTime.ToString("g"), revision.Name, revision.Author }) { Tag = revision });
				// OK is disabled after refilling because Items.Clear drops any earlier selection.
				m_bnOK.Enabled = false;
			}
			base.OnVisibleChanged(e);
		}
	}
}
