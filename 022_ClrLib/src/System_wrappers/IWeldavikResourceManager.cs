/*
 * Strings by key, one overload taking an argument, resource streams by name, and filling texts of
 * a control and, through vRecPopContextMenuStrip, of a context menu strip.
 */
using System.IO;
using System.Windows.Forms;

namespace ClrLib.System_wrappers
{
    public interface IWeldavikResourceManager
    {
        string sGetString(string sKey);
        string sGetString(string key, string arg);
        UnmanagedMemoryStream GetStream(string sName);
        void vPopulateFormTexts(Control control);
        void vRecPopContextMenuStrip(ContextMenuStrip cms);
    }
}
