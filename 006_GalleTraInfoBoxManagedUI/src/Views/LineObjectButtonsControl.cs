/*
 * User control with a Metro toggle and its label laid out in a flow panel. The resource-taking
 * constructor swaps the label's placeholder text for a localized string. The parameterless one
 * keeps the designer placeholder. The toggle has no public accessor and no handlers here.
 */
using MetroFramework.Controls;
using System.ComponentModel;
using System.Windows.Forms;
using GalleTraCommon;

namespace GalleTraInfoBoxManagedUI.Views
{
    public class LineObjectButtonsControl : UserControl
    {
        private DrcResources drcResources;
        private IContainer components;
        private FlowLayoutPanel containerPanel;
        private MetroToggle showSlopeToggle;
        private Label showSlopeLabel;

        public LineObjectButtonsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chaining to this() runs InitializeComponent first, so showSlopeLabel exists before
        /// SetLabels writes its text.
        /// </summary>
        public LineObjectButtonsControl(DrcResources drcResources) : this()
        {
            this.drcResources = drcResources;
            SetLabels();
        }

        private void SetLabels()
        {
            // Needs drcResources set, which holds only when called from the resource-taking
            // constructor.
            showSlopeLabel.Text = drcResources.GetString(1006u);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.containerPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.showSlopeToggle = new MetroFramework.Controls.MetroToggle();
            this.showSlopeLabel = new System.Windows.Forms.Label();
            this.containerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // containerPanel
            // 
            this.containerPanel.Controls.Add(this.showSlopeToggle);
            this.containerPanel.Controls.Add(this.showSlopeLabel);
            this.containerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.containerPanel.Location = new System.Drawing.Point(0, 0);
            this.containerPanel.Name = "containerPanel";
            this.containerPanel.Size = new System.Drawing.Size(426, 70);
            this.containerPanel.TabIndex = 0;
            // 
            // showSlopeToggle
            // 
            this.showSlopeToggle.AutoSize = true;
            this.showSlopeToggle.DisplayStatus = false;
            this.showSlopeToggle.Location = new System.Drawing.Point(2, 2);
            this.showSlopeToggle.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.showSlopeToggle.Name = "showSlopeToggle";
            this.showSlopeToggle.Size = new System.Drawing.Size(50, 17);
            this.showSlopeToggle.Style = MetroFramework.MetroColorStyle.Green;
            this.showSlopeToggle.TabIndex = 5;
            this.showSlopeToggle.Text = "Off";
            this.showSlopeToggle.UseSelectable = true;
            //
            // showSlopeLabel
            //
            this.showSlopeLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.showSlopeLabel.AutoSize = true;
            this.showSlopeLabel.Location = new System.Drawing.Point(56, 4);
            this.showSlopeLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.showSlopeLabel.Name = "showSlopeLabel";
            this.showSlopeLabel.Size = new System.Drawing.Size(69, 13);
            this.showSlopeLabel.TabIndex = 6;
            this.showSlopeLabel.Text = "#Show slope";
            // 
            // LineObjectButtonsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.containerPanel);
            this.Name = "LineObjectButtonsControl";
            this.Size = new System.Drawing.Size(426, 70);
            this.containerPanel.ResumeLayout(false);
            this.containerPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
