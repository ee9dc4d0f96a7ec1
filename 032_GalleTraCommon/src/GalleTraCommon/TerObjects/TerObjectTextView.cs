using System.Windows.Forms;

namespace GalleTraCommon.TerObjects
{
    /// <summary>
    /// Read-only text of an object's administrative data; links in it can be clicked.
    /// </summary>
    public class TerObjectTextView : RichTextBox
    {
        public TerObjectTextView()
        {
            ReadOnly = true;
            DetectUrls = true;
            BorderStyle = BorderStyle.None;
            Dock = DockStyle.Fill;
        }
    }
}
