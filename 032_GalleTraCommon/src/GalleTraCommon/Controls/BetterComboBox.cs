using System;
using System.Linq;
using System.Windows.Forms;

namespace GalleTraCommon
{
    /// <summary>
    /// A combo box whose list opens wide enough for its longest item.
    /// </summary>
    public class BetterComboBox : ComboBox
    {
        protected override void OnDropDown(EventArgs e)
        {
            int widest = Items.Cast<object>().Select(i => TextRenderer.MeasureText(GetItemText(i), Font).Width).DefaultIfEmpty(0).Max();
            DropDownWidth = Math.Max(Width, widest + SystemInformation.VerticalScrollBarWidth);
            base.OnDropDown(e);
        }
    }
}
