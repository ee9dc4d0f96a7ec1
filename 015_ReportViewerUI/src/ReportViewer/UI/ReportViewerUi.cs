/*
 * Shows a report browser: a tree of reports, a checked list of subreports, a read-only description
 * box and a Crystal Reports viewer, all laid out by the designer part. Every lookup, load,
 * subreport update and export goes through m_controller, which must be set before PopulateTv or
 * any tree selection. Selecting a tree node loads that report, rebuilds the subreport list and
 * description, applies subreport parameters and data sources, and then hands its ReportDocument to
 * the viewer. Checking subreports sends every visible item's state to the controller and
 * re-renders the report, while Load replaces the viewer's export button with custom export and PDF
 * buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using ReportViewer.Interfaces;
using ReportViewerUI.Configuration;
using ReportViewerUI.Services;

namespace ReportViewer.UI
{
    public partial class ReportViewerUi : Form, IReportViewerUi
    {
        #region fields

        /// <summary>
        /// Zoom percentage restored by Ctrl+0 and the starting value of m_previousZoomFactor.
        /// </summary>
        private const    int                 INITIALZOOMFACTOR = 100;
        private readonly ILocalizationService m_resourceManager;

        /// <summary>
        /// Last zoom reported by the viewer's ViewZoom event; keyboard zoom steps 25 from it, e.g.
        /// 100 becomes 125 on Ctrl+Add and 75 on Ctrl+Subtract.
        /// </summary>
        private int m_previousZoomFactor = INITIALZOOMFACTOR;
        /// <summary>
        /// Index of the item whose description is currently set as the list's tooltip; MouseMove
        /// only calls SetToolTip when the hovered index differs from it.
        /// </summary>
        private int m_toolTipIndex;
        private readonly ToolTip m_toolTipHelper = new ToolTip();

        /// <summary>
        /// These three buttons stay null until ArrangeButtonLayout runs on Load, which is why
        /// ToggleButton accepts null.
        /// </summary>
        private ToolStripButton m_pdfExportButton;
        private ToolStripButton m_exportButton;
        private ToolStripButton m_printButton;

        /// <summary>
        /// True while UpdateReportRelatedControls refills the list, so SubReportsListBox_ItemCheck
        /// returns at once for any ItemCheck raised during the rebuild instead of sending it back
        /// to the controller.
        /// </summary>
        private bool m_boUpdateWhenLoadingReportInProgress;

        /// <summary>
        /// Menu texts read once here and swapped in SubReportsMenuStrip_Opening depending on
        /// whether every item is checked.
        /// </summary>
        private readonly string m_selectAllText;
        private readonly string m_unselectAllText;

        #endregion

        /// <summary>
        /// Set from outside after construction and used by every report operation of this form, so
        /// it must be assigned before the tree is populated.
        /// </summary>
        public IReportViewerController m_controller { get; set; }

        #region ctor

        public ReportViewerUi(ILocalizationService resourceManager)
        {
            // InitializeComponent has to run first so the controls exist when PopulateControlTexts
            // is given the form and when ViewZoom is subscribed below.
            InitializeComponent();
            m_resourceManager = resourceManager;
            m_resourceManager.PopulateControlTexts(this);
            m_selectAllText   = m_resourceManager.GetString("SELECT_ALL");
            m_unselectAllText = m_resourceManager.GetString("UNSELECT_ALL");
            CrystalReportViewer.ViewZoom += CrystalReportViewer_ViewZoom;
        }

        #endregion

        #region IReportViewerUi

        public void PopulateTv()
        {
            try 
            {
                // clear the TreeView and insert the tree nodes provided by the controller
                tvReportStructure.Nodes.Clear();

                // The controller adds nodes straight into the tree's collection; if it throws, the
                // error is shown and the tree keeps whatever nodes the controller had added.
                m_controller.SetReportStructure(tvReportStructure.Nodes);
                tvReportStructure.ExpandAll();
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"Error at populating ReportsStructure: " + ex.Message);
                return;
            }
        }

        #endregion


        private void ReportViewerUi_Load(object sender, EventArgs e)
        {
            ArrangeButtonLayout();
        }

        private void TvReportStructure_AfterSelect(object sender, TreeViewEventArgs e)
        {
            AfterSelect(e.Node);
            // Runs after the report is assigned; HidePageTabs does nothing while ReportSource is
            // still null.
            HidePageTabs();

            // Hides the subreport panel when the selected report has no visible subreports, then
            // sizes the splitter so the bottom panel fits the list, e.g. height 611 and list size
            // 126 give a splitter distance of 485.
            SplitContainerTreeViewSubReports.Panel2Collapsed = m_SubReportsListBox.Items.Count == 0;
            SplitContainerTreeViewSubReports.SplitterDistance = SplitContainerTreeViewSubReports.Height - GetListBoxSize();
        }

        private int GetListBoxSize()
        {
            // Preferred height plus top margin; with the designer margin of 5 and a preferred
            // height of 121 this returns 126.
            return m_SubReportsListBox.PreferredHeight + m_SubReportsListBox.Margin.Top;
        }

        #region helper methods

        private void AfterSelect(TreeNode selectedTreeNode)
        {
            try
            {
                // The controller maps the node to a report; a null result only empties the list
                // and leaves the viewer showing the previous report.
                var clickedReport = m_controller.GetReport(selectedTreeNode);
                if(clickedReport == null)
                {
                    // otherwise previous values are filled into the SubReportListBox 
                    // and a null reference exception will be thrown when any subReports are called in ReportDoc
                    m_SubReportsListBox.Items.Clear();
                    return;
                }
                DisplayReportInView(clickedReport);
            }
            catch (ApplicationException ex)
            {
                // Catch clauses run from specific types down to Exception, so each failure type
                // gets its own localized prefix and any other exception still ends in a message
                // box.
                MessageBox.Show(m_resourceManager.GetString("ERROR_ENGINE_EXCEPTION") + ex.Message);
            }
            catch (System.Runtime.InteropServices.SEHException ex)
            {
                MessageBox.Show(m_resourceManager.GetString("ERROR_SEHEXCEPTION") + ex.Message);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                MessageBox.Show(m_resourceManager.GetString("ERROR_COMEXCEPTION") + ex.Message);
            }
            catch (System.IO.FileNotFoundException ex)
            {
                MessageBox.Show(m_resourceManager.GetString("ERROR_FILE_NOT_FOUND") + ex.Message);

            }
            catch (Exception ex)
            {
                MessageBox.Show(m_resourceManager.GetString("ERROR_GENERALEXCEPTION") + ex.Message);
            }
        }

        private void DisplayReportInView(ICrystalReportDocument clickedReport)
        {
            // Order matters: the list and description are built from the loaded report, parameters
            // and data sources are applied next, and the viewer receives the document only last.
            // LoadReport shows its own errors and returns normally, so the remaining steps still
            // run after a failed load.
            LoadReport(clickedReport);
            UpdateReportRelatedControls();
            m_controller.SelectedReport.SetSubReportParameters();
            HandleDataSources();
            SetReportSourceAndRefresh();
        }

        private void LoadReport(ICrystalReportDocument clickedReport)
        {
            try
            {
                m_controller.LoadReport(clickedReport);
            }
            catch (Exception ex)
            {
                MessageBox.Show(m_resourceManager.GetString("ERROR_LOADINGREPORTS") + "\n" +
                    ex.Message);
            }
        }

        private void SetReportSourceAndRefresh()
        {
            // Replaces the designer-created ReportDocument field with the controller's document
            // before assigning it to the viewer.
            ReportDocument = m_controller.SelectedReport.ReportDoc.ReportDocument;
            CrystalReportViewer.ReportSource = ReportDocument;
            CrystalReportViewer.Refresh();
        }

        private void UpdateReportRelatedControls()
        {
            m_boUpdateWhenLoadingReportInProgress = true;
            m_SubReportsListBox.Items.Clear();

            // Each entry pairs a subreport's config with its enabled state; entries with
            // ShowReportInUI false never reach the list, so later updates built from the list
            // leave them out.
            foreach(KeyValuePair<ReportConfigInfos, bool> kvp in m_controller.GetEnabledSubreportNames())
            {
                // hide subreports that should not be shown to the user (for combined reports)
                if(kvp.Key.ShowReportInUI)
                {
                    m_SubReportsListBox.Items.Add(kvp.Key, kvp.Value);
                }
            }

            // The description comes from the controller and replaces any subreport description
            // shown before; tbDescription_TextChanged then collapses or opens its panel.
            m_tbDescription.Text            = m_controller.GetDescriptionOfSelectedReportOrSubReport();
            m_boUpdateWhenLoadingReportInProgress = false;
        }

        private void HandleDataSources()
        {
            m_controller.HandleDataSourcesOfCurrentReport();
        }

        /// <summary>
        ///     When the Export button of the ReportViewer is clicked, the report is exported
        /// </summary>
        /// <param name="sender">Send from Object</param>
        /// <param name="e">Eventhandler</param>
        private void ExportButton_Click(object sender, EventArgs e)
        {
            m_controller.SelectedReport.Export();
        }

        private void ExportToPdfButton_Click(object sender, EventArgs e)
        {
            m_controller.SelectedReport.ExportToPdf();
        }

        /// <summary>
        ///     Keyboard shortcuts for printing, zooming and paging through the report
        /// </summary>
        /// <param name="sender">Send from Object</param>
        /// <param name="e">Eventhandler</param>
        private void ReportViewerUi_KeyDown(object sender, KeyEventArgs e)
        {
            // With Ctrl held only the four shortcuts below apply and the method returns, so
            // Ctrl+PageUp does not page; KeyPreview on the form lets these keys arrive even while
            // a child control has focus.
            if(e.Control)
            {
                switch(e.KeyCode)
                {
                    // Strg + P => Print report
                    // Strg + + => Zoom in
                    // Strg + - => Zoom out
                    // Strg + 0 => Zoom to 100%
                    case Keys.P:
                        CrystalReportViewer.PrintReport();
                        break;

                    case Keys.Add:
                        // Keys.Add and Keys.Subtract are the numeric-keypad plus and minus keys.
                        CrystalReportViewer.Zoom(m_previousZoomFactor + 25);
                        break;

                    case Keys.Subtract:
                        CrystalReportViewer.Zoom(m_previousZoomFactor - 25);
                        break;

                    case Keys.D0:
                        CrystalReportViewer.Zoom(INITIALZOOMFACTOR);
                        break;
                }
                return;
            }

            switch(e.KeyCode)
            {
                // PageUp => Show previous page of report
                case Keys.PageUp:
                    CrystalReportViewer.ShowPreviousPage();
                    break;

                    // PageDown => Show next page of report
                case Keys.PageDown:
                    CrystalReportViewer.ShowNextPage();
                    break;
            }
        }


        /// <summary>
        /// Shrinks the tab strip of each TabControl directly inside the viewer's PageView to a
        /// fixed 0x1 item size, so the page tabs take no visible space; only direct children are
        /// searched.
        /// </summary>
        private void HidePageTabs()
        {
            if(CrystalReportViewer.ReportSource == null)
                return;

            foreach(object ctrl in CrystalReportViewer.Controls)
            {
                if(ctrl is PageView)
                {
                    foreach(object ct in (ctrl as PageView).Controls)
                    {
                        if(ct is TabControl)
                        {
                            var control = (TabControl)ct;
                            control.ItemSize = new System.Drawing.Size(0, 1);
                            control.SizeMode = TabSizeMode.Fixed;
                        }
                    }
                }
            }
        }

        private void ArrangeButtonLayout()
        {
            // Four standard buttons are hidden before the toolbar is edited; each ToolStrip among
            // the viewer's direct child controls then gets the custom buttons.
            CrystalReportViewer.ShowCopyButton           = false;
            CrystalReportViewer.ShowRefreshButton        = false;
            CrystalReportViewer.ShowGroupTreeButton      = false;
            CrystalReportViewer.ShowParameterPanelButton = false;

            foreach(object ctrl in CrystalReportViewer.Controls)
            {
                if(ctrl is ToolStrip)
                {
                    SetupToolStrip(ctrl);
                }
            }
        }

        private void SetupToolStrip(object control)
        {
            var toolStrip = (ToolStrip) control;
            // Export setup must run first because it expects the viewer's export button at index
            // 0; traced: [export, print, ...] -> remove -> [print, ...] -> insert export at 1 ->
            // [print, export, ...] -> insert PDF at 1 -> [print, PDF, export, ...].
            SetupExportButton(toolStrip);
            SetupPdfExportButton(toolStrip);
        }

        private void SetupPdfExportButton(ToolStrip toolStrip)
        {
            var img = ReportViewerUI.Properties.Resources.pdficon_small;
            m_pdfExportButton = new ToolStripButton(img)
            {
                ToolTipText = m_resourceManager.GetString("EXPORT_TO_PDF")
            };
            m_pdfExportButton.Click += ExportToPdfButton_Click;

            // The PDF Export Button will be inserted as second button right next to the Print Button
            toolStrip.Items.Insert(1, m_pdfExportButton);
        }

        private void SetupExportButton(ToolStrip toolStrip)
        {
            // The viewer's own export button is initially at Index 0; it is replaced by an own button using its image,
            // afterwards the print button is at Index 0
            var viewerExportButton = ((ToolStripButton)toolStrip.Items[0]);
            toolStrip.Items.Remove(viewerExportButton);
            // After the removal the print button sits at index 0 and is kept so ItemCheck can
            // enable or disable it.
            m_printButton = ((ToolStripButton)toolStrip.Items[0]);

            // The new button reuses the removed button's image but its Click calls the
            // controller's Export.
            m_exportButton = new ToolStripButton(viewerExportButton.Image)
            {
                ToolTipText = m_resourceManager.GetString("EXPORT")
            };
            m_exportButton.Click += ExportButton_Click;

            // The Export Button will be inserted as second button right next to the Print Button
            toolStrip.Items.Insert(1, m_exportButton);
        }

		#endregion

		#region ReportViewer-Events

		/// <summary>
		/// Save the previous zoom factor of the CrystalReportViewer
		/// </summary>
		/// <param name="source">ZoomEventHandler from ReportViewer</param>
		/// <param name="e">Event containding Zoomfactor</param>
		private void CrystalReportViewer_ViewZoom(object source, ZoomEventArgs e)
		{
			// Keeping this value current lets the next Ctrl+Add or Ctrl+Subtract step from the
			// zoom last reported.
			m_previousZoomFactor = e.NewZoomFactor;
		}

        #endregion

        #region SubReportsListBox-Events

        private void SubReportsListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            try
            {
                // ItemCheck fires before the item's state changes, so the steps below read the
                // pending value from e.NewValue rather than from CheckedItems alone.
                if(m_boUpdateWhenLoadingReportInProgress)
                    return;

                // Disables print and both exports while the last checked subreport is being
                // unchecked, and enables them for any other change.
                bool boButtonsEnabled = ButtonsEnabled(e);
                ToggleButton(m_pdfExportButton, boButtonsEnabled);
                ToggleButton(m_exportButton, boButtonsEnabled);
                ToggleButton(m_printButton, boButtonsEnabled);

                UpdateSubReportParametersInSelectedReport(e);

                // restore focus (for some reason lost after updating reports)
                m_SubReportsListBox.Focus();
            }
            catch (Exception)
            {
            }
        }

        private void UpdateSubReportParametersInSelectedReport(ItemCheckEventArgs eventArgument)
        {
            Dictionary<ReportConfigInfos, bool> subReportsEnabled = GetSubReportParametersFromCheckboxes(eventArgument);
            UpdateSubReportParametersFromConfigInfosDictionary(subReportsEnabled);
        }

        private void UpdateSubReportParametersFromConfigInfosDictionary(Dictionary<ReportConfigInfos, bool> dic)
        {
            // The controller is updated first; data sources and the viewer's source are then
            // re-applied, and only a missing file is turned into a message here.
            m_controller.UpdateEnabledSubreports(dic);
            try
            {
                HandleDataSources();
                SetReportSourceAndRefresh();
            }
            catch (System.IO.FileNotFoundException ex)
            {
                MessageBox.Show(m_resourceManager.GetString("ERROR_FILE_NOT_FOUND") + ex.Message);
            }
        }

        private Dictionary<ReportConfigInfos, bool> GetSubReportParametersFromCheckboxes(ItemCheckEventArgs eventArgument)
        {
            // One entry per visible list item, using the pending state for the item being changed
            // and the current checked state for all others.
            var subReportsEnabled = new Dictionary<ReportConfigInfos, bool>();

            foreach(ReportConfigInfos subReport in m_SubReportsListBox.Items)
            {
                bool itemIsEnabled = CheckedListBoxItemIsChecked(subReport, eventArgument);
                subReportsEnabled.Add(subReport, itemIsEnabled);
            }
            return subReportsEnabled;
        }

        private bool CheckedListBoxItemIsChecked(object item, ItemCheckEventArgs e)
        {
            // IndexOf returns the first equal item's index, so the pending-state override applies
            // only to the item at e.Index.
            if(m_SubReportsListBox.Items.IndexOf(item) != e.Index)
                return m_SubReportsListBox.CheckedItems.Contains(item);

            // if the item is the same index as the index of the listbox,
            // we need to override the SubReportsId Enabled state as the checkstate will be set after this event type
            return e.NewValue == CheckState.Checked;
        }

        /// <summary>
        /// Returns false only when exactly one item is checked and the change is to Unchecked, e.g.
        /// Count 1 with Unchecked gives false, Count 2 with Unchecked gives true, Count 0 with
        /// Checked gives true.
        /// </summary>
        private bool ButtonsEnabled(ItemCheckEventArgs e)
        {
            // don't enable/disable buttons unless only last item will be enabled or disabled
            return m_SubReportsListBox.CheckedItems.Count != 1 || e.NewValue != CheckState.Unchecked;
        }

        private void ToggleButton(ToolStripButton button, bool boEnable)
        {
            if (button == null)
                return;

            button.Enabled = boEnable;
        }


        private void SubReportsListBox_MouseMove(object sender, MouseEventArgs e)
        {
            // IndexFromPoint returns -1 when no item lies under the point; the tooltip then keeps
            // its last text and is only set again when another item is entered.
            if(m_toolTipIndex != m_SubReportsListBox.IndexFromPoint(e.Location))
            {
                m_toolTipIndex = m_SubReportsListBox.IndexFromPoint(m_SubReportsListBox.PointToClient(Control.MousePosition));
                if(m_toolTipIndex > -1)
                {
                    if(m_SubReportsListBox.Items[m_toolTipIndex] is ReportConfigInfos reportInfo)
                    {
                        m_toolTipHelper.SetToolTip(m_SubReportsListBox, reportInfo.Description);
                    }
                }
            }
        }

        private void SubReportsListBox_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.Control && e.KeyCode == Keys.A)
            {
                // Ctrl+A always checks every item; no shortcut here unchecks them.
                SelectAllSubreportsAndUpdateControl(true);
            }
        }

        private void SelectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Tag holds the bool set in SubReportsMenuStrip_Opening: true to check all items,
            // false to uncheck all.
            if(m_selectAllToolStripMenuItem.Tag != null)
            {
                SelectAllSubreportsAndUpdateControl((bool)m_selectAllToolStripMenuItem.Tag);
            }
        }

        private void SelectAllSubreportsAndUpdateControl(bool select)
        {
            // The controller is updated and the report re-rendered first;
            // UpdateReportRelatedControls then rebuilds the list from the controller's state, so
            // the checkboxes follow what the controller holds.
            SelectAllSubreports(select);
            UpdateReportRelatedControls();
            // Buttons are only switched on here; unchecking all leaves them in their current
            // state.
            if(select)
            {
                ToggleButton(m_pdfExportButton, true);
                ToggleButton(m_exportButton, true);
                ToggleButton(m_printButton, true);
            }
        }

        private void SelectAllSubreports(bool select)
        {
            Dictionary<ReportConfigInfos, bool> subReports = GetAllConfigInfosAsSelectedOrNotSelected(select);
            UpdateSubReportParametersFromConfigInfosDictionary(subReports);
        }

        private Dictionary<ReportConfigInfos, bool> GetAllConfigInfosAsSelectedOrNotSelected(bool select)
        {
            // Every item maps to the same flag; the cast relies on the list holding only
            // ReportConfigInfos, as UpdateReportRelatedControls adds them.
            return m_SubReportsListBox.Items.Cast<ReportConfigInfos>().ToDictionary(r => r, r => select);
        }

        private void SubReportsMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Offers select all while any item is unchecked; when all are checked, including an
            // empty list where both counts are 0, it offers unselect all.
            bool isSelectAll = m_SubReportsListBox.CheckedItems.Count != m_SubReportsListBox.Items.Count;
            if(isSelectAll)
            {
                m_selectAllToolStripMenuItem.Text = m_selectAllText;
                m_selectAllToolStripMenuItem.Tag  = true;
            }
            else
            {
                m_selectAllToolStripMenuItem.Text = m_unselectAllText;
                m_selectAllToolStripMenuItem.Tag  = false;
            }
        }

        private void SubReportsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // change description text
            if(!(m_SubReportsListBox.SelectedItem is ReportConfigInfos config))
            {
                // With no selected item the description is emptied, which collapses its panel
                // through tbDescription_TextChanged.
                m_tbDescription.Text = string.Empty;
                return;
            }
            m_tbDescription.Text = config.Description;
        }

        private void tbDescription_TextChanged(object sender, EventArgs e)
        {
            // show description textbox area only if there is something to show
            SplitContainerDescription.Panel2Collapsed = m_tbDescription.Text.Length <= 0;

            // When shown, the description panel gets about 100 pixels at the bottom, e.g. height
            // 962 puts the splitter at 862, leaving 962 - 862 - 6 = 94 pixels after the splitter
            // width.
            if(!SplitContainerDescription.Panel2Collapsed)
            {
                SplitContainerDescription.SplitterDistance = SplitContainerDescription.Height - 100;
            }
        }

        #endregion
    }
}
