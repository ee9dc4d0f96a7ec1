using System.Windows.Forms;

namespace Navigator {
    partial class ExtendedTreeView {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
        this.m_tbSearch = new System.Windows.Forms.TextBox();
        this.m_lbEntitySearch = new System.Windows.Forms.ListBox();
        this.m_tvTree = new System.Windows.Forms.TreeView();
        this.splitContainer1 = new System.Windows.Forms.SplitContainer();
        this.panel1 = new System.Windows.Forms.Panel();
        this.panel2 = new System.Windows.Forms.Panel();
        this.m_bnNext = new System.Windows.Forms.Button();
        this.m_bnPrev = new System.Windows.Forms.Button();
        ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
        this.splitContainer1.Panel1.SuspendLayout();
        this.splitContainer1.Panel2.SuspendLayout();
        this.splitContainer1.SuspendLayout();
        this.panel1.SuspendLayout();
        this.panel2.SuspendLayout();
        this.SuspendLayout();
        // 
        // m_tbSearch
        // 
        this.m_tbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.m_tbSearch.Location = new System.Drawing.Point(0, 1);
        this.m_tbSearch.Name = "m_tbSearch";
        this.m_tbSearch.Size = new System.Drawing.Size(126, 20);
        this.m_tbSearch.TabIndex = 3;
        this.m_tbSearch.TextChanged += new System.EventHandler(this.m_textBoxSearch_TextChanged);
        this.m_tbSearch.Enter += new System.EventHandler(this.m_textBoxSearch_Enter);
        this.m_tbSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.m_textBoxSearch_KeyPress);
        this.m_tbSearch.Leave += new System.EventHandler(this.m_textBoxSearch_Leave);
        // 
        // m_lbEntitySearch
        // 
        this.m_lbEntitySearch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.m_lbEntitySearch.FormattingEnabled = true;
        this.m_lbEntitySearch.Location = new System.Drawing.Point(0, 0);
        this.m_lbEntitySearch.Name = "m_lbEntitySearch";
        this.m_lbEntitySearch.Size = new System.Drawing.Size(167, 95);
        this.m_lbEntitySearch.TabIndex = 4;
        this.m_lbEntitySearch.SelectedIndexChanged += new System.EventHandler(this.m_listBoxEntitySearch_SelectedIndexChanged);
        // 
        // m_tvTree
        // 
        this.m_tvTree.Dock = System.Windows.Forms.DockStyle.Fill;
        this.m_tvTree.HideSelection = false;
        this.m_tvTree.Location = new System.Drawing.Point(0, 0);
        this.m_tvTree.Name = "m_tvTree";
        this.m_tvTree.Size = new System.Drawing.Size(167, 247);
        this.m_tvTree.TabIndex = 5;
        this.m_tvTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_tree_AfterSelect);
        // 
        // splitContainer1
        // 
        this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.splitContainer1.Location = new System.Drawing.Point(0, 0);
        this.splitContainer1.Name = "splitContainer1";
        this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
        // 
        // splitContainer1.Panel1
        // 
        this.splitContainer1.Panel1.Controls.Add(this.m_tvTree);
        // 
        // splitContainer1.Panel2
        // 
        this.splitContainer1.Panel2.Controls.Add(this.panel1);
        this.splitContainer1.Panel2.Controls.Add(this.m_lbEntitySearch);
        this.splitContainer1.Size = new System.Drawing.Size(167, 368);
        this.splitContainer1.SplitterDistance = 247;
        this.splitContainer1.TabIndex = 6;
        // 
        // panel1
        // 
        this.panel1.Controls.Add(this.panel2);
        this.panel1.Controls.Add(this.m_tbSearch);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panel1.Location = new System.Drawing.Point(0, 94);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(167, 23);
        this.panel1.TabIndex = 6;
        // 
        // panel2
        // 
        this.panel2.Controls.Add(this.m_bnNext);
        this.panel2.Controls.Add(this.m_bnPrev);
        this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
        this.panel2.Location = new System.Drawing.Point(125, 0);
        this.panel2.Name = "panel2";
        this.panel2.Size = new System.Drawing.Size(42, 23);
        this.panel2.TabIndex = 8;
        // 
        // m_bnNext
        // 
        this.m_bnNext.Location = new System.Drawing.Point(21, 0);
        this.m_bnNext.MaximumSize = new System.Drawing.Size(21, 21);
        this.m_bnNext.Name = "m_bnNext";
        this.m_bnNext.Size = new System.Drawing.Size(21, 21);
        this.m_bnNext.TabIndex = 5;
        this.m_bnNext.Text = "►";
        this.m_bnNext.UseVisualStyleBackColor = true;
        this.m_bnNext.Click += new System.EventHandler(this.m_buttonNext_Click);
        // 
        // m_bnPrev
        // 
        this.m_bnPrev.Dock = System.Windows.Forms.DockStyle.Left;
        this.m_bnPrev.Location = new System.Drawing.Point(0, 0);
        this.m_bnPrev.MaximumSize = new System.Drawing.Size(21, 21);
        this.m_bnPrev.Name = "m_bnPrev";
        this.m_bnPrev.Size = new System.Drawing.Size(21, 21);
        this.m_bnPrev.TabIndex = 6;
        this.m_bnPrev.Text = "◄";
        this.m_bnPrev.UseVisualStyleBackColor = true;
        this.m_bnPrev.Click += new System.EventHandler(this.m_buttonPrev_Click);
        // 
        // ExtendedTreeView
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.splitContainer1);
        this.Name = "ExtendedTreeView";
        this.Size = new System.Drawing.Size(167, 368);
        this.splitContainer1.Panel1.ResumeLayout(false);
        this.splitContainer1.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
        this.splitContainer1.ResumeLayout(false);
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.panel2.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    #endregion

    private TextBox m_tbSearch;
    private ListBox m_lbEntitySearch;
    private TreeView m_tvTree;
    private SplitContainer splitContainer1;
    private Panel panel1;
    private Panel panel2;
    private Button m_bnNext;
    private Button m_bnPrev;
}
}
