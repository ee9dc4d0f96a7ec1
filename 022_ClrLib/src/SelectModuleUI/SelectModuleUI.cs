/*
 * Shows a dialog with one button per plugin map key, stacked top to bottom. Clicking a button
 * stores the matching plugin in SelectedPlugin, sets DialogResult to OK and closes the form. All
 * buttons are widened to a common width of at least MINIMAL_WIDTH.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ClrLib.SelectModuleUI
{
    public class SelectModuleUI : System.Windows.Forms.Form
    {
        private const int MINIMAL_WIDTH = 300;

        private Dictionary<string, IPlugin> m_pluginMap = null;
        public IPlugin SelectedPlugin { get; set; }

        public SelectModuleUI(string text, Dictionary<string, IPlugin> pluginMap)
        {
            m_pluginMap = pluginMap;
            // This must run before the buttons are created, because it creates m_flowLayoutPanel.
            InitializeComponent();

            // set window name
            Text = text;

            //Create the buttons here
            foreach (string sName in m_pluginMap.Keys)
            {
                CreateNewButton(sName);
            }
            ResizeButtonsToHaveSameSize();
        }

        private void CreateNewButton(string sModuleName)
        {
            // GrowOnly lets each button widen to fit its text, so the width measured afterwards
            // reflects the longest name.
            var vButton = new System.Windows.Forms.Button { Text = sModuleName, AutoSize = true, AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly };
            vButton.Click += new EventHandler(this.vButton_Click);
            m_flowLayoutPanel.Controls.Add(vButton);
        }

        private void vButton_Click(object sender, EventArgs e)
        {
            // The button text is the map key, so the lookup always finds the plugin the button was
            // created for.
            SelectedPlugin = m_pluginMap[(sender as System.Windows.Forms.Button).Text];
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void ResizeButtonsToHaveSameSize()
        {
            List<System.Windows.Forms.Button> lstButtons = m_flowLayoutPanel.Controls.OfType<System.Windows.Forms.Button>().ToList();
            if (lstButtons.Count == 0) { return; }
            int maxWidth = lstButtons.Max(b => b.Width);
            // Widths of 120 and 350 give 350 for every button, while widths of 120 and 200 give
            // 300.
            int width = Math.Max(MINIMAL_WIDTH, maxWidth);
            foreach (System.Windows.Forms.Button individualButton in lstButtons)
            {
                individualButton.Width = width;                
            }
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectModuleUI));
            this.m_flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // m_flowLayoutPanel
            // 
            this.m_flowLayoutPanel.AutoSize = true;
            this.m_flowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.m_flowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.m_flowLayoutPanel.Name = "m_flowLayoutPanel";
            this.m_flowLayoutPanel.Size = new System.Drawing.Size(394, 590);
            this.m_flowLayoutPanel.TabIndex = 0;
            // 
            // SelectModuleUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(394, 590);
            this.Controls.Add(this.m_flowLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectModuleUI";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SELECTMODULE";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.FlowLayoutPanel m_flowLayoutPanel;

    }
}
