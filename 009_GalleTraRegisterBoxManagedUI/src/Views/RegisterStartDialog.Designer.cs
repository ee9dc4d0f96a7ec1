namespace GalleTraRegisterBoxManagedUI.Views
{
    partial class RegisterStartDialog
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.takePictureButton = new System.Windows.Forms.Button();
            this.makePolygonButton = new System.Windows.Forms.Button();
            this.makePointButton = new System.Windows.Forms.Button();
            this.makeLineButton = new System.Windows.Forms.Button();
            this.renameApplayerButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.cancelButton, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.takePictureButton, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.makePolygonButton, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.makePointButton, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.makeLineButton, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.renameApplayerButton, 0, 0);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 6;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50.63068F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.873865F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.873868F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.873868F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.873868F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.873868F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(427, 471);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cancelButton.Location = new System.Drawing.Point(27, 432);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(372, 28);
            this.cancelButton.TabIndex = 11;
            this.cancelButton.Text = "#Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // takePictureButton
            // 
            this.takePictureButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.takePictureButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.takePictureButton.Location = new System.Drawing.Point(27, 385);
            this.takePictureButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.takePictureButton.Name = "takePictureButton";
            this.takePictureButton.Size = new System.Drawing.Size(372, 28);
            this.takePictureButton.TabIndex = 10;
            this.takePictureButton.Text = "#Take a new picture";
            this.takePictureButton.Click += new System.EventHandler(this.takePictureButton_Click);
            // 
            // makePolygonButton
            // 
            this.makePolygonButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.makePolygonButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.makePolygonButton.Location = new System.Drawing.Point(27, 339);
            this.makePolygonButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.makePolygonButton.Name = "makePolygonButton";
            this.makePolygonButton.Size = new System.Drawing.Size(372, 28);
            this.makePolygonButton.TabIndex = 9;
            this.makePolygonButton.Text = "#Make a polygon";
            this.makePolygonButton.Click += new System.EventHandler(this.makePolygonButton_Click);
            // 
            // makePointButton
            // 
            this.makePointButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.makePointButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.makePointButton.Location = new System.Drawing.Point(27, 293);
            this.makePointButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.makePointButton.Name = "makePointButton";
            this.makePointButton.Size = new System.Drawing.Size(372, 28);
            this.makePointButton.TabIndex = 8;
            this.makePointButton.Text = "#Make a point";
            this.makePointButton.Click += new System.EventHandler(this.makePointButton_Click);
            // 
            // makeLineButton
            // 
            this.makeLineButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.makeLineButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.makeLineButton.Location = new System.Drawing.Point(27, 247);
            this.makeLineButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.makeLineButton.Name = "makeLineButton";
            this.makeLineButton.Size = new System.Drawing.Size(372, 28);
            this.makeLineButton.TabIndex = 7;
            this.makeLineButton.Text = "#Make a line";
            this.makeLineButton.Click += new System.EventHandler(this.makeLineButton_Click);
            // 
            // renameApplayerButton
            // 
            this.renameApplayerButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.renameApplayerButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.renameApplayerButton.Location = new System.Drawing.Point(27, 105);
            this.renameApplayerButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.renameApplayerButton.Name = "renameApplayerButton";
            this.renameApplayerButton.Size = new System.Drawing.Size(372, 28);
            this.renameApplayerButton.TabIndex = 6;
            this.renameApplayerButton.Text = "#Rename applayer";
            this.renameApplayerButton.Click += new System.EventHandler(this.renameApplayerButton_Click);
            // 
            // RegisterStartDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "RegisterStartDialog";
            this.Size = new System.Drawing.Size(427, 471);
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Button renameApplayerButton;
        private System.Windows.Forms.Button takePictureButton;
        private System.Windows.Forms.Button makePolygonButton;
        private System.Windows.Forms.Button makePointButton;
        private System.Windows.Forms.Button makeLineButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
