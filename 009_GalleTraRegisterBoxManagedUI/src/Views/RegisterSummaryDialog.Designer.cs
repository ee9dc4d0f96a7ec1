namespace GalleTraRegisterBoxManagedUI.Views
{
    partial class RegisterSummaryDialog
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
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.commentTextBox = new GalleTraCommon.WaterMarkedTextBox();
            this.contractPostComboBox = new GalleTraCommon.BetterComboBox();
            this.typeRegistrationComboBox = new System.Windows.Forms.ComboBox();
            this.addPictureButton = new System.Windows.Forms.Button();
            this.buttonsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.storeButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.geometryGroupBox = new System.Windows.Forms.GroupBox();
            this.mainTableLayoutPanel.SuspendLayout();
            this.buttonsTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.ColumnCount = 1;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.Controls.Add(this.commentTextBox, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.contractPostComboBox, 0, 1);
            this.mainTableLayoutPanel.Controls.Add(this.typeRegistrationComboBox, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.addPictureButton, 0, 4);
            this.mainTableLayoutPanel.Controls.Add(this.buttonsTableLayoutPanel, 0, 5);
            this.mainTableLayoutPanel.Controls.Add(this.geometryGroupBox, 0, 3);
            this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayoutPanel.Margin = new System.Windows.Forms.Padding(2);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 6;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 34F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(417, 450);
            this.mainTableLayoutPanel.TabIndex = 0;
            // 
            // commentTextBox
            // 
            this.commentTextBox.AcceptsReturn = true;
            this.commentTextBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.commentTextBox.Location = new System.Drawing.Point(68, 74);
            this.commentTextBox.Margin = new System.Windows.Forms.Padding(2);
            this.commentTextBox.Multiline = true;
            this.commentTextBox.Name = "commentTextBox";
            this.commentTextBox.Size = new System.Drawing.Size(280, 108);
            this.commentTextBox.TabIndex = 16;
            this.commentTextBox.WaterMarkColor = System.Drawing.Color.Gray;
            this.commentTextBox.WaterMarkText = "#Comment your registration...";
            // 
            // contractPostComboBox
            // 
            this.contractPostComboBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.contractPostComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.contractPostComboBox.DropDownWidth = 280;
            this.contractPostComboBox.FormattingEnabled = true;
            this.contractPostComboBox.Location = new System.Drawing.Point(68, 43);
            this.contractPostComboBox.Margin = new System.Windows.Forms.Padding(2);
            this.contractPostComboBox.Name = "contractPostComboBox";
            this.contractPostComboBox.Size = new System.Drawing.Size(280, 21);
            this.contractPostComboBox.TabIndex = 15;
            this.contractPostComboBox.TextChanged += new System.EventHandler(this.contractPostComboBox_TextChanged);
            this.contractPostComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.contractPostComboBox_KeyPress);
            // 
            // typeRegistrationComboBox
            // 
            this.typeRegistrationComboBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.typeRegistrationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typeRegistrationComboBox.FormattingEnabled = true;
            this.typeRegistrationComboBox.Location = new System.Drawing.Point(68, 7);
            this.typeRegistrationComboBox.Margin = new System.Windows.Forms.Padding(2);
            this.typeRegistrationComboBox.Name = "typeRegistrationComboBox";
            this.typeRegistrationComboBox.Size = new System.Drawing.Size(280, 21);
            this.typeRegistrationComboBox.TabIndex = 14;
            // 
            // addPictureButton
            // 
            this.addPictureButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.addPictureButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.addPictureButton.Location = new System.Drawing.Point(69, 353);
            this.addPictureButton.Margin = new System.Windows.Forms.Padding(2);
            this.addPictureButton.Name = "addPictureButton";
            this.addPictureButton.Size = new System.Drawing.Size(279, 23);
            this.addPictureButton.TabIndex = 10;
            this.addPictureButton.Text = "#Add a picture";
            this.addPictureButton.Click += new System.EventHandler(this.addPictureButton_Click);
            // 
            // buttonsTableLayoutPanel
            // 
            this.buttonsTableLayoutPanel.ColumnCount = 2;
            this.buttonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.buttonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.buttonsTableLayoutPanel.Controls.Add(this.storeButton, 0, 0);
            this.buttonsTableLayoutPanel.Controls.Add(this.cancelButton, 1, 0);
            this.buttonsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonsTableLayoutPanel.Location = new System.Drawing.Point(2, 395);
            this.buttonsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(2);
            this.buttonsTableLayoutPanel.Name = "buttonsTableLayoutPanel";
            this.buttonsTableLayoutPanel.RowCount = 1;
            this.buttonsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.buttonsTableLayoutPanel.Size = new System.Drawing.Size(413, 53);
            this.buttonsTableLayoutPanel.TabIndex = 12;
            // 
            // storeButton
            // 
            this.storeButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.storeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.storeButton.Location = new System.Drawing.Point(2, 15);
            this.storeButton.Margin = new System.Windows.Forms.Padding(2);
            this.storeButton.Name = "storeButton";
            this.storeButton.Size = new System.Drawing.Size(202, 23);
            this.storeButton.TabIndex = 11;
            this.storeButton.Text = "#Store";
            this.storeButton.Click += new System.EventHandler(this.storeButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cancelButton.Location = new System.Drawing.Point(208, 15);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(2);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(203, 23);
            this.cancelButton.TabIndex = 9;
            this.cancelButton.Text = "#Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // geometryGroupBox
            // 
            this.geometryGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.geometryGroupBox.Location = new System.Drawing.Point(2, 186);
            this.geometryGroupBox.Margin = new System.Windows.Forms.Padding(2);
            this.geometryGroupBox.Name = "geometryGroupBox";
            this.geometryGroupBox.Padding = new System.Windows.Forms.Padding(2);
            this.geometryGroupBox.Size = new System.Drawing.Size(413, 149);
            this.geometryGroupBox.TabIndex = 17;
            this.geometryGroupBox.TabStop = false;
            this.geometryGroupBox.Text = "#Geometry";
            // 
            // RegisterSummaryDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "RegisterSummaryDialog";
            this.Size = new System.Drawing.Size(417, 450);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.buttonsTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.Button addPictureButton;
        private System.Windows.Forms.TableLayoutPanel buttonsTableLayoutPanel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button storeButton;
        private System.Windows.Forms.ComboBox contractPostComboBox;
        private System.Windows.Forms.ComboBox typeRegistrationComboBox;
        private GalleTraCommon.WaterMarkedTextBox commentTextBox;
        private System.Windows.Forms.GroupBox geometryGroupBox;
    }
}
