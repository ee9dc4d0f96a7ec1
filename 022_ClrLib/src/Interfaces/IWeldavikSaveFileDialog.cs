/*
 * Save-file dialog as a disposable interface; besides the usual properties, filters can be added
 * together with an id, and FilterIndexId reads an id back as text.
 */
using System;
using System.Windows.Forms;

namespace ClrLib.Interfaces
{
    public interface IWeldavikSaveFileDialog : IDisposable
    {
        bool AddExtension { get; set; }
        string DefaultExt { get; set; }
        string Filter { get; set; }
        int FilterIndex { get; set; }
        string FileName { get; set; }
        string InitialDirectory { get; set; }
        string Title { get; set; }
        void InitFiltersWithId();
        void AddFilterWithId(string filter, string id);
        string FilterIndexId { get; }
        DialogResult ShowDialog();
    }
}
