/*
 * A progress window that binds to itself. Text and ProgressValue raise PropertyChanged so that
 * bindings refresh when the copy loop sets them. The cancel button forwards to
 * App.CancelCopyOperation. Once the native window exists, the system menu style bit is cleared so
 * the title bar shows no close button.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Media;

namespace Updater
{
    /// <summary>
    /// Interaction logic for ProgressDialog.xaml
    /// </summary>
    public partial class ProgressDialog : Window, INotifyPropertyChanged // Implement INotifyPropertyChanged
    {
        int m_progressValue;
        string _text;

        #region UIElements

        public event PropertyChangedEventHandler PropertyChanged; // Declare the event

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Text))); // Notify changes
            }
        }

        public int ProgressValue
        {
            get { return m_progressValue; }
            set
            {
                m_progressValue = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ProgressValue))); // Notify changes
            }
        }

        #endregion


        public ProgressDialog()
        {
            InitializeComponent();
            // Bindings resolve against this window's own Text and ProgressValue properties.
            this.DataContext = this;

            // The native handle exists only from SourceInitialized on, so the style change has to
            // wait for this event.
            this.SourceInitialized += new EventHandler(WindowSourceInitialized);
        }


        /// <summary>
        /// Assumes the running Application is App, which owns the download cancellation source.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Signal Cancellation from startup copy operation.
            ((App)Application.Current).CancelCopyOperation();
        }

        /// <summary>
        /// Index that GetWindowLong and SetWindowLong use to access the window style.
        /// </summary>
        const int GWL_STYLE = -16;
        /// <summary>
        /// Style bit for the title-bar system menu, which also carries the close button.
        /// </summary>
        const int WS_SYSMENU = 0x80000;

        [DllImport("user32.dll", SetLastError = true)]
        static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        private void WindowSourceInitialized(object sender, EventArgs e)
        {
            IntPtr hwnd = new WindowInteropHelper(this).Handle;
            var currentStyle = GetWindowLong(hwnd, GWL_STYLE);
            // Clears only the system menu bit and keeps every other style bit.
            SetWindowLong(hwnd, GWL_STYLE, currentStyle & ~WS_SYSMENU);
        }

    }
}
