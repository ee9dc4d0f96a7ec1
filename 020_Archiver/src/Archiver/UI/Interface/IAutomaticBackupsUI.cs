/*
 * A disposable dialog shown over an owner window that returns a DialogResult.
 */
using System;
using System.Windows.Forms;

namespace Archiver.UI.Interface {
    public interface IAutomaticBackupsUI : IDisposable {
        DialogResult ShowDialog(IWin32Window owner);
    }
}
