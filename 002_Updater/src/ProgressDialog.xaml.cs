/*
 * WPF progress window that binds to itself, so changes to Line1, Line2 and ProgressValue reach the
 * view through PropertyChanged. It takes its title from the running App's installed product name
 * and major version. Once its native window handle exists, it removes the system menu, which also
 * removes the title-bar close button, so the Cancel button is the way to stop. Cancel forwards to
 * the App's CancelCopyOperation.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.ComponentModel;

namespace Updater
{
    public partial class ProgressDialog : Window, INotifyPropertyChanged
    {
        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Win32 index for the window style word and the style bit that shows the system menu with
        /// its close button.
        /// </summary>
        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 0x00080000;

        private int m_progressValue;
        private string _Line1;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Line1
        {
            
            get { return _Line1; }
            set
            {
                _Line1 = value;
                // Notify property changed
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Line1)));
            }
        }
        string _Line2;
        public string Line2
        {
            get { return _Line2; }
            set
            {
                _Line2 = value;
                // Notify property changed
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Line2)));
            }
        }

        /// <summary>
        /// Like Line1 and Line2, the setter raises PropertyChanged even when the value is
        /// unchanged.
        /// </summary>
        public int ProgressValue
        {
            get { return m_progressValue; }
            set
            {
                m_progressValue = value;
                // Notify property changed
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ProgressValue)));
            }
        }
        public ProgressDialog()
        {
            InitializeComponent();
            this.DataContext = this;
            if (Application.Current is App app)
            {
                Title = app._installedProductName + " " + app._installedProductVersion.Major;
            }

            // The style can only be changed once a native handle exists, which happens after
            // SourceInitialized and not in the constructor.
            this.SourceInitialized += WindowSourceInitialized;

        }

        /// <summary>
        /// The cast throws if the current application is not an App.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
          ((App)Application.Current).CancelCopyOperation();
        }

        private void WindowSourceInitialized(object sender, EventArgs e)
        {
            IntPtr hwnd = new WindowInteropHelper(this).Handle;
            int style = GetWindowLong(hwnd, GWL_STYLE);

            // Only the system-menu bit is cleared; all other style bits are kept.
            var newStyle = style & ~WS_SYSMENU;

            // See: https://learn.microsoft.com/en-us/windows/win32/winmsg/window-styles
            SetWindowLong(hwnd, GWL_STYLE, newStyle);
        }
    }
}
