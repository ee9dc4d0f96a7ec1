/*
 * Provides the common base for wizard pages: IPage is what DialogViewModel reads about a page's
 * buttons, and BasePage implements it on a WPF Page with overridable defaults. Subclasses set
 * CanContinue to enable or disable Continue, which raises both PropertyChanged and
 * ContinueButtonEnabledStateChanged. Start stores the dialog so the page can call GotoNextPage or
 * Cancel, and m_dialog stays null until then.
 */
using LocalizationClr;
using System;
using System.ComponentModel;
using System.Windows.Controls;

namespace WizardDialog
{
    public interface IPage 
    {
        bool CanContinue { get; }
        event EventHandler ContinueButtonEnabledStateChanged;
        string ContinueButtonText { get; }
        bool WantsContinueButton { get; }
        bool WantsBackButton { get; }
    }

    public class BasePage : Page, IPage, INotifyPropertyChanged
    {
        private bool m_isStarted;
        private bool m_canContinue = true;

        private ILocalizationWrapper m_localization;
        protected IDialog m_dialog;

        public BasePage(ILocalizationWrapper localization = null)
        {
            m_localization = localization;
        }

        public bool CanContinue
        {
            get { return m_canContinue; }

            protected set
            {
                // Events fire only on an actual change, so assigning the current value again
                // notifies nobody.
                if (m_canContinue != value)
                {
                    m_canContinue = value;
                    OnPropertyChanged("CanContinue");

                    // Listeners holding only an IPage, such as the view model, use this event
                    // rather than PropertyChanged.
                    ContinueButtonEnabledStateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        protected string Localize(string stringId)
        {
            if (m_localization != null)
            {
                return m_localization.Localize(stringId);
            }

            // Without a wrapper the id itself is shown.
            return stringId;
        }

        public virtual string ContinueButtonText
        {
            // Empty text makes the view model use its dialog-wide continue text instead.
            get { return ""; }
        }

        public virtual bool WantsContinueButton
        {
            get
            {
                return true;
            }
        }

        public virtual bool WantsBackButton
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The dialog calls this on a Continue click and stays on the page when it returns false.
        /// </summary>
        public virtual bool AllowToContinue()
        {
            return true;
        }

        public event EventHandler ContinueButtonEnabledStateChanged;
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public bool IsStarted
        {
            get { return m_isStarted; }
        }

        public virtual void Start(IDialog dialog)
        {
            m_dialog = dialog;
            m_isStarted = true;
        }
    }
}
