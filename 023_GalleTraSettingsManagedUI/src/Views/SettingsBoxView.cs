/*
 * Shows settings views in a three-tab window. The constructor builds the tabs and replaces their
 * placeholder titles with resource strings. StartSettingsBox places the window against the parent
 * window's corners and selects the requested tab, and each Show method puts a supplied view's
 * control into its own tab.
 */
using System.Windows.Forms;
using GalleTraCommon;
using GalleTraSettingsManagedUI.Models;

namespace GalleTraSettingsManagedUI.Views
{
	public partial class SettingsBoxView : TerrainForm, ISettingsBoxView
	{
		private readonly DrcResources resources;


		public SettingsBoxView(DrcResources drcResources)
		{
			InitializeComponent();
			resources = drcResources;
			// Runs only after InitializeComponent has created the tab pages and resources has been
			// set, because it uses both.
			SetLabels();
		}

		private void SetLabels()
		{
			locationTabPage.Text = resources.GetString(1409u);
			generalSettingsTabPage.Text = resources.GetString(1418u);
			projectSettingsTabPage.Text = resources.GetString(1423u);
		}

		public void StartSettingsBox(StartViewModel viewModel)
		{
			AttachToParentWindow(viewModel.ParentWindowUpperLeft, viewModel.ParrentWindowBottomRight, 100);
			ActivateDialog(viewModel.StartingDialog);
		}

		private void ActivateDialog(SettingsDialogs dialog)
		{
			settingsTabControl.SelectTab(TabForDialog(dialog));
		}

		private TabPage TabForDialog(SettingsDialogs dialog)
		{
			switch (dialog)
			{
				case SettingsDialogs.General:
					return generalSettingsTabPage;
				case SettingsDialogs.Location:
					return locationTabPage;
				case SettingsDialogs.Project:
					return projectSettingsTabPage;
				// Any value not matched above falls back to the general settings tab.
				default:
					return generalSettingsTabPage;
			}
		}

		public void StopSettingsBox()
		{
			Close();
		}


		public void ShowLocationDialog(ILocationDialogView view)
		{
			// Clearing first keeps one view per tab when this is called again, and Fill makes the
			// view resize with the tab.
			locationTabPage.Controls.Clear();
			view.Control.Dock = DockStyle.Fill;
			locationTabPage.Controls.Add(view.Control);
		}

		public void ShowGeneralSettingsDialog(IGeneralSettingsDialogView view)
		{
			generalSettingsTabPage.Controls.Clear();
			view.Control.Dock = DockStyle.Fill;
			generalSettingsTabPage.Controls.Add(view.Control);
		}

		public void ShowProjectSettingsDialog(IProjectSettingsDialogView view)
		{
			projectSettingsTabPage.Controls.Clear();
			view.Control.Dock = DockStyle.Fill;
			projectSettingsTabPage.Controls.Add(view.Control);
		}
	}
}
