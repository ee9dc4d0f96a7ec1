// Stand-in for MetroFramework's MetroToggle: a check box drawn as an on/off switch in the style colour.
using System.Drawing;
using System.Windows.Forms;

namespace MetroFramework
{
	public enum MetroColorStyle { Default, Black, White, Silver, Blue, Green, Lime, Teal, Orange, Brown, Pink, Magenta, Purple, Red, Yellow }
}

namespace MetroFramework.Controls
{
	public class MetroToggle : CheckBox
	{
		public MetroToggle()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		/// <summary>Shows "On"/"Off" beside the switch.</summary>
		public bool DisplayStatus { get; set; } = true;

		public MetroColorStyle Style { get; set; }

		public bool UseSelectable
		{
			get { return GetStyle(ControlStyles.Selectable); }
			set { SetStyle(ControlStyles.Selectable, value); }
		}

		protected override void OnCheckedChanged(System.EventArgs e)
		{
			Text = Checked ? "On" : "Off";
			base.OnCheckedChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(BackColor);
			int w = DisplayStatus ? Width / 2 : Width - 1, h = Height - 1;
			// The style colour is the .NET named colour of the same name here, with Default drawn
			// as DodgerBlue, unlike MetroFramework's own palette, whose Blue is not Color.Blue.
			Color on = Style == MetroColorStyle.Default ? Color.DodgerBlue : Color.FromName(Style.ToString());
			using (var track = new SolidBrush(Checked ? on : Color.Silver))
				e.Graphics.FillRectangle(track, 0, 0, w, h);
			int thumb = System.Math.Max(h / 2, 4);
			e.Graphics.FillRectangle(Brushes.DimGray, Checked ? w - thumb : 0, 0, thumb, h);
			if (DisplayStatus)
				TextRenderer.DrawText(e.Graphics, Text, Font, new Point(w + 4, 1), ForeColor);
		}
	}
}
