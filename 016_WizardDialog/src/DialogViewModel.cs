/*
 * Holds the wizard's navigation state for data binding: pages wrapped in PageState records, the
 * current index and an optional error page. Changing CurrentPage or calling SetPages raises
 * notifications for every derived property, and each of them reads the current page through
 * GetPage. Index -1 selects the error page, while an index past the end yields null, so the button
 * properties fall back to false. UpdatePageColors darkens the indicator of each page up to the
 * current one. GetPageFocusIndicator hands these brushes to the window, or Transparent once an
 * error page exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace WizardDialog
{
    public class PageState
    {
        public IPage m_page;
        public DrawingImage m_image;
        public Brush m_focusIndicator;
    }

    public class DialogViewModel : INotifyPropertyChanged
    {
        string m_continueButtonText;
        List<PageState> m_pages;
        PageState m_errorPage = null;

        int m_currentPage;

        public void ShowErrorPage(IPage page, DrawingImage image)
        {
            m_errorPage = new PageState();
            m_errorPage.m_page = page;
            m_errorPage.m_focusIndicator = Brushes.LightGray;
            m_errorPage.m_image = image;

            // -1 routes GetPage to m_errorPage; if CurrentPage is already -1, a second call raises
            // no notifications.
            CurrentPage = -1;
        }

        /// <summary>
        /// With three pages, index 2 returns the third, 3 returns null and -1 returns m_errorPage,
        /// which is null until ShowErrorPage runs.
        /// </summary>
        PageState GetPage(int index)
        {
            if (index < 0)
            {
                return m_errorPage;
            }

            if (index < m_pages.Count)
            {
                return m_pages[index];
            }

            return null;
        }

        PageState GetCurrentPage()
        {
            return GetPage(CurrentPage);
        }

        public int CurrentPage
        {
            get
            {
                return m_currentPage;
            }
            
            set
            {
                if (m_currentPage != value)
                {
                    m_currentPage = value;

                    OnPropertyChanged("CurrentPage");

                    // With CurrentPage at -1 no index satisfies i <= -1, so every page turns
                    // LightGray.
                    UpdatePageColors();
                    OnPropertyChanged("IsBackButtonVisible");
                    OnPropertyChanged("IsContinueButtonVisible");
                    OnPropertyChanged("IsInstructionsButtonVisible");
                    OnPropertyChanged("IsContinueButtonEnabled");
                    OnPropertyChanged("ContinueButtonText");
                    OnPropertyChanged("Image");
                }
            }
        }

        public bool IsInstructionsButtonVisible
        {
            get
            {
                return !String.IsNullOrEmpty(InstructionsButtonText);
            }
        }

        public bool IsBackButtonVisible
        {
            get
            {
                // When there is no current page, the ?? makes the button hidden.
                return GetCurrentPage()?.m_page.WantsBackButton ?? false;
            }
        }

        public bool IsContinueButtonVisible
        {
            get
            {
                return GetCurrentPage()?.m_page.WantsContinueButton ?? false;
            }
        }

        public bool IsContinueButtonEnabled
        {
            get
            {
                return GetCurrentPage()?.m_page.CanContinue ?? false;
            }
        }

        public string BackButtonText
        {
            get;
        }

        public string InstructionsButtonText
        {
            get;
        }

        public string ContinueButtonText
        {
            get
            {
                // A page returning "" (the BasePage default) falls through to the dialog-wide
                // text.
                string text = GetCurrentPage()?.m_page.ContinueButtonText;
                if (!String.IsNullOrEmpty(text))
                {
                    return text;
                }

                return m_continueButtonText;
            }
        }

        public DrawingImage Image
        {
            get
            {
                return GetCurrentPage()?.m_image;
            }
        }

        public DialogViewModel(List<(IPage, DrawingImage)> pages, string instructionsButtonText, string backButtonText, string continueButtonText)
        {
            InstructionsButtonText = instructionsButtonText;
            BackButtonText = backButtonText;
            m_continueButtonText = continueButtonText;

            SetPages(pages);
        }

        public void SetPages(List<(IPage, DrawingImage)> pages)
        {
            // Every page starts LightGray until UpdatePageColors runs.
            m_pages = (from item in pages select new PageState() { m_page = item.Item1, m_image = item.Item2, m_focusIndicator = Brushes.LightGray }).ToList();

            foreach (var t in pages)
            {
                // Each call adds another handler, so pages passed to SetPages twice are subscribed
                // twice.
                t.Item1.ContinueButtonEnabledStateChanged += new EventHandler(OnContinueButtonEnabledStateChanged);
            }

            // Go to first page
            if (m_currentPage != 0)
            {
                // Writing the field skips the CurrentPage setter, so this branch raises no
                // notifications and leaves the colours unchanged.
                m_currentPage = 0;
            }
            else
            {
                // Else update
                OnPropertyChanged("CurrentPage");
                UpdatePageColors();
                OnPropertyChanged("IsBackButtonVisible");
                OnPropertyChanged("IsContinueButtonVisible");
                OnPropertyChanged("IsInstructionsButtonVisible");
                OnPropertyChanged("IsContinueButtonEnabled");
                OnPropertyChanged("ContinueButtonText");
                OnPropertyChanged("Image");
            }
        }

        private void OnContinueButtonEnabledStateChanged(object sender, EventArgs e)
        {
            // Any page's change triggers a re-read, and the binding then reads CanContinue from
            // the current page only.
            OnPropertyChanged("IsContinueButtonEnabled");
        }

        private void UpdatePageColors()
        {
            var dotFocusColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#615E5D"));

            for (int i = 0; i < m_pages.Count; i++)
            {
                // For example, CurrentPage 1 with four pages darkens indices 0 and 1 and leaves 2
                // and 3 LightGray.
                m_pages[i].m_focusIndicator = (i <= CurrentPage ? dotFocusColor : Brushes.LightGray);
            }
        }

        public Brush GetPageFocusIndicator(int pageIndex)
        {
            // m_errorPage is never reset here, so after an error page every indicator stays
            // transparent.
            if (m_errorPage != null)
            {
                return Brushes.Transparent;
            }

            // pageIndex must lie within m_pages, because the ?? only covers a null entry and not
            // an out-of-range index.
            return m_pages[pageIndex]?.m_focusIndicator ?? Brushes.LightGray;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
