/*
 * User control placing a cross-section button above a long-section button in a one-column, two-row
 * table panel split 50/50. With resources supplied, the constructor replaces the placeholder
 * captions with localized strings. The class itself attaches no handlers. The two read-only
 * properties hand the live buttons to outside code.
 */
using System.ComponentModel;
using System.Windows.Forms;
using GalleTraCommon;

namespace GalleTraInfoBoxManagedUI.Views
{
    public class RoadObjectButtonsControl : UserControl
    {
        private DrcResources drcResources;
        private IContainer components;
        private Button crossSectionButton;
        private Button longSectionButton;
        private TableLayoutPanel containerPanel;

        public RoadObjectButtonsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to this() so the buttons exist before SetLabels sets their text.
        /// </summary>
        public RoadObjectButtonsControl(DrcResources drcResources) : this()
        {
            this.drcResources = drcResources;
            SetLabels();
        }

        private void SetLabels()
        {
            // Resource ids 1021 and 1022 supply the captions; a null drcResources would fail here.
            crossSectionButton.Text = drcResources.GetString(1021u);
            longSectionButton.Text = drcResources.GetString(1022u);
        }

        /// <summary>
        /// Exposes the live Button created in InitializeComponent; handlers attached through it act
        /// on the displayed control.
        /// </summary>
        public Button CrossSectionButton {
            get
            {
                return crossSectionButton;
            }
        }

        public Button LongSectionButton
        {
            get
            {
                return longSectionButton;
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
            this.crossSectionButton = new System.Windows.Forms.Button();
            this.longSectionButton = new System.Windows.Forms.Button();
            this.containerPanel = new System.Windows.Forms.TableLayoutPanel();
            this.containerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // crossSectionButton
            // 
            this.crossSectionButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.crossSectionButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.crossSectionButton.Location = new System.Drawing.Point(110, 9);
            this.crossSectionButton.Name = "crossSectionButton";
            this.crossSectionButton.Size = new System.Drawing.Size(418, 35);
            this.crossSectionButton.TabIndex = 6;
            this.crossSectionButton.Text = "#Look at cross sections";
            // 
            // longSectionButton
            // 
            this.longSectionButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.longSectionButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.longSectionButton.Location = new System.Drawing.Point(110, 63);
            this.longSectionButton.Name = "longSectionButton";
            this.longSectionButton.Size = new System.Drawing.Size(418, 35);
            this.longSectionButton.TabIndex = 7;
            this.longSectionButton.Text = "#Look at long sections";
            // 
            // containerPanel
            // 
            this.containerPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.containerPanel.Controls.Add(this.crossSectionButton);
            this.containerPanel.Controls.Add(this.longSectionButton);
            this.containerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.containerPanel.Location = new System.Drawing.Point(0, 0);
            this.containerPanel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.containerPanel.Name = "containerPanel";
            this.containerPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.containerPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.containerPanel.Size = new System.Drawing.Size(639, 108);
            this.containerPanel.TabIndex = 8;
            // 
            // RoadObjectButtonsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.containerPanel);
            this.Name = "RoadObjectButtonsControl";
            this.Size = new System.Drawing.Size(639, 108);
            this.containerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
