/*
 * Common contract for views: each one exposes a Windows Forms UserControl for hosting.
 */
using System.Windows.Forms;

namespace GalleTraCommon.Views
{
    public interface IView
    {
        UserControl Control { get; }
    }
}
