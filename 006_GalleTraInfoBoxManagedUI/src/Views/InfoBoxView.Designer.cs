namespace GalleTraInfoBoxManagedUI.Views
{
    partial class InfoBoxView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tabs = new System.Windows.Forms.TabControl();
            this.geometryTab = new System.Windows.Forms.TabPage();
            this.upperPanel = new System.Windows.Forms.Panel();
            this.lowerPanel = new System.Windows.Forms.Panel();
            this.attachmentsTab = new System.Windows.Forms.TabPage();
            this.admDataTab = new System.Windows.Forms.TabPage();
            this.employerPanel = new System.Windows.Forms.Panel();
            this.infoPanel = new System.Windows.Forms.Panel();
            this.descriptionPanel = new System.Windows.Forms.Panel();
            this.admDataEmployerLabel = new System.Windows.Forms.Label();
            this.admDataDescriptionLabel = new System.Windows.Forms.Label();
            this.admDataInfoLabel = new System.Windows.Forms.Label();
            this.locateTab = new System.Windows.Forms.TabPage();
            this.locatePanel = new System.Windows.Forms.Panel();
            this.contractPostsTab = new System.Windows.Forms.TabPage();
            this.postDescriptionsPanel = new System.Windows.Forms.Panel();
            this.postSelectorPanel = new System.Windows.Forms.Panel();
            this.postSelectorCB = new System.Windows.Forms.ComboBox();
            this.moreButtonPanel = new System.Windows.Forms.Panel();
            this.moreButton = new System.Windows.Forms.Button();
            this.infoLabel = new System.Windows.Forms.Label();
            this.tabs.SuspendLayout();
            this.geometryTab.SuspendLayout();
            this.admDataTab.SuspendLayout();
            this.locateTab.SuspendLayout();
            this.contractPostsTab.SuspendLayout();
            this.postSelectorPanel.SuspendLayout();
            this.moreButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabs
            // 
            this.tabs.Controls.Add(this.geometryTab);
            this.tabs.Controls.Add(this.attachmentsTab);
            this.tabs.Controls.Add(this.admDataTab);
            this.tabs.Controls.Add(this.locateTab);
            this.tabs.Controls.Add(this.contractPostsTab);
            this.tabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabs.Location = new System.Drawing.Point(0, 0);
            this.tabs.Name = "tabs";
            this.tabs.SelectedIndex = 0;
            this.tabs.Size = new System.Drawing.Size(514, 620);
            this.tabs.TabIndex = 0;
            // 
            // geometryTab
            // 
            this.geometryTab.BackColor = System.Drawing.SystemColors.Control;
            this.geometryTab.Controls.Add(this.upperPanel);
            this.geometryTab.Controls.Add(this.lowerPanel);
            this.geometryTab.Location = new System.Drawing.Point(4, 22);
            this.geometryTab.Name = "geometryTab";
            this.geometryTab.Padding = new System.Windows.Forms.Padding(3);
            this.geometryTab.Size = new System.Drawing.Size(506, 594);
            this.geometryTab.TabIndex = 0;
            this.geometryTab.Text = "#Geometry";
            // 
            // upperPanel
            // 
            this.upperPanel.AutoScroll = true;
            this.upperPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.upperPanel.Location = new System.Drawing.Point(3, 3);
            this.upperPanel.Margin = new System.Windows.Forms.Padding(2);
            this.upperPanel.Name = "upperPanel";
            this.upperPanel.Size = new System.Drawing.Size(500, 513);
            this.upperPanel.TabIndex = 3;
            // 
            // lowerPanel
            // 
            this.lowerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lowerPanel.Location = new System.Drawing.Point(3, 516);
            this.lowerPanel.Margin = new System.Windows.Forms.Padding(2);
            this.lowerPanel.Name = "lowerPanel";
            this.lowerPanel.Size = new System.Drawing.Size(500, 75);
            this.lowerPanel.TabIndex = 4;
            // 
            // attachmentsTab
            // 
            this.attachmentsTab.BackColor = System.Drawing.SystemColors.Control;
            this.attachmentsTab.Location = new System.Drawing.Point(4, 22);
            this.attachmentsTab.Name = "attachmentsTab";
            this.attachmentsTab.Padding = new System.Windows.Forms.Padding(3);
            this.attachmentsTab.Size = new System.Drawing.Size(506, 594);
            this.attachmentsTab.TabIndex = 2;
            this.attachmentsTab.Text = "#Attachments";
            // 
            // admDataTab
            // 
            this.admDataTab.AutoScroll = true;
            this.admDataTab.BackColor = System.Drawing.SystemColors.Control;
            this.admDataTab.Controls.Add(this.employerPanel);
            this.admDataTab.Controls.Add(this.infoPanel);
            this.admDataTab.Controls.Add(this.descriptionPanel);
            this.admDataTab.Controls.Add(this.admDataEmployerLabel);
            this.admDataTab.Controls.Add(this.admDataDescriptionLabel);
            this.admDataTab.Controls.Add(this.admDataInfoLabel);
            this.admDataTab.Location = new System.Drawing.Point(4, 22);
            this.admDataTab.Name = "admDataTab";
            this.admDataTab.Padding = new System.Windows.Forms.Padding(3);
            this.admDataTab.Size = new System.Drawing.Size(506, 594);
            this.admDataTab.TabIndex = 1;
            this.admDataTab.Text = "#AdmData";
            // 
            // employerPanel
            // 
            this.employerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.employerPanel.AutoScroll = true;
            this.employerPanel.Location = new System.Drawing.Point(3, 229);
            this.employerPanel.Margin = new System.Windows.Forms.Padding(2);
            this.employerPanel.MaximumSize = new System.Drawing.Size(500, 35);
            this.employerPanel.Name = "employerPanel";
            this.employerPanel.Size = new System.Drawing.Size(500, 15);
            this.employerPanel.TabIndex = 10;
            // 
            // infoPanel
            // 
            this.infoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.infoPanel.AutoScroll = true;
            this.infoPanel.Location = new System.Drawing.Point(3, 22);
            this.infoPanel.Margin = new System.Windows.Forms.Padding(2);
            this.infoPanel.Name = "infoPanel";
            this.infoPanel.Size = new System.Drawing.Size(500, 15);
            this.infoPanel.TabIndex = 5;
            // 
            // descriptionPanel
            // 
            this.descriptionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.descriptionPanel.AutoScroll = true;
            this.descriptionPanel.Location = new System.Drawing.Point(3, 61);
            this.descriptionPanel.Margin = new System.Windows.Forms.Padding(2);
            this.descriptionPanel.Name = "descriptionPanel";
            this.descriptionPanel.Size = new System.Drawing.Size(500, 144);
            this.descriptionPanel.TabIndex = 6;
            // 
            // admDataEmployerLabel
            // 
            this.admDataEmployerLabel.AutoSize = true;
            this.admDataEmployerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.admDataEmployerLabel.Location = new System.Drawing.Point(3, 211);
            this.admDataEmployerLabel.Name = "admDataEmployerLabel";
            this.admDataEmployerLabel.Size = new System.Drawing.Size(210, 20);
            this.admDataEmployerLabel.TabIndex = 7;
            this.admDataEmployerLabel.Text = "#admDataEmployerLabel";
            // 
            // admDataDescriptionLabel
            // 
            this.admDataDescriptionLabel.AutoSize = true;
            this.admDataDescriptionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.admDataDescriptionLabel.Location = new System.Drawing.Point(3, 43);
            this.admDataDescriptionLabel.Name = "admDataDescriptionLabel";
            this.admDataDescriptionLabel.Size = new System.Drawing.Size(227, 20);
            this.admDataDescriptionLabel.TabIndex = 9;
            this.admDataDescriptionLabel.Text = "#admDataDescriptionLabel";
            // 
            // admDataInfoLabel
            // 
            this.admDataInfoLabel.AutoSize = true;
            this.admDataInfoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.admDataInfoLabel.Location = new System.Drawing.Point(3, 3);
            this.admDataInfoLabel.Name = "admDataInfoLabel";
            this.admDataInfoLabel.Size = new System.Drawing.Size(168, 20);
            this.admDataInfoLabel.TabIndex = 8;
            this.admDataInfoLabel.Text = "#admDataInfoLabel";
            // 
            // locateTab
            // 
            this.locateTab.Controls.Add(this.locatePanel);
            this.locateTab.Location = new System.Drawing.Point(4, 22);
            this.locateTab.Name = "locateTab";
            this.locateTab.Padding = new System.Windows.Forms.Padding(3);
            this.locateTab.Size = new System.Drawing.Size(506, 594);
            this.locateTab.TabIndex = 3;
            this.locateTab.Text = "#Locate";
            this.locateTab.UseVisualStyleBackColor = true;
            // 
            // locatePanel
            // 
            this.locatePanel.AutoScroll = true;
            this.locatePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.locatePanel.Location = new System.Drawing.Point(3, 3);
            this.locatePanel.Margin = new System.Windows.Forms.Padding(2);
            this.locatePanel.Name = "locatePanel";
            this.locatePanel.Size = new System.Drawing.Size(500, 588);
            this.locatePanel.TabIndex = 5;
            // 
            // contractPostsTab
            // 
            this.contractPostsTab.Controls.Add(this.postDescriptionsPanel);
            this.contractPostsTab.Controls.Add(this.postSelectorPanel);
            this.contractPostsTab.Location = new System.Drawing.Point(4, 22);
            this.contractPostsTab.Name = "contractPostsTab";
            this.contractPostsTab.Padding = new System.Windows.Forms.Padding(3);
            this.contractPostsTab.Size = new System.Drawing.Size(506, 594);
            this.contractPostsTab.TabIndex = 4;
            this.contractPostsTab.Text = "#ContractPosts";
            this.contractPostsTab.UseVisualStyleBackColor = true;
            // 
            // postDescriptionsPanel
            // 
            this.postDescriptionsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.postDescriptionsPanel.Location = new System.Drawing.Point(3, 25);
            this.postDescriptionsPanel.Margin = new System.Windows.Forms.Padding(2);
            this.postDescriptionsPanel.Name = "postDescriptionsPanel";
            this.postDescriptionsPanel.Size = new System.Drawing.Size(500, 566);
            this.postDescriptionsPanel.TabIndex = 1;
            // 
            // postSelectorPanel
            // 
            this.postSelectorPanel.Controls.Add(this.postSelectorCB);
            this.postSelectorPanel.Controls.Add(this.moreButtonPanel);
            this.postSelectorPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.postSelectorPanel.Location = new System.Drawing.Point(3, 3);
            this.postSelectorPanel.Margin = new System.Windows.Forms.Padding(2);
            this.postSelectorPanel.Name = "postSelectorPanel";
            this.postSelectorPanel.Size = new System.Drawing.Size(500, 22);
            this.postSelectorPanel.TabIndex = 0;
            // 
            // postSelectorCB
            // 
            this.postSelectorCB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.postSelectorCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.postSelectorCB.FormattingEnabled = true;
            this.postSelectorCB.Location = new System.Drawing.Point(0, 0);
            this.postSelectorCB.Margin = new System.Windows.Forms.Padding(0);
            this.postSelectorCB.Name = "postSelectorCB";
            this.postSelectorCB.Size = new System.Drawing.Size(476, 21);
            this.postSelectorCB.TabIndex = 0;
            this.postSelectorCB.SelectedIndexChanged += new System.EventHandler(this.postSelectorCB_SelectedIndexChanged);
            // 
            // moreButtonPanel
            // 
            this.moreButtonPanel.Controls.Add(this.moreButton);
            this.moreButtonPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.moreButtonPanel.Location = new System.Drawing.Point(476, 0);
            this.moreButtonPanel.Margin = new System.Windows.Forms.Padding(0);
            this.moreButtonPanel.Name = "moreButtonPanel";
            this.moreButtonPanel.Size = new System.Drawing.Size(24, 22);
            this.moreButtonPanel.TabIndex = 1;
            // 
            // moreButton
            // 
            this.moreButton.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.moreButton.Location = new System.Drawing.Point(2, 0);
            this.moreButton.Margin = new System.Windows.Forms.Padding(0);
            this.moreButton.Name = "moreButton";
            this.moreButton.Size = new System.Drawing.Size(22, 17);
            this.moreButton.TabIndex = 0;
            this.moreButton.Text = "...";
            this.moreButton.UseVisualStyleBackColor = true;
            this.moreButton.Click += new System.EventHandler(this.moreButton_Click);
            // 
            // infoLabel
            // 
            this.infoLabel.AutoSize = true;
            this.infoLabel.Location = new System.Drawing.Point(4, 3);
            this.infoLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(35, 13);
            this.infoLabel.TabIndex = 3;
            this.infoLabel.Text = "label2";
            // 
            // InfoBoxView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(514, 620);
            this.Controls.Add(this.tabs);
            this.Controls.Add(this.infoLabel);
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InfoBoxView";
            this.ShowIcon = false;
            this.Text = "InfoBox";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.InfoBoxView_FormClosed);
            this.tabs.ResumeLayout(false);
            this.geometryTab.ResumeLayout(false);
            this.admDataTab.ResumeLayout(false);
            this.admDataTab.PerformLayout();
            this.locateTab.ResumeLayout(false);
            this.contractPostsTab.ResumeLayout(false);
            this.postSelectorPanel.ResumeLayout(false);
            this.moreButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TabControl tabs;
        private System.Windows.Forms.TabPage geometryTab;
        private System.Windows.Forms.TabPage attachmentsTab;
        private System.Windows.Forms.Panel lowerPanel;
        private System.Windows.Forms.Panel upperPanel;
        private System.Windows.Forms.Panel infoPanel;
        private System.Windows.Forms.Panel descriptionPanel;
        private System.Windows.Forms.Panel employerPanel;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.TabPage admDataTab;
        private System.Windows.Forms.Label admDataEmployerLabel;
        private System.Windows.Forms.Label admDataDescriptionLabel;
        private System.Windows.Forms.Label admDataInfoLabel;
        private System.Windows.Forms.TabPage locateTab;
        private System.Windows.Forms.Panel locatePanel;
        private System.Windows.Forms.TabPage contractPostsTab;
        private System.Windows.Forms.Panel postDescriptionsPanel;
        private System.Windows.Forms.Panel postSelectorPanel;
        private System.Windows.Forms.ComboBox postSelectorCB;
        private System.Windows.Forms.Panel moreButtonPanel;
        private System.Windows.Forms.Button moreButton;
    }
}
