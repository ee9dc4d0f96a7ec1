using System.Drawing;
using System.Windows.Forms;

namespace GalleTraSettingsManagedUI.Views
{
	partial class SettingsBoxView
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			settingsTabControl = new System.Windows.Forms.TabControl();
			generalSettingsTabPage = new System.Windows.Forms.TabPage();
			locationTabPage = new System.Windows.Forms.TabPage();
			projectSettingsTabPage = new System.Windows.Forms.TabPage();
			settingsTabControl.SuspendLayout();
			SuspendLayout();
			// 
			// settingsTabControl
			// 
			settingsTabControl.Controls.Add(generalSettingsTabPage);
			settingsTabControl.Controls.Add(locationTabPage);
			settingsTabControl.Controls.Add(projectSettingsTabPage);
			settingsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			settingsTabControl.Location = new System.Drawing.Point(0, 0);
			settingsTabControl.Name = "settingsTabControl";
			settingsTabControl.SelectedIndex = 0;
			settingsTabControl.Size = new System.Drawing.Size(771, 954);
			settingsTabControl.TabIndex = 0;
			// 
			// generalSettingsTabPage
			// 
			generalSettingsTabPage.BackColor = System.Drawing.SystemColors.Control;
			generalSettingsTabPage.Location = new System.Drawing.Point(4, 29);
			generalSettingsTabPage.Name = "generalSettingsTabPage";
			generalSettingsTabPage.Size = new System.Drawing.Size(763, 921);
			generalSettingsTabPage.TabIndex = 1;
			generalSettingsTabPage.Text = "#General settings";
			// 
			// locationTabPage
			// 
			locationTabPage.BackColor = System.Drawing.SystemColors.Control;
			locationTabPage.Location = new System.Drawing.Point(4, 29);
			locationTabPage.Name = "locationTabPage";
			locationTabPage.Padding = new System.Windows.Forms.Padding(3);
			locationTabPage.Size = new System.Drawing.Size(763, 921);
			locationTabPage.TabIndex = 0;
			locationTabPage.Text = "#Location";
			// 
			// projectSettingsTabPage
			// 
			projectSettingsTabPage.BackColor = System.Drawing.SystemColors.Control;
			projectSettingsTabPage.Location = new System.Drawing.Point(4, 29);
			projectSettingsTabPage.Name = "projectSettingsTabPage";
			projectSettingsTabPage.Size = new System.Drawing.Size(763, 921);
			projectSettingsTabPage.TabIndex = 2;
			projectSettingsTabPage.Text = "#Project settings";
			// 
			// SettingsBoxView
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(771, 954);
			Controls.Add(settingsTabControl);
			Location = new System.Drawing.Point(0, 0);
			Name = "SettingsBoxView";
			Text = "SettingsBoxView";
			settingsTabControl.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.TabControl settingsTabControl;
		private System.Windows.Forms.TabPage locationTabPage;
		private System.Windows.Forms.TabPage generalSettingsTabPage;
		private System.Windows.Forms.TabPage projectSettingsTabPage;
	}
}
