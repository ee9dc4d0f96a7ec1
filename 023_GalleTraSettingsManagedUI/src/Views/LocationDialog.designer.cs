namespace GalleTraSettingsManagedUI.Views
{
    partial class LocationDialog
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
            if (disposing && components != null)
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
            this.poleheightTextBox = new System.Windows.Forms.TextBox();
            this.poleheightCheckBox = new System.Windows.Forms.CheckBox();
            this.autodetectComPortButton = new System.Windows.Forms.Button();
            this.baudrateComboBox = new System.Windows.Forms.ComboBox();
            this.baudRateLabel = new System.Windows.Forms.Label();
            this.gpsStatusGroupBox = new System.Windows.Forms.GroupBox();
            this.gpsStatusTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.gpsStatusTextBox = new System.Windows.Forms.TextBox();
            this.testGPSButton = new System.Windows.Forms.Button();
            this.locationSourceComboBox = new System.Windows.Forms.ComboBox();
            this.comPortLabel = new System.Windows.Forms.Label();
            this.locationSourceLabel = new System.Windows.Forms.Label();
            this.comPortComboBox = new System.Windows.Forms.ComboBox();
            this.buttonsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.rubberbandMaxDistLabel = new System.Windows.Forms.Label();
            this.rubberbandMaxDistTextBox = new System.Windows.Forms.TextBox();
            this.rubberbandAlwaysOnCheckBox = new System.Windows.Forms.CheckBox();
            this.geoidLabel = new System.Windows.Forms.Label();
            this.geoidComboBox = new System.Windows.Forms.ComboBox();
            this.gpsStatusGroupBox.SuspendLayout();
            this.gpsStatusTableLayoutPanel.SuspendLayout();
            this.buttonsTableLayoutPanel.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // poleheightTextBox
            // 
            this.poleheightTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.poleheightTextBox.Location = new System.Drawing.Point(670, 75);
            this.poleheightTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.poleheightTextBox.Name = "poleheightTextBox";
            this.poleheightTextBox.Size = new System.Drawing.Size(215, 22);
            this.poleheightTextBox.TabIndex = 23;
            // 
            // poleheightCheckBox
            // 
            this.poleheightCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.poleheightCheckBox.AutoSize = true;
            this.poleheightCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.poleheightCheckBox.Location = new System.Drawing.Point(448, 75);
            this.poleheightCheckBox.Margin = new System.Windows.Forms.Padding(4);
            this.poleheightCheckBox.Name = "poleheightCheckBox";
            this.poleheightCheckBox.Size = new System.Drawing.Size(214, 21);
            this.poleheightCheckBox.TabIndex = 22;
            this.poleheightCheckBox.Text = "#Adjust for pole height";
            this.poleheightCheckBox.UseVisualStyleBackColor = false;
            // 
            // autodetectComPortButton
            // 
            this.autodetectComPortButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.autodetectComPortButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.autodetectComPortButton.Location = new System.Drawing.Point(225, 72);
            this.autodetectComPortButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.autodetectComPortButton.Name = "autodetectComPortButton";
            this.autodetectComPortButton.Size = new System.Drawing.Size(216, 28);
            this.autodetectComPortButton.TabIndex = 16;
            this.autodetectComPortButton.Text = "#Autodetect COM Port";
            this.autodetectComPortButton.Click += new System.EventHandler(this.autodetectComPortButton_click);
            // 
            // baudrateComboBox
            // 
            this.baudrateComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.baudrateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.baudrateComboBox.FormattingEnabled = true;
            this.baudrateComboBox.Location = new System.Drawing.Point(225, 217);
            this.baudrateComboBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.baudrateComboBox.Name = "baudrateComboBox";
            this.baudrateComboBox.Size = new System.Drawing.Size(216, 24);
            this.baudrateComboBox.TabIndex = 15;
            // 
            // baudRateLabel
            // 
            this.baudRateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.baudRateLabel.AutoSize = true;
            this.baudRateLabel.Location = new System.Drawing.Point(225, 177);
            this.baudRateLabel.Name = "baudRateLabel";
            this.baudRateLabel.Size = new System.Drawing.Size(74, 17);
            this.baudRateLabel.TabIndex = 20;
            this.baudRateLabel.Text = "#Baudrate";
            // 
            // gpsStatusGroupBox
            // 
            this.tableLayoutPanel.SetColumnSpan(this.gpsStatusGroupBox, 4);
            this.gpsStatusGroupBox.Controls.Add(this.gpsStatusTableLayoutPanel);
            this.gpsStatusGroupBox.Location = new System.Drawing.Point(3, 325);
            this.gpsStatusGroupBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gpsStatusGroupBox.Name = "gpsStatusGroupBox";
            this.gpsStatusGroupBox.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gpsStatusGroupBox.Size = new System.Drawing.Size(883, 211);
            this.gpsStatusGroupBox.TabIndex = 21;
            this.gpsStatusGroupBox.TabStop = false;
            this.gpsStatusGroupBox.Text = "#GPS status";
            // 
            // gpsStatusTableLayoutPanel
            // 
            this.gpsStatusTableLayoutPanel.ColumnCount = 1;
            this.gpsStatusTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.gpsStatusTableLayoutPanel.Controls.Add(this.gpsStatusTextBox, 0, 1);
            this.gpsStatusTableLayoutPanel.Controls.Add(this.testGPSButton, 0, 0);
            this.gpsStatusTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpsStatusTableLayoutPanel.Location = new System.Drawing.Point(3, 17);
            this.gpsStatusTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gpsStatusTableLayoutPanel.Name = "gpsStatusTableLayoutPanel";
            this.gpsStatusTableLayoutPanel.RowCount = 2;
            this.gpsStatusTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.gpsStatusTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.gpsStatusTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.gpsStatusTableLayoutPanel.Size = new System.Drawing.Size(877, 192);
            this.gpsStatusTableLayoutPanel.TabIndex = 16;
            // 
            // gpsStatusTextBox
            // 
            this.gpsStatusTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.gpsStatusTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpsStatusTextBox.Location = new System.Drawing.Point(3, 78);
            this.gpsStatusTextBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gpsStatusTextBox.Multiline = true;
            this.gpsStatusTextBox.Name = "gpsStatusTextBox";
            this.gpsStatusTextBox.ReadOnly = true;
            this.gpsStatusTextBox.Size = new System.Drawing.Size(871, 112);
            this.gpsStatusTextBox.TabIndex = 15;
            this.gpsStatusTextBox.Text = "#Source: GPS COM1\r\n#Status: OK";
            // 
            // testGPSButton
            // 
            this.testGPSButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.testGPSButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.testGPSButton.Location = new System.Drawing.Point(3, 24);
            this.testGPSButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.testGPSButton.Name = "testGPSButton";
            this.testGPSButton.Size = new System.Drawing.Size(871, 28);
            this.testGPSButton.TabIndex = 14;
            this.testGPSButton.Text = "#Test GPS";
            this.testGPSButton.Click += new System.EventHandler(this.testGPSButton_Click);
            // 
            // locationSourceComboBox
            // 
            this.locationSourceComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.locationSourceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.locationSourceComboBox.FormattingEnabled = true;
            this.locationSourceComboBox.Location = new System.Drawing.Point(3, 73);
            this.locationSourceComboBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.locationSourceComboBox.Name = "locationSourceComboBox";
            this.locationSourceComboBox.Size = new System.Drawing.Size(216, 24);
            this.locationSourceComboBox.TabIndex = 17;
            this.locationSourceComboBox.SelectedIndexChanged += new System.EventHandler(this.locationSourceComboBox_SelectedIndexChanged);
            // 
            // comPortLabel
            // 
            this.comPortLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.comPortLabel.AutoSize = true;
            this.comPortLabel.Location = new System.Drawing.Point(3, 177);
            this.comPortLabel.Name = "comPortLabel";
            this.comPortLabel.Size = new System.Drawing.Size(76, 17);
            this.comPortLabel.TabIndex = 19;
            this.comPortLabel.Text = "#COM port";
            // 
            // locationSourceLabel
            // 
            this.locationSourceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.locationSourceLabel.AutoSize = true;
            this.locationSourceLabel.Location = new System.Drawing.Point(3, 33);
            this.locationSourceLabel.Name = "locationSourceLabel";
            this.locationSourceLabel.Size = new System.Drawing.Size(61, 17);
            this.locationSourceLabel.TabIndex = 18;
            this.locationSourceLabel.Text = "#Source";
            // 
            // comPortComboBox
            // 
            this.comPortComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comPortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comPortComboBox.FormattingEnabled = true;
            this.comPortComboBox.Location = new System.Drawing.Point(3, 217);
            this.comPortComboBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.comPortComboBox.Name = "comPortComboBox";
            this.comPortComboBox.Size = new System.Drawing.Size(216, 24);
            this.comPortComboBox.TabIndex = 16;
            // 
            // buttonsTableLayoutPanel
            // 
            this.buttonsTableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.SetColumnSpan(this.buttonsTableLayoutPanel, 4);
            this.buttonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.buttonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.buttonsTableLayoutPanel.Controls.Add(this.cancelButton, 1, 0);
            this.buttonsTableLayoutPanel.Controls.Add(this.okButton, 0, 0);
            this.buttonsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonsTableLayoutPanel.Location = new System.Drawing.Point(3, 567);
            this.buttonsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.buttonsTableLayoutPanel.Name = "buttonsTableLayoutPanel";
            this.buttonsTableLayoutPanel.RowCount = 1;
            this.buttonsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.buttonsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.buttonsTableLayoutPanel.Size = new System.Drawing.Size(883, 87);
            this.buttonsTableLayoutPanel.TabIndex = 0;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cancelButton.Location = new System.Drawing.Point(545, 57);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(233, 28);
            this.cancelButton.TabIndex = 13;
            this.cancelButton.Text = "#Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.okButton.Location = new System.Drawing.Point(104, 57);
            this.okButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(233, 28);
            this.okButton.TabIndex = 12;
            this.okButton.Text = "#Ok";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 4;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel.Controls.Add(this.buttonsTableLayoutPanel, 0, 6);
            this.tableLayoutPanel.Controls.Add(this.comPortComboBox, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.comPortLabel, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.locationSourceComboBox, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.baudRateLabel, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.baudrateComboBox, 1, 3);
            this.tableLayoutPanel.Controls.Add(this.autodetectComPortButton, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.locationSourceLabel, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.rubberbandMaxDistLabel, 2, 2);
            this.tableLayoutPanel.Controls.Add(this.rubberbandMaxDistTextBox, 3, 2);
            this.tableLayoutPanel.Controls.Add(this.poleheightCheckBox, 2, 1);
            this.tableLayoutPanel.Controls.Add(this.poleheightTextBox, 3, 1);            
            this.tableLayoutPanel.Controls.Add(this.rubberbandAlwaysOnCheckBox, 2, 3);
            this.tableLayoutPanel.Controls.Add(this.gpsStatusGroupBox, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.geoidLabel, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.geoidComboBox, 1, 4);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 7;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.783702F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.10655F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.10655F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.10655F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.841463F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 37.19512F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 13.56707F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(889, 656);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // rubberbandMaxDistLabel
            // 
            this.rubberbandMaxDistLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.rubberbandMaxDistLabel.AutoSize = true;
            this.rubberbandMaxDistLabel.BackColor = System.Drawing.Color.Transparent;
            this.rubberbandMaxDistLabel.Location = new System.Drawing.Point(448,149);
            this.rubberbandMaxDistLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.rubberbandMaxDistLabel.Name = "rubberbandMaxDistLabel";
            this.rubberbandMaxDistLabel.Size = new System.Drawing.Size(214, 17);
            this.rubberbandMaxDistLabel.TabIndex = 26;
            this.rubberbandMaxDistLabel.Text = "#Rubberband max distance";
            this.rubberbandMaxDistLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rubberbandMaxDistTextBox
            // 
            this.rubberbandMaxDistTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.rubberbandMaxDistTextBox.Location = new System.Drawing.Point(670,147);
            this.rubberbandMaxDistTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.rubberbandMaxDistTextBox.Name = "rubberbandMaxDistTextBox";
            this.rubberbandMaxDistTextBox.Size = new System.Drawing.Size(215, 22);
            this.rubberbandMaxDistTextBox.TabIndex = 25;
            // 
            // rubberbandAlwaysOnCheckBox
            // 
            this.rubberbandAlwaysOnCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.rubberbandAlwaysOnCheckBox.AutoSize = true;
            this.rubberbandAlwaysOnCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.rubberbandAlwaysOnCheckBox.Location = new System.Drawing.Point(448,219);
            this.rubberbandAlwaysOnCheckBox.Margin = new System.Windows.Forms.Padding(4);
            this.rubberbandAlwaysOnCheckBox.Name = "rubberbandAlwaysOnCheckBox";
            this.rubberbandAlwaysOnCheckBox.Size = new System.Drawing.Size(214, 21);
            this.rubberbandAlwaysOnCheckBox.TabIndex = 27;
            this.rubberbandAlwaysOnCheckBox.Text = "#Rubberband always on";
            this.rubberbandAlwaysOnCheckBox.UseVisualStyleBackColor = false;
            // 
            // geoidLabel
            // 
            this.geoidLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.geoidLabel.AutoSize = true;
            this.geoidLabel.BackColor = System.Drawing.Color.Transparent;
            this.geoidLabel.Location = new System.Drawing.Point(4,286);
            this.geoidLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.geoidLabel.Name = "geoidLabel";
            this.geoidLabel.Size = new System.Drawing.Size(214, 17);
            this.geoidLabel.TabIndex = 28;
            this.geoidLabel.Text = "#Altitude adjustment mode";
            this.geoidLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // geoidComboBox
            // 
            this.geoidComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.geoidComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.geoidComboBox.FormattingEnabled = true;
            this.geoidComboBox.Location = new System.Drawing.Point(225, 282);
            this.geoidComboBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.geoidComboBox.Name = "geoidComboBox";
            this.geoidComboBox.Size = new System.Drawing.Size(216, 24);
            this.geoidComboBox.TabIndex = 29;
            // 
            // LocationDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "LocationDialog";
            this.Size = new System.Drawing.Size(889, 656);
            this.gpsStatusGroupBox.ResumeLayout(false);
            this.gpsStatusTableLayoutPanel.ResumeLayout(false);
            this.gpsStatusTableLayoutPanel.PerformLayout();
            this.buttonsTableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private GalleTraCommon.DrcResources resources;
        private readonly string COM_PORT;
        private readonly string LOCATION_SENSOR;

        private System.Windows.Forms.TextBox poleheightTextBox;
        private System.Windows.Forms.CheckBox poleheightCheckBox;
        private System.Windows.Forms.Button autodetectComPortButton;
        private System.Windows.Forms.ComboBox baudrateComboBox;
        private System.Windows.Forms.Label baudRateLabel;
        private System.Windows.Forms.GroupBox gpsStatusGroupBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel buttonsTableLayoutPanel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.ComboBox comPortComboBox;
        private System.Windows.Forms.Label locationSourceLabel;
        private System.Windows.Forms.Label comPortLabel;
        private System.Windows.Forms.ComboBox locationSourceComboBox;
        private System.Windows.Forms.TableLayoutPanel gpsStatusTableLayoutPanel;
        private System.Windows.Forms.TextBox gpsStatusTextBox;
        private System.Windows.Forms.Button testGPSButton;
        private System.Windows.Forms.TextBox rubberbandMaxDistTextBox;
        private System.Windows.Forms.Label rubberbandMaxDistLabel;
        private System.Windows.Forms.CheckBox rubberbandAlwaysOnCheckBox;
        private System.Windows.Forms.Label geoidLabel;
        private System.Windows.Forms.ComboBox geoidComboBox;
    }
}
