using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Microsoft.Win32;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Markup;

namespace Updater
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Interaction logic for NotificationDialog.xaml
    /// </summary>
    public partial class NotificationDialog : Window
    {
        /// <summary>
        /// Window message number that closes the dialog. A value of 0 means no message hook is
        /// added.
        /// </summary>
        public int _closeMessageId;

      public  ObservableCollection<string> ToolTipMessages
        { get; set; }

        public NotificationDialog(int closeMessageId)
        {
            _closeMessageId = closeMessageId;
            InitializeComponent();
            // Initialize without data in the constructor
            ToolTipMessages = new ObservableCollection<string>();
            // Set the DataContext for data binding
            this.DataContext = this;
            // The title is set only when running under App. Otherwise the XAML title stays.
            if (Application.Current is App app)
            {
                Title = app._installedProductName + " " + app._installedProductVersion.Major;
            }
        }

        private void Hyperlink_Clicked(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close(); // Close the dialog when the hyperlink is clicked
        }
        /// <summary>
        /// Closing the dialog any other way gives callers an explicit false result instead of none.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            // Check if DialogResult is not set, set it to false
            if (!DialogResult.HasValue)
            {
                DialogResult = false;
            }
        }

        /// <summary>
        /// The HWND exists only from SourceInitialized on, so the hook cannot be added in the
        /// constructor.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // Add a message hook to handle custom close messages
            if (_closeMessageId != 0)
            {
                var source = PresentationSource.FromVisual(this) as HwndSource;
                source.AddHook(WndProc);
            }
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Check for the custom close message
            if (msg == _closeMessageId)
            {
                // Close the dialog
                Close();
            }

            // The handled flag is left unset, so every message, including the close message, still
            // reaches default processing.
            return IntPtr.Zero;
        }
    }
}
