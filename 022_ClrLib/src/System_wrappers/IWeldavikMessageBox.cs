/*
 * A message box behind an interface, whose three Show overloads add caption, buttons and icon in
 * turn, each returning the pressed button as a DialogResult.
 */
using System.Windows.Forms;

namespace ClrLib.System_wrappers
{
    public interface IWeldavikMessageBox
    {
        DialogResult Show(string message);
        DialogResult Show(string message, string caption, MessageBoxButtons buttons);
        DialogResult Show(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);
    }
}
