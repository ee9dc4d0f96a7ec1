using System.Windows.Forms;

namespace CommonClassification.UI
{
    partial class SelectItemsUI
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_tvItems = new System.Windows.Forms.TreeView();
            this.m_bnCancel = new System.Windows.Forms.Button();
            this.m_bnOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.m_tbSelectionName = new System.Windows.Forms.TextBox();
            this.m_tbSearch = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_tvItems
            // 
            this.m_tvItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tvItems.CheckBoxes = true;
            this.m_tvItems.Location = new System.Drawing.Point(12, 12);
            this.m_tvItems.Name = "m_tvItems";
            this.m_tvItems.Size = new System.Drawing.Size(527, 394);
            this.m_tvItems.TabIndex = 0;
            // 
            // m_bnCancel
            // 
            this.m_bnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_bnCancel.Location = new System.Drawing.Point(464, 436);
            this.m_bnCancel.Name = "m_bnCancel";
            this.m_bnCancel.Size = new System.Drawing.Size(75, 23);
            this.m_bnCancel.TabIndex = 1;
            this.m_bnCancel.Text = "CANCEL";
            this.m_bnCancel.UseVisualStyleBackColor = true;
            // 
            // m_bnOK
            // 
            this.m_bnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_bnOK.Location = new System.Drawing.Point(383, 436);
            this.m_bnOK.Name = "m_bnOK";
            this.m_bnOK.Size = new System.Drawing.Size(75, 23);
            this.m_bnOK.TabIndex = 2;
            this.m_bnOK.Text = "OK";
            this.m_bnOK.UseVisualStyleBackColor = true;
            this.m_bnOK.Click += new System.EventHandler(this.vBnOK_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 441);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "SELECTION_NAME";
            // 
            // m_tbSelectionName
            // 
            this.m_tbSelectionName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tbSelectionName.Location = new System.Drawing.Point(122, 438);
            this.m_tbSelectionName.Name = "m_tbSelectionName";
            this.m_tbSelectionName.Size = new System.Drawing.Size(255, 20);
            this.m_tbSelectionName.TabIndex = 4;
            // 
            // m_tbSearch
            // 
            this.m_tbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tbSearch.Location = new System.Drawing.Point(12, 412);
            this.m_tbSearch.Name = "m_tbSearch";
            this.m_tbSearch.Size = new System.Drawing.Size(527, 20);
            this.m_tbSearch.TabIndex = 5;
            // 
            // SelectItemsUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_bnCancel;
            this.ClientSize = new System.Drawing.Size(551, 471);
            this.Controls.Add(this.m_tbSearch);
            this.Controls.Add(this.m_tbSelectionName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_bnOK);
            this.Controls.Add(this.m_bnCancel);
            this.Controls.Add(this.m_tvItems);
            this.Name = "SelectItemsUI";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "SELECT_ITEMS";
            this.Load += new System.EventHandler(this.vSelectItemsUI_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TreeView m_tvItems;
        private System.Windows.Forms.Button m_bnCancel;
        private System.Windows.Forms.Button m_bnOK;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox m_tbSelectionName;
        private System.Windows.Forms.TextBox m_tbSearch;

        DialogResult ISelectItemsUI.ShowDialog()
        {
            return this.ShowDialog();
        }
    }
}
