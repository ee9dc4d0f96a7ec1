using System.Windows.Forms;
using GalleTraCommon.Utils;

namespace GalleTraCommon.Controls
{
    /// <summary>
    /// Brings up the on-screen keyboard when the decorated control is tapped and puts it away when
    /// the control loses the focus.
    /// </summary>
    public class TouchDecorator
    {
        public TouchDecorator(Control control)
        {
            Control = control;
            control.Click += (s, e) => TouchKeyboard.EnableVirtualKeyboard();
            control.Leave += (s, e) => TouchKeyboard.DisableVirtualKeyboard();
        }

        public Control Control { get; }
    }

    public class TouchTextBoxDecorator : TouchDecorator
    {
        public TouchTextBoxDecorator(TextBox textBox) : base(textBox) { }
    }

    public class TouchComboBoxDecorator : TouchDecorator
    {
        public TouchComboBoxDecorator(ComboBox comboBox) : base(comboBox) { }
    }
}
