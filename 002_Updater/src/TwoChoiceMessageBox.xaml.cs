/*
 * A WPF dialog window with two lines of text and two buttons that uses itself as its own binding
 * source. The constructor sets DataContext to the window, so the XAML bindings read the properties
 * declared here. Each setter raises PropertyChanged, so text changed after the window is built
 * still reaches the view. It raises the event even when the new value equals the old one. A click
 * on either button only calls the Action the caller assigned. What happens to the window after a
 * click is left to that Action.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace Updater
{
    public partial class TwoChoiceMessageBox : Window, INotifyPropertyChanged
    {
        public TwoChoiceMessageBox()
        {
            InitializeComponent();
            // This is set after InitializeComponent, so the bindings created from the XAML resolve
            // against this window once they evaluate.
            DataContext = this;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private string _caption;

        public string Caption
        {
            get => _caption;
            set
            {
                _caption = value;
                // The name passed must match the property name exactly, or a binding to Caption
                // would not refresh.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Caption)));
            }
        }

        private string _line1;

        public string Line1
        {
            get => _line1;
            set
            {
                _line1 = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Line1)));
            }
        }

        /// <summary>
        /// The first line is bold unless a caller overrides it.
        /// </summary>
        private FontWeight _line1FontWeight = FontWeights.Bold;

        public FontWeight Line1FontWeight
        {
            get => _line1FontWeight;
            set
            {
                _line1FontWeight = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Line1FontWeight)));
            }
        }

        private string _line2;

        public string Line2
        {
            get => _line2;
            set
            {
                _line2 = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Line2)));
            }
        }

        private string _leftButtonText;

        public string LeftButtonText
        {
            get => _leftButtonText;
            set
            {
                _leftButtonText = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LeftButtonText)));
            }
        }

        /// <summary>
        /// The field is never set here, so it starts at the Visibility default, Visible. A caller
        /// hides the left button by assigning Hidden or Collapsed.
        /// </summary>
        private Visibility _leftButtonVisible;

        public Visibility LeftButtonVisible
        {
            get => _leftButtonVisible;
            set
            {
                _leftButtonVisible = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LeftButtonVisible)));
            }
        }

        private string _rightButtonText;

        public string RightButtonText
        {
            get => _rightButtonText;
            set
            {
                _rightButtonText = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(RightButtonText)));
            }
        }

        /// <summary>
        /// Either Action may stay null. The click handlers below then do nothing, and they do not
        /// close the window themselves.
        /// </summary>
        public Action OnLeftButtonClick { get; set; }

        public Action OnRightButtonClick { get; set; }

        private void LeftButton_Click(object sender, RoutedEventArgs e)
        {
            OnLeftButtonClick?.Invoke();
        }

        private void RightButton_Click(object sender, RoutedEventArgs e)
        {
            OnRightButtonClick?.Invoke();
        }
    }
}
