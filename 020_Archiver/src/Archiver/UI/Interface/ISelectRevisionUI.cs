/*
 * A disposable dialog with settable text and a read-only SelectedRevision, shown over an owner
 * window.
 */
using System;
using System.Windows.Forms;
using Archiver.Domain;

namespace Archiver.UI.Interface {
    interface ISelectRevisionUI : IDisposable {
        DialogResult ShowDialog(IWin32Window owner);
        void SetDialogText(string text);
        Revision SelectedRevision { get;  }
    }
}
