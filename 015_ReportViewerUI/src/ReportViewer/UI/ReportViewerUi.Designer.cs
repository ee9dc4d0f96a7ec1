using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;

namespace ReportViewer.UI
{
    public partial class ReportViewerUi
    {
        private IContainer components;

        private SplitContainer      splitContainerUiCrViewer;
        private TreeView            tvReportStructure;
        private CrystalReportViewer CrystalReportViewer;
        private ReportDocument      ReportDocument;
        private CheckedListBox      m_SubReportsListBox;
        private SplitContainer      SplitContainerTreeViewSubReports;
        private ContextMenuStrip    m_subReportstMenuStrip;
        private ToolStripMenuItem   m_selectAllToolStripMenuItem;
        private SplitContainer      SplitContainerDescription;
        private TextBox             m_tbDescription;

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
            components                       = new Container();
            splitContainerUiCrViewer         = new SplitContainer();
            SplitContainerDescription        = new SplitContainer();
            SplitContainerTreeViewSubReports = new SplitContainer();
            tvReportStructure                = new TreeView();
            m_SubReportsListBox              = new CheckedListBox();
            m_subReportstMenuStrip           = new ContextMenuStrip(components);
            m_selectAllToolStripMenuItem     = new ToolStripMenuItem();
            m_tbDescription                  = new TextBox();
            CrystalReportViewer              = new CrystalReportViewer();
            ReportDocument                   = new ReportDocument();

            ((ISupportInitialize)splitContainerUiCrViewer).BeginInit();
            splitContainerUiCrViewer.Panel1.SuspendLayout();
            splitContainerUiCrViewer.Panel2.SuspendLayout();
            splitContainerUiCrViewer.SuspendLayout();
            ((ISupportInitialize)SplitContainerDescription).BeginInit();
            SplitContainerDescription.Panel1.SuspendLayout();
            SplitContainerDescription.Panel2.SuspendLayout();
            SplitContainerDescription.SuspendLayout();
            ((ISupportInitialize)SplitContainerTreeViewSubReports).BeginInit();
            SplitContainerTreeViewSubReports.Panel1.SuspendLayout();
            SplitContainerTreeViewSubReports.Panel2.SuspendLayout();
            SplitContainerTreeViewSubReports.SuspendLayout();
            m_subReportstMenuStrip.SuspendLayout();
            SuspendLayout();

            // splitContainerUiCrViewer
            splitContainerUiCrViewer.Dock       = DockStyle.Fill;
            splitContainerUiCrViewer.FixedPanel = FixedPanel.Panel1;
            splitContainerUiCrViewer.Location   = new Point(0, 0);
            splitContainerUiCrViewer.Margin     = new Padding(4, 5, 4, 5);
            splitContainerUiCrViewer.Name       = "splitContainerUiCrViewer";
            splitContainerUiCrViewer.Panel1.Controls.Add(SplitContainerDescription);
            splitContainerUiCrViewer.Panel2.Controls.Add(CrystalReportViewer);
            splitContainerUiCrViewer.Size             = new Size(1701, 962);
            splitContainerUiCrViewer.SplitterDistance = 350;
            splitContainerUiCrViewer.SplitterWidth    = 6;
            splitContainerUiCrViewer.TabIndex         = 0;

            // SplitContainerDescription
            SplitContainerDescription.Dock        = DockStyle.Fill;
            SplitContainerDescription.Location    = new Point(0, 0);
            SplitContainerDescription.Name        = "SplitContainerDescription";
            SplitContainerDescription.Orientation = Orientation.Horizontal;
            SplitContainerDescription.Panel1.Controls.Add(SplitContainerTreeViewSubReports);
            SplitContainerDescription.Panel2.Controls.Add(m_tbDescription);
            SplitContainerDescription.Size             = new Size(350, 962);
            SplitContainerDescription.SplitterDistance = 611;
            SplitContainerDescription.SplitterWidth    = 6;
            SplitContainerDescription.TabIndex         = 1;

            // SplitContainerTreeViewSubReports
            SplitContainerTreeViewSubReports.Dock        = DockStyle.Fill;
            SplitContainerTreeViewSubReports.FixedPanel  = FixedPanel.Panel2;
            SplitContainerTreeViewSubReports.Location    = new Point(0, 0);
            SplitContainerTreeViewSubReports.Margin      = new Padding(4, 5, 4, 5);
            SplitContainerTreeViewSubReports.Name        = "SplitContainerTreeViewSubReports";
            SplitContainerTreeViewSubReports.Orientation = Orientation.Horizontal;
            SplitContainerTreeViewSubReports.Panel1.Controls.Add(tvReportStructure);
            SplitContainerTreeViewSubReports.Panel2.Controls.Add(m_SubReportsListBox);
            SplitContainerTreeViewSubReports.Size             = new Size(350, 611);
            SplitContainerTreeViewSubReports.SplitterDistance = 386;
            SplitContainerTreeViewSubReports.SplitterWidth    = 6;
            SplitContainerTreeViewSubReports.TabIndex         = 0;

            // tvReportStructure
            tvReportStructure.Dock             = DockStyle.Fill;
            tvReportStructure.Location         = new Point(0, 0);
            tvReportStructure.Margin           = new Padding(4, 5, 4, 5);
            tvReportStructure.Name             = "tvReportStructure";
            tvReportStructure.ShowNodeToolTips = true;
            tvReportStructure.Size             = new Size(350, 286);
            tvReportStructure.TabIndex         = 2;
            tvReportStructure.AfterSelect     += TvReportStructure_AfterSelect;

            // m_SubReportsListBox
            m_SubReportsListBox.CheckOnClick          = true;
            m_SubReportsListBox.ContextMenuStrip      = m_subReportstMenuStrip;
            m_SubReportsListBox.Dock                  = DockStyle.Fill;
            m_SubReportsListBox.FormattingEnabled     = true;
            m_SubReportsListBox.Location              = new Point(0, 0);
            m_SubReportsListBox.Margin                = new Padding(4, 5, 4, 5);
            m_SubReportsListBox.Name                  = "m_SubReportsListBox";
            m_SubReportsListBox.Size                  = new Size(350, 121);
            m_SubReportsListBox.TabIndex              = 3;
            m_SubReportsListBox.ItemCheck            += SubReportsListBox_ItemCheck;
            m_SubReportsListBox.SelectedIndexChanged += SubReportsListBox_SelectedIndexChanged;
            m_SubReportsListBox.KeyDown              += SubReportsListBox_KeyDown;
            m_SubReportsListBox.MouseMove            += SubReportsListBox_MouseMove;

            // m_subReportstMenuStrip
            m_subReportstMenuStrip.ImageScalingSize = new Size(24, 24);
            m_subReportstMenuStrip.Items.AddRange(new ToolStripItem[] { m_selectAllToolStripMenuItem });
            m_subReportstMenuStrip.Name     = "m_subReportstMenuStrip";
            m_subReportstMenuStrip.Size     = new Size(350, 26);
            m_subReportstMenuStrip.Opening += SubReportsMenuStrip_Opening;

            // m_selectAllToolStripMenuItem
            m_selectAllToolStripMenuItem.Name   = "m_selectAllToolStripMenuItem";
            m_selectAllToolStripMenuItem.Size   = new Size(350, 22);
            m_selectAllToolStripMenuItem.Tag    = "";
            m_selectAllToolStripMenuItem.Text   = "SELECT_ALL";
            m_selectAllToolStripMenuItem.Click += SelectAllToolStripMenuItem_Click;

            // m_tbDescription
            m_tbDescription.Dock         = DockStyle.Fill;
            m_tbDescription.Location     = new Point(0, 0);
            m_tbDescription.Margin       = new Padding(4, 5, 4, 5);
            m_tbDescription.Multiline    = true;
            m_tbDescription.Name         = "m_tbDescription";
            m_tbDescription.ReadOnly     = true;
            m_tbDescription.ScrollBars   = ScrollBars.Vertical;
            m_tbDescription.Size         = new Size(350, 159);
            m_tbDescription.TabIndex     = 0;
            m_tbDescription.TextChanged += tbDescription_TextChanged;

            // CrystalReportViewer
            CrystalReportViewer.ActiveViewIndex = -1;
            CrystalReportViewer.BorderStyle     = BorderStyle.FixedSingle;
            CrystalReportViewer.Cursor          = Cursors.Default;
            CrystalReportViewer.Dock            = DockStyle.Fill;
            CrystalReportViewer.EnableDrillDown = false;
            CrystalReportViewer.Location        = new Point(0, 0);
            CrystalReportViewer.Margin          = new Padding(4, 5, 4, 5);
            CrystalReportViewer.Name            = "CrystalReportViewer";
            CrystalReportViewer.ShowCloseButton = false;
            CrystalReportViewer.ShowLogo        = false;
            CrystalReportViewer.Size            = new Size(1411, 962);
            CrystalReportViewer.TabIndex        = 0;
            CrystalReportViewer.ToolPanelView   = ToolPanelViewType.None;

            // ReportViewerUi
            ClientSize = new Size(1701, 962);
            Controls.Add(splitContainerUiCrViewer);
            KeyPreview    = true;
            Margin        = new Padding(4, 5, 4, 5);
            Name          = "ReportViewerUi";
            ShowIcon      = false;
            ShowInTaskbar = false;
            Text          = "REPORTVIEWER";
            Load         += ReportViewerUi_Load;
            KeyDown      += ReportViewerUi_KeyDown;

            splitContainerUiCrViewer.Panel1.ResumeLayout(false);
            splitContainerUiCrViewer.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainerUiCrViewer).EndInit();
            splitContainerUiCrViewer.ResumeLayout(false);
            SplitContainerDescription.Panel1.ResumeLayout(false);
            SplitContainerDescription.Panel2.ResumeLayout(false);
            SplitContainerDescription.Panel2.PerformLayout();
            ((ISupportInitialize)SplitContainerDescription).EndInit();
            SplitContainerDescription.ResumeLayout(false);
            SplitContainerTreeViewSubReports.Panel1.ResumeLayout(false);
            SplitContainerTreeViewSubReports.Panel2.ResumeLayout(false);
            ((ISupportInitialize)SplitContainerTreeViewSubReports).EndInit();
            SplitContainerTreeViewSubReports.ResumeLayout(false);
            m_subReportstMenuStrip.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
