/*
 * A user control with one delete button, centred in a single-column, two-row table. The button is
 * exposed so the view around it can attach a click handler.
 */
using System.Windows.Forms;
using GalleTraCommon;

namespace GalleTraInfoBoxManagedUI.Views
{
    public class ApplayerObjectButtonsControl : UserControl
    {
        private DrcResources drcResources;
        private System.ComponentModel.IContainer components = null;
        private Button deleteObjectButton;
        private TableLayoutPanel containerPanel;

        public ApplayerObjectButtonsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to this(), so InitializeComponent creates the button before SetLabels writes to
        /// it. The parameterless constructor keeps the "#Delete" placeholder caption.
        /// </summary>
        public ApplayerObjectButtonsControl(DrcResources drcResources)
            : this()
        {
            this.drcResources = drcResources;
            SetLabels();
        }

        private void SetLabels()
        {
            // Replaces the designer's placeholder caption with the string for resource id 1027U.
            deleteObjectButton.Text = drcResources.GetString(1027U);
        }

        public Button DeleteObjectButton
        {
            get { return deleteObjectButton; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.deleteObjectButton = new System.Windows.Forms.Button();
            this.containerPanel = new System.Windows.Forms.TableLayoutPanel();
            this.containerPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // deleteObjectButton
            //
            this.deleteObjectButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.deleteObjectButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.deleteObjectButton.Location = new System.Drawing.Point(73, 23);
            this.deleteObjectButton.Margin = new System.Windows.Forms.Padding(2);
            this.deleteObjectButton.Name = "deleteObjectButton";
            this.deleteObjectButton.Size = new System.Drawing.Size(279, 23);
            this.deleteObjectButton.TabIndex = 7;
            this.deleteObjectButton.Text = "#Delete";
            //
            // containerPanel
            //
            this.containerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.containerPanel.Controls.Add(this.deleteObjectButton);
            this.containerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.containerPanel.Location = new System.Drawing.Point(0, 0);
            this.containerPanel.Name = "containerPanel";
            this.containerPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.containerPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.containerPanel.Size = new System.Drawing.Size(426, 70);
            this.containerPanel.TabIndex = 8;
            //
            // ApplayerObjectButtonsControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.containerPanel);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "ApplayerObjectButtonsControl";
            this.Size = new System.Drawing.Size(426, 70);
            this.containerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
