/*
 * Loads, sets and saves stored data for Windows Forms forms.
 */
using System.Windows.Forms;

namespace ClrLib
{
    public interface IWeldavikUIStore
    {
        void LoadFormData(Form form);
        void SetFormData(Form form);
        void Save();
    }
}
