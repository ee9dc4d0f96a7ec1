using System.Drawing;
using System.Windows.Forms;

namespace GalleTraRegisterBoxManagedUI.Views
{
    partial class RegisterGeometryDialog
    {
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel mainTableLayoutPanel;
        private Button createPointWhereIAmButton;
        private Button cancelButton;
        private TableLayoutPanel geometryButtonsTableLayoutPanel;
        private Button okButton;
        private Label whatToDoLabel;
        private Button deleteLastPointButton;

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
            this.mainTableLayoutPanel = new TableLayoutPanel();
            this.geometryButtonsTableLayoutPanel = new TableLayoutPanel();
            this.okButton = new Button();
            this.createPointWhereIAmButton = new Button();
            this.cancelButton = new Button();
            this.whatToDoLabel = new Label();
            this.deleteLastPointButton = new Button();
            this.mainTableLayoutPanel.SuspendLayout();
            this.geometryButtonsTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.ColumnCount = 1;
            this.mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.mainTableLayoutPanel.Controls.Add(this.geometryButtonsTableLayoutPanel, 0, 3);
            this.mainTableLayoutPanel.Controls.Add(this.createPointWhereIAmButton, 0, 5);
            this.mainTableLayoutPanel.Controls.Add(this.cancelButton, 0, 4);
            this.mainTableLayoutPanel.Controls.Add(this.whatToDoLabel, 0, 2);
            this.mainTableLayoutPanel.Dock = DockStyle.Fill;
            this.mainTableLayoutPanel.Location = new Point(0, 0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 6;
            this.mainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 34.99493F));
            this.mainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 8.156986F));
            this.mainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 16.5919F));
            this.mainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 15.20788F));
            this.mainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 12.52415F));
            this.mainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 12.52415F));
            this.mainTableLayoutPanel.Size = new Size(456, 655);
            this.mainTableLayoutPanel.TabIndex = 0;
            // 
            // geometryButtonsTableLayoutPanel
            // 
            this.geometryButtonsTableLayoutPanel.ColumnCount = 2;
            this.geometryButtonsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.geometryButtonsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.geometryButtonsTableLayoutPanel.Controls.Add(this.deleteLastPointButton, 0, 0);
            this.geometryButtonsTableLayoutPanel.Controls.Add(this.okButton, 1, 0);
            this.geometryButtonsTableLayoutPanel.Dock = DockStyle.Fill;
            this.geometryButtonsTableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            this.geometryButtonsTableLayoutPanel.Location = new Point(3, 393);
            this.geometryButtonsTableLayoutPanel.Name = "geometryButtonsTableLayoutPanel";
            this.geometryButtonsTableLayoutPanel.RowCount = 1;
            this.geometryButtonsTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.geometryButtonsTableLayoutPanel.Size = new Size(450, 93);
            this.geometryButtonsTableLayoutPanel.TabIndex = 10;
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.None;
            this.okButton.FlatStyle = FlatStyle.Flat;
            this.okButton.Location = new Point(265, 16);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(145, 61);
            this.okButton.TabIndex = 10;
            this.okButton.Text = "#Ok";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // createPointWhereIAmButton
            // 
            this.createPointWhereIAmButton.Anchor = AnchorStyles.None;
            this.createPointWhereIAmButton.FlatStyle = FlatStyle.Flat;
            this.createPointWhereIAmButton.Location = new Point(19, 595);
            this.createPointWhereIAmButton.Name = "createPointWhereIAmButton";
            this.createPointWhereIAmButton.Size = new Size(418, 35);
            this.createPointWhereIAmButton.TabIndex = 9;
            this.createPointWhereIAmButton.Text = "#Create here";
            this.createPointWhereIAmButton.Click += new System.EventHandler(this.createPointWhereIAmButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.None;
            this.cancelButton.FlatStyle = FlatStyle.Flat;
            this.cancelButton.Location = new Point(19, 512);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(418, 35);
            this.cancelButton.TabIndex = 8;
            this.cancelButton.Text = "#Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // whatToDoLabel
            // 
            this.whatToDoLabel.AutoSize = true;
            this.whatToDoLabel.Dock = DockStyle.Fill;
            this.whatToDoLabel.Location = new Point(79, 370);
            this.whatToDoLabel.Name = "whatToDoLabel";
            this.whatToDoLabel.Size = new Size(298, 20);
            this.whatToDoLabel.TabIndex = 11;
            this.whatToDoLabel.Text = "#Point in the screen, or use your location.";
            this.whatToDoLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // deleteLastPointButton
            // 
            this.deleteLastPointButton.Anchor = AnchorStyles.None;
            this.deleteLastPointButton.FlatStyle = FlatStyle.Flat;
            this.deleteLastPointButton.Location = new Point(40, 16);
            this.deleteLastPointButton.Name = "deleteLastPointButton";
            this.deleteLastPointButton.Size = new Size(145, 61);
            this.deleteLastPointButton.TabIndex = 11;
            this.deleteLastPointButton.Text = "#Undo";
            this.deleteLastPointButton.Click += new System.EventHandler(this.deleteLastPointButton_Click);
            // 
            // RegisterGeometryDialog
            // 
            this.AutoScaleDimensions = new SizeF(9F, 20F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Name = "RegisterGeometryDialog";
            this.Size = new Size(456, 655);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.geometryButtonsTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
