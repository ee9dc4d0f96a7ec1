/*
 * Folder picker settings and ShowDialog, behind an interface so the dialog can be replaced.
 */
using System.Windows.Forms;

namespace ClrLib.Interfaces
{
    public interface IWeldavikFolderBrowserDialog
    {
        string SelectedPath { get; set; }
        bool ShowNewFolderButton { get; set; }
        DialogResult ShowDialog();
    }
}
