/*
 * User control stacking a run button and a delete button in a one-column table panel, each row
 * taking 50% of the height. The resource-taking constructor replaces the designer placeholder
 * captions with localized strings. The class wires no click handlers itself. The read-only button
 * properties are how outside code reaches the buttons.
 */
using System.ComponentModel;
using System.Windows.Forms;
using GalleTraCommon;

namespace GalleTraInfoBoxManagedUI.Views
{
    public class QuickSectionButtonsControl : UserControl
    {
        private DrcResources drcResources;
        private IContainer components;
        private Button quickSectionRunButton;
        private Button quickSectionDeleteButton;
        private TableLayoutPanel containerPanel;

        public QuickSectionButtonsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// this() builds the controls first, so SetLabels finds both buttons already created.
        /// </summary>
        public QuickSectionButtonsControl(DrcResources drcResources) : this()
        {
            this.drcResources = drcResources;
            SetLabels();
        }

        private void SetLabels()
        {
            // Uses resource ids 1025 and 1026; drcResources must be non-null here.
            quickSectionRunButton.Text = drcResources.GetString(1025u);
            quickSectionDeleteButton.Text = drcResources.GetString(1026u);
        }

        /// <summary>
        /// Returns the same Button instance created in InitializeComponent, not a copy, so outside
        /// changes affect the displayed control.
        /// </summary>
        public Button QuickSectionRunButton
        {
            get
            {
                return quickSectionRunButton;
            }
        }

        public Button QuickSectionDeleteButton {
            get
            {
                return quickSectionDeleteButton;
            }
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
            this.quickSectionRunButton = new System.Windows.Forms.Button();
            this.quickSectionDeleteButton = new System.Windows.Forms.Button();
            this.containerPanel = new System.Windows.Forms.TableLayoutPanel();
            this.containerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // quickSectionRunButton
            // 
            this.quickSectionRunButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.quickSectionRunButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.quickSectionRunButton.Location = new System.Drawing.Point(110, 9);
            this.quickSectionRunButton.Name = "quickSectionRunButton";
            this.quickSectionRunButton.Size = new System.Drawing.Size(418, 35);
            this.quickSectionRunButton.TabIndex = 6;
            this.quickSectionRunButton.Text = "#Run quicksection";
            // 
            // quickSectionDeleteButton
            // 
            this.quickSectionDeleteButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.quickSectionDeleteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.quickSectionDeleteButton.Location = new System.Drawing.Point(110, 63);
            this.quickSectionDeleteButton.Name = "quickSectionDeleteButton";
            this.quickSectionDeleteButton.Size = new System.Drawing.Size(418, 35);
            this.quickSectionDeleteButton.TabIndex = 7;
            this.quickSectionDeleteButton.Text = "#Delete";
            // 
            // containerPanel
            // 
            this.containerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.containerPanel.Controls.Add(this.quickSectionRunButton);
            this.containerPanel.Controls.Add(this.quickSectionDeleteButton);
            this.containerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.containerPanel.Location = new System.Drawing.Point(0, 0);
            this.containerPanel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.containerPanel.Name = "containerPanel";
            this.containerPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.containerPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.containerPanel.Size = new System.Drawing.Size(639, 108);
            this.containerPanel.TabIndex = 8;
            // 
            // QuickSectionButtonsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.containerPanel);
            this.Name = "QuickSectionButtonsControl";
            this.Size = new System.Drawing.Size(639, 108);
            this.containerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
