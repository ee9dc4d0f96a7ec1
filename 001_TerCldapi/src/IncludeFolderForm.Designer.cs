namespace TerCldapi
{
    partial class IncludeFolderForm
    {
        /// <summary>
        /// Variable nødvendig til designeren.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Ryd alle ressurser, der bruges.
        /// </summary>
        /// <param name="disposing">sand hvis administrerede ressourcer skal bortskaffes; ellers falsk.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is only disposed on explicit disposal, and only if the
            // designer created it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Indlæsningsmetode til designerunderstøttelse - Det er ikke tilladt at ændre
        /// indholdet af denne metode med Kodeeditoren.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IncludeFolderForm));
            this.DirModel_grdView = new System.Windows.Forms.DataGridView();
            this.Add_btn = new System.Windows.Forms.Button();
            this.Remove_btn = new System.Windows.Forms.Button();
            this.Help_btn = new System.Windows.Forms.Button();
            this.Cancel_btn = new System.Windows.Forms.Button();
            this.OK_btn = new System.Windows.Forms.Button();
            this.Import_btn = new System.Windows.Forms.Button();
            this.ImportResult = new System.Windows.Forms.Label();
            this.Explore_btn = new System.Windows.Forms.Button();
            this.Advanced_btn = new System.Windows.Forms.Button();
            this.FolderNameCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OfficeModeCol = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.FieldModeCol = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.RecurseCol = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.PathCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NewEntryCol = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.DirModel_grdView)).BeginInit();
            this.SuspendLayout();
            // 
            // DirModel_grdView
            // 
            resources.ApplyResources(this.DirModel_grdView, "DirModel_grdView");
            this.DirModel_grdView.AllowUserToAddRows = false;
            this.DirModel_grdView.AllowUserToDeleteRows = false;
            this.DirModel_grdView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.DirModel_grdView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DirModel_grdView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FolderNameCol,
            this.OfficeModeCol,
            this.FieldModeCol,
            this.RecurseCol,
            this.PathCol,
            this.NewEntryCol});
            this.DirModel_grdView.Name = "DirModel_grdView";
            this.DirModel_grdView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DirModel_grdView_KeyUpOrDown);
            this.DirModel_grdView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DirModel_grdView_KeyUpOrDown);
            this.DirModel_grdView.MouseCaptureChanged += new System.EventHandler(this.DirModel_grdView_MouseCaptureChanged);
            // 
            // Add_btn
            // 
            resources.ApplyResources(this.Add_btn, "Add_btn");
            this.Add_btn.Name = "Add_btn";
            this.Add_btn.UseVisualStyleBackColor = true;
            this.Add_btn.Click += new System.EventHandler(this.Add_btn_Click);
            // 
            // Remove_btn
            // 
            resources.ApplyResources(this.Remove_btn, "Remove_btn");
            this.Remove_btn.Name = "Remove_btn";
            this.Remove_btn.UseVisualStyleBackColor = true;
            this.Remove_btn.Click += new System.EventHandler(this.Remove_btn_Click);
            // 
            // Help_btn
            // 
            resources.ApplyResources(this.Help_btn, "Help_btn");
            this.Help_btn.Name = "Help_btn";
            this.Help_btn.UseVisualStyleBackColor = true;
            this.Help_btn.Click += new System.EventHandler(this.Help_btn_Click);
            // 
            // Cancel_btn
            // 
            resources.ApplyResources(this.Cancel_btn, "Cancel_btn");
            this.Cancel_btn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel_btn.Name = "Cancel_btn";
            this.Cancel_btn.UseVisualStyleBackColor = true;
            this.Cancel_btn.Click += new System.EventHandler(this.Cancel_btn_Click);
            // 
            // OK_btn
            // 
            resources.ApplyResources(this.OK_btn, "OK_btn");
            this.OK_btn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OK_btn.Name = "OK_btn";
            this.OK_btn.UseVisualStyleBackColor = true;
            this.OK_btn.Click += new System.EventHandler(this.OK_btn_Click);
            // 
            // Import_btn
            // 
            resources.ApplyResources(this.Import_btn, "Import_btn");
            this.Import_btn.Name = "Import_btn";
            this.Import_btn.UseVisualStyleBackColor = true;
            this.Import_btn.Click += new System.EventHandler(this.Import_btn_Click);
            // 
            // ImportResult
            // 
            resources.ApplyResources(this.ImportResult, "ImportResult");
            this.ImportResult.Name = "ImportResult";
            // 
            // Explore_btn
            // 
            resources.ApplyResources(this.Explore_btn, "Explore_btn");
            this.Explore_btn.Name = "Explore_btn";
            this.Explore_btn.UseVisualStyleBackColor = true;
            this.Explore_btn.Click += new System.EventHandler(this.Explore_btn_Click);
            // 
            // Advanced_btn
            // 
            resources.ApplyResources(this.Advanced_btn, "Advanced_btn");
            this.Advanced_btn.Name = "Advanced_btn";
            this.Advanced_btn.UseVisualStyleBackColor = true;
            this.Advanced_btn.Click += new System.EventHandler(this.Advanced_btn_Click);
            // 
            // FolderNameCol
            // 
            this.FolderNameCol.FillWeight = 50F;
            resources.ApplyResources(this.FolderNameCol, "FolderNameCol");
            this.FolderNameCol.Name = "FolderNameCol";
            this.FolderNameCol.ReadOnly = true;
            // 
            // OfficeModeCol
            // 
            this.OfficeModeCol.FillWeight = 25F;
            resources.ApplyResources(this.OfficeModeCol, "OfficeModeCol");
            this.OfficeModeCol.Name = "OfficeModeCol";
            // 
            // FieldModeCol
            // 
            this.FieldModeCol.FillWeight = 25F;
            resources.ApplyResources(this.FieldModeCol, "FieldModeCol");
            this.FieldModeCol.Name = "FieldModeCol";
            // 
            // RecurseCol
            // 
            this.RecurseCol.FillWeight = 13F;
            resources.ApplyResources(this.RecurseCol, "RecurseCol");
            this.RecurseCol.Name = "RecurseCol";
            // 
            // PathCol
            // 
            this.PathCol.FillWeight = 1F;
            resources.ApplyResources(this.PathCol, "PathCol");
            this.PathCol.Name = "PathCol";
            // 
            // NewEntryCol
            // 
            resources.ApplyResources(this.NewEntryCol, "NewEntryCol");
            this.NewEntryCol.Name = "NewEntryCol";
            // 
            // IncludeFolderForm
            // 
            this.AcceptButton = this.OK_btn;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.Cancel_btn;
            this.Controls.Add(this.Advanced_btn);
            this.Controls.Add(this.ImportResult);
            this.Controls.Add(this.Import_btn);
            this.Controls.Add(this.Explore_btn);
            this.Controls.Add(this.OK_btn);
            this.Controls.Add(this.Cancel_btn);
            this.Controls.Add(this.Help_btn);
            this.Controls.Add(this.Remove_btn);
            this.Controls.Add(this.Add_btn);
            this.Controls.Add(this.DirModel_grdView);
            this.Name = "IncludeFolderForm";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this.DirModel_grdView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView DirModel_grdView;
        private System.Windows.Forms.Button Add_btn;
        private System.Windows.Forms.Button Remove_btn;
        private System.Windows.Forms.Button Help_btn;
        private System.Windows.Forms.Button Cancel_btn;
        private System.Windows.Forms.Button OK_btn;
        private System.Windows.Forms.Button Import_btn;
        private System.Windows.Forms.Label ImportResult;
        private System.Windows.Forms.Button Explore_btn;
        private System.Windows.Forms.Button Advanced_btn;
        /// <summary>
        /// Column order here sets the cl_ indexes used throughout the form file.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn FolderNameCol;
        private System.Windows.Forms.DataGridViewComboBoxColumn OfficeModeCol;
        private System.Windows.Forms.DataGridViewComboBoxColumn FieldModeCol;
        private System.Windows.Forms.DataGridViewCheckBoxColumn RecurseCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn PathCol;
        /// <summary>
        /// The Path and NewEntry columns hold the data that the form logic reads back. FillWeight 1
        /// for the path column keeps it nearly hidden.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn NewEntryCol;
    }
}
