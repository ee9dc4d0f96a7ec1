/*
 * The properties of an open-file dialog that callers set and read, behind an interface, so the
 * dialog can be replaced by another implementation.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ClrLib.Interfaces
{
    public interface IWeldavikOpenFileDialog
    {
        string DefaultExt { get; set; }
        string Filter { get; set; }
        string FileName { get; set; }
        IList<string> FileNames { get; }
        string InitialDirectory { get; set; }
        bool Multiselect { get; set; }
        bool AddExtension { get; set; }
        string Title { get; set; }
        DialogResult ShowDialog();
    }
}
