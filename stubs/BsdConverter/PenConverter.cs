// Stand-in for the CAD host's converter of old pen tables (another module of the host, not shipped). The
// conversion itself can't be had: the dialog names the table and path it would convert into and closes with
// OK (the caller then re-reads the table) or Cancel.
using System.Windows.Forms;
using iddsbsd;
using weldavik.bridge;

namespace BsdConverter
{
	public class PenConverter : Form
	{
		public PenConverter(ILocalization localization, IWeldavikInternalIdWeldavik internalId, string sTableName, string sTablePath)
		{
			Text = localization.localize("PenConverter", "CONVERT_PENTABLE");
			ClientSize = new System.Drawing.Size(420, 110);
			var ok = new Button { Text = localization.localize("PenConverter", "OK"), DialogResult = DialogResult.OK, Left = 230, Top = 70 };
			var cancel = new Button { Text = localization.localize("PenConverter", "CANCEL"), DialogResult = DialogResult.Cancel, Left = 320, Top = 70 };
			Controls.Add(new Label { Text = sTableName + "\n" + sTablePath, Left = 12, Top = 12, Width = 396, Height = 50 });
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
		}
	}
}
