using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace WizardDialog
{
    /// <summary>
    /// Interface for dialog to provide actions.
    /// </summary>
    public interface IDialog
    {
        /// <summary>
        /// Transition to next page in the explanatory portion of the wizard.
        /// </summary>
        /// <remarks>The next page is determined by the wizard.</remarks>
        void GotoNextPage();

        /// <summary>
        /// Mark dialog trace-cancelled and close.
        /// </summary>
        void Cancel();
    }

    /// <summary>
    /// WPF window that implements configuration dialogs.
    /// </summary>
    public class Dialog : Window, IDialog, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Store current error page, if one has been set.
        /// </summary>
        private BasePage m_errorPage = null;

        /// <summary>
        /// Ordered list of wizard pages.
        /// </summary>
        private List<BasePage> m_pages;

        /// <summary>
        /// Instance of view model.
        /// </summary>
        private DialogViewModel m_viewModel;

        /// <summary>
        /// Heading to display instead of page title.
        /// </summary>
        private string m_heading;

        private bool m_wasAccepted;

        internal System.Windows.Controls.DockPanel SideBar;
        internal System.Windows.Controls.Button BackButton;
        internal System.Windows.Controls.Image LeftImage;
        internal System.Windows.Controls.Button InstructionsButton;
        internal System.Windows.Controls.Grid MainView;
        internal System.Windows.Controls.Frame MainFrame;
        internal System.Windows.Controls.Button ContinueButton;
        internal System.Windows.Controls.Grid PageIndicatorGrid;

        private bool _contentLoaded;

        /// <summary>
        /// Build a new dialog.
        /// </summary>
        /// <param name="parentHwnd">Window handle of parent.</param>
        /// <param name="heading">Heading, used instead of page-specific title if non-empty.</param>
        /// <param name="pages">Ordered list of wizard pages and corresponding images.</param>
        /// <param name="instructionsButtonText">Text to display on the Instructions button.</param>
        /// <param name="backButtonText">Text to display on the Back button.</param>
        /// <param name="continueButtonText">Text to display on the Continue button (unless overridden by page).</param>
        /// <param name="hideCloseButton">Set to True to remove Close button.</param>
        public Dialog(IntPtr parentHwnd, string heading, List<(BasePage, DrawingImage)> pages, string instructionsButtonText, string backButtonText, string continueButtonText, bool hideCloseButton = false)
        {
            m_heading = heading;

            // Set parent of new window
            var helper = new WindowInteropHelper(this);
            helper.Owner = parentHwnd;

            InitializeComponent();

            // Set window title
            Title = heading;

            m_pages = pages.Select(t => t.Item1).ToList();

            // View model
            var viewModelPages = pages.Select(item => ((IPage)item.Item1, item.Item2)).ToList();
            m_viewModel = new DialogViewModel(viewModelPages, instructionsButtonText, backButtonText, continueButtonText);
            DataContext = m_viewModel;
            m_viewModel.CurrentPage = 0;

            GeneratePageIndicatorColumnDefinitions();
            UpdatePageIndicators();

            NavigateToActivePage();

            if (hideCloseButton)
            {
                SourceInitialized += new EventHandler(WindowSourceInitialized);
            }
        }

        /// <summary>
        /// Return wheter a positive action was taken
        /// </summary>
        public bool WasAccepted
        {
            get { return m_wasAccepted; }
        }

        private void GeneratePageIndicatorColumnDefinitions()
        {
            PageIndicatorGrid.ColumnDefinitions.Clear();
            PageIndicatorGrid.Children.Clear();

            for (int i = 0; i < m_pages.Count; i++)
            {
                PageIndicatorGrid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition
                {
                    Width = new GridLength(1, GridUnitType.Star)
                });

                var rectangle = new System.Windows.Shapes.Rectangle
                {
                    Height = 5,
                    Fill = m_viewModel.GetPageFocusIndicator(i),
                    Margin = new Thickness(2, 0, 2, 0)
                };

                System.Windows.Controls.Grid.SetColumn(rectangle, i);
                PageIndicatorGrid.Children.Add(rectangle);
            }
        }

        /// <summary>
        /// Update page focus dot indicators.
        /// </summary>
        private void UpdatePageIndicators()
        {
            for (int i = 0; i < m_pages.Count; i++)
            {
                ((System.Windows.Shapes.Rectangle)PageIndicatorGrid.Children[i]).Fill = m_viewModel.GetPageFocusIndicator(i);
            }
        }

        /// <summary>
        /// Get the currently visible page.
        /// </summary>
        private BasePage GetActivePage()
        {
            if (m_errorPage != null)
            {
                return m_errorPage;
            }

            if (m_viewModel.CurrentPage < m_pages.Count())
            {
                return m_pages[m_viewModel.CurrentPage];
            }

            // End reached, accept now, which will close the window.
            return null;
        }

        /// <summary>
        /// Go to next given page, or accept (if no page given).
        /// </summary>
        /// <remarks>This is called by the page implementations.</remarks>
        public void GotoNextPage()
        {
            if (m_viewModel.CurrentPage < m_pages.Count - 1 && m_viewModel.CurrentPage >= 0)
            {
                ++m_viewModel.CurrentPage;
                UpdatePageIndicators();
            }
            else
            {
                Accept();
            }

            NavigateToActivePage();
        }

        public void ShowErrorPage(BasePage page, DrawingImage image)
        {
            m_errorPage = page;
            m_viewModel.ShowErrorPage(m_errorPage, image);
            UpdatePageIndicators();
            NavigateToActivePage();
        }

        /// <summary>
        /// Accept the trace, which will close the dialog.
        /// </summary>
        private void Accept()
        {
            m_wasAccepted = true;
            Close();
        }

        /// <summary>
        /// Cancel the dialog.
        /// </summary>
        public void Cancel()
        {
            m_wasAccepted = false;
            Close();
        }

        /// <summary>
        /// Go to the previous page.
        /// </summary>
        private void GotoPreviousPage()
        {
            if (m_viewModel.CurrentPage > 0)
            {
                --m_viewModel.CurrentPage;
                UpdatePageIndicators();
            }

            NavigateToActivePage();
        }

        private void NavigateToActivePage()
        {
            var activePage = GetActivePage();
            if (activePage != null)
            {
                if (!activePage.IsStarted)
                {
                    activePage.Start(this);
                }

                MainFrame.Navigate(activePage);

                // Update window title based on page
                if (String.IsNullOrEmpty(m_heading) && !String.IsNullOrEmpty(activePage.Title))
                {
                    Title = activePage.Title;
                }
            }
        }

        private void InstructionsButtonClick(object sender, RoutedEventArgs e)
        {
        }

        private void BackButtonClick(object sender, RoutedEventArgs e)
        {
            GotoPreviousPage();
        }

        private void ContinueButtonClick(object sender, RoutedEventArgs e)
        {
            var page = GetActivePage();
            if (page != null && !page.AllowToContinue())
            {
                return;
            }

            GotoNextPage();
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        private const int GWL_STYLE = -16;
        private const int WS_SYSMENU = 0x80000;

        private void WindowSourceInitialized(object sender, EventArgs e)
        {
            var hwnd = new WindowInteropHelper(this).Handle;

            // Disable close window
            SetWindowLong(hwnd, GWL_STYLE, GetWindowLong(hwnd, GWL_STYLE) & ~WS_SYSMENU);
        }

        [DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "9.0.16.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;

            System.Uri resourceLocater = new System.Uri("/MelvaTro;component/dialog.xaml", System.UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
        }

        [DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "9.0.16.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    SideBar = ((System.Windows.Controls.DockPanel)(target));
                    return;
                case 2:
                    BackButton = ((System.Windows.Controls.Button)(target));
                    BackButton.Click += new System.Windows.RoutedEventHandler(BackButtonClick);
                    return;
                case 3:
                    LeftImage = ((System.Windows.Controls.Image)(target));
                    return;
                case 4:
                    InstructionsButton = ((System.Windows.Controls.Button)(target));
                    InstructionsButton.Click += new System.Windows.RoutedEventHandler(InstructionsButtonClick);
                    return;
                case 5:
                    MainView = ((System.Windows.Controls.Grid)(target));
                    return;
                case 6:
                    MainFrame = ((System.Windows.Controls.Frame)(target));
                    return;
                case 7:
                    ContinueButton = ((System.Windows.Controls.Button)(target));
                    ContinueButton.Click += new System.Windows.RoutedEventHandler(ContinueButtonClick);
                    return;
                case 8:
                    PageIndicatorGrid = ((System.Windows.Controls.Grid)(target));
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
