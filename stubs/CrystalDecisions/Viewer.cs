// Stand-in for the Crystal Reports WinForms viewer (CrystalDecisions.Windows.Forms); the renderer is not
// rebuilt. The viewer holds its own toolbar (export at [0], print at [1]) and a PageView with a TabControl
// whose page lists the rows of the report source (see ReportDocument.Rows). Printing is a device and does nothing.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
	public enum ToolPanelViewType { None, GroupTree, ParameterPanel }

	public class ZoomEventArgs : EventArgs
	{
		public ZoomEventArgs(int newZoomFactor)
		{
			NewZoomFactor = newZoomFactor;
		}

		public int NewZoomFactor { get; }
	}

	public class PageView : Control
	{
	}

	public class CrystalReportViewer : UserControl
	{
		private readonly TabControl m_pages = new TabControl { Dock = DockStyle.Fill };
		private int m_zoomFactor = 100;

		public CrystalReportViewer()
		{
			var pageView = new PageView { Dock = DockStyle.Fill };
			pageView.Controls.Add(m_pages);
			var toolStrip = new ToolStrip();
			toolStrip.Items.Add(new ToolStripButton(Glyph("E")) { ToolTipText = "Export" });
			toolStrip.Items.Add(new ToolStripButton(null, Glyph("P"), (s, e) => PrintReport()) { ToolTipText = "Print" });
			Controls.Add(pageView);
			Controls.Add(toolStrip);
		}

		public object ReportSource { get; set; }
		public int ActiveViewIndex { get; set; }
		public bool EnableDrillDown { get; set; }
		public bool ShowCloseButton { get; set; }
		public bool ShowLogo { get; set; }
		public bool ShowCopyButton { get; set; }
		public bool ShowRefreshButton { get; set; }
		public bool ShowGroupTreeButton { get; set; }
		public bool ShowParameterPanelButton { get; set; }
		public ToolPanelViewType ToolPanelView { get; set; }

		public event EventHandler<ZoomEventArgs> ViewZoom;

		/// <summary>
		/// Shows the report source again: one page with a line for each of its rows.
		/// </summary>
		public override void Refresh()
		{
			m_pages.TabPages.Clear();
			if (ReportSource is ReportDocument report && report.IsLoaded)
			{
				var page = new TabPage(report.Name);
				page.Controls.Add(new TextBox
				{
					Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false,
					Font = new Font(FontFamily.GenericSansSerif, 9f * m_zoomFactor / 100),
					Text = string.Join(Environment.NewLine, report.Rows().Select(r => string.Join("   ", r)))
				});
				m_pages.TabPages.Add(page);
			}
			base.Refresh();
		}

		public void Zoom(int zoomFactor)
		{
			m_zoomFactor = Math.Max(25, zoomFactor);
			foreach (TabPage page in m_pages.TabPages)
				page.Controls[0].Font = new Font(FontFamily.GenericSansSerif, 9f * m_zoomFactor / 100);
			ViewZoom?.Invoke(this, new ZoomEventArgs(m_zoomFactor));
		}

		public void ShowNextPage()
		{
			m_pages.SelectedIndex = Math.Min(m_pages.SelectedIndex + 1, m_pages.TabCount - 1);
		}

		public void ShowPreviousPage()
		{
			m_pages.SelectedIndex = Math.Max(m_pages.SelectedIndex - 1, 0);
		}

		public void PrintReport()
		{
		}

		private static Image Glyph(string letter)
		{
			var image = new Bitmap(16, 16);
			using (var g = Graphics.FromImage(image))
				g.DrawString(letter, new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold), Brushes.Black, 2, 1);
			return image;
		}
	}
}
