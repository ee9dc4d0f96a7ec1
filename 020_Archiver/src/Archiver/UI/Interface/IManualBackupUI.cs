/*
 * A dialog shown over an owner window that returns a DialogResult; it is not disposable.
 */
using System.Windows.Forms;

namespace Archiver.UI.Interface {
    interface IManualBackupUI {
        DialogResult ShowDialog(IWin32Window owner);
    }
}
