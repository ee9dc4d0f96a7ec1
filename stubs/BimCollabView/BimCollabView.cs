// Stand-in for the third-party BCF Manager panel, which is neither shipped nor served: a plain
// window that lists the issues the host adds and zooms the host's view to an issue's viewpoint.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BCF_Manager
{
	/// <summary>
	/// Installs the App_Interface delegates the add-in relies on: AddIssues (the host pushes
	/// issues) and the zoom messages (App_Interface reports a failed zoom). Double-clicking an issue
	/// zooms to the viewpoint of its first comment.
	/// </summary>
	public class BimCollabView : Form
	{
		private readonly ListView m_issues = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
		private readonly PictureBox m_snapshot = new PictureBox { Dock = DockStyle.Right, Width = 320, SizeMode = PictureBoxSizeMode.Zoom };
		private readonly Label m_messages = new Label { Dock = DockStyle.Bottom, Height = 40 };
		private readonly List<string> m_zoomMessages = new List<string>();

		public BimCollabView()
		{
			Text = "BCF Manager - " + App_Interface.GetApplicationName();
			Width = 760;
			Height = 420;
			m_issues.Columns.Add("Title", 160);
			m_issues.Columns.Add("Description", 240);
			m_issues.SelectedIndexChanged += (s, e) => m_snapshot.Image = SelectedViewPoint()?.snapShot;
			m_issues.DoubleClick += (s, e) => ZoomToSelected();
			Controls.Add(m_issues);
			Controls.Add(m_snapshot);
			Controls.Add(m_messages);

			App_Interface.SetAddIssuesDelegate(AddIssues);
			App_Interface.SetAddZoomMessageDelegate(message => m_zoomMessages.Add(message));
			App_Interface.SetShowZoomMessageDelegate(() =>
			{
				m_messages.Text = string.Join("\n", m_zoomMessages);
				m_zoomMessages.Clear();
			});
		}

		/// <summary>
		/// An empty answer means the issues were taken.
		/// </summary>
		private string AddIssues(List<Issue> issues)
		{
			foreach (var issue in issues)
			{
				m_issues.Items.Add(new ListViewItem(new[] { issue.title, issue.description }) { Tag = issue, Selected = true });
			}
			return string.Empty;
		}

		private ViewPoint SelectedViewPoint()
		{
			var issue = m_issues.SelectedItems.Cast<ListViewItem>().Select(item => (Issue)item.Tag).FirstOrDefault();
			return issue?.comments.Select(c => c.viewPoint).FirstOrDefault(v => v != null);
		}

		private void ZoomToSelected()
		{
			var viewPoint = SelectedViewPoint();
			if (viewPoint != null)
			{
				App_Interface.ZoomTo3D(viewPoint, new Settings(), true);
			}
		}
	}
}
