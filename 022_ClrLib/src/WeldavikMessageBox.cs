/*
 * Forwards message box calls to MessageBox.Show behind IWeldavikMessageBox so callers can depend
 * on an interface instead of the static WinForms API; each overload returns the button the user
 * chose.
 */
using ClrLib.System_wrappers;
using System.Runtime.Remoting;
using System.Windows.Forms;

namespace ClrLib
{ 
    public class WeldavikMessageBox : IWeldavikMessageBox
    {
        public virtual DialogResult Show(string message)
        {
            return MessageBox.Show(message);
        }

        public DialogResult Show(string message, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(message, caption, buttons);
        }

        public DialogResult Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
           return MessageBox.Show(message, caption, buttons, icon);
        }
    }
}
