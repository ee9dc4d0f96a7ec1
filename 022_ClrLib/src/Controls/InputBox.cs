/*
 * A fixed-size modal dialog with a prompt, a one-line text box and OK and Cancel buttons, all
 * built and placed in the constructor. The buttons carry DialogResult values and are set as
 * AcceptButton and CancelButton, so Enter closes the dialog with OK and Escape with Cancel without
 * any click handlers; sInputText then reads the box.
 */
using System.Windows.Forms;
using LocalizationClr;

namespace ClrLib.Controls
{
    /// <summary>
    /// Asks for one line of text. After ShowDialog returns OK, sInputText holds what was typed.
    /// </summary>
    public class InputBox : Form
    {
        private readonly Label m_lbPrompt = new Label();
        private readonly TextBox m_tbInput = new TextBox();
        private readonly Button m_bnOK = new Button();
        private readonly Button m_bnCancel = new Button();

        /// <param name="sScope">The localization scope of the caller; the wrapper looks its texts
        /// up there.</param>
        public InputBox(string sPrompt, string sTitle, ILocalizationWrapper localization, string sScope)
        {
            Text = sTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            // The controls keep a 12 pixel margin on the right: 12 + 336 = 348 and 273 + 75 = 348,
            // inside a width of 360.
            ClientSize = new System.Drawing.Size(360, 112);

            m_lbPrompt.SetBounds(12, 12, 336, 20);
            m_lbPrompt.Text = sPrompt;
            m_tbInput.SetBounds(12, 38, 336, 20);
            m_bnOK.SetBounds(192, 76, 75, 23);
            // Captions are looked up by key through the localization wrapper.
            m_bnOK.Text = localization.Localize("OK");
            m_bnOK.DialogResult = DialogResult.OK;
            m_bnCancel.SetBounds(273, 76, 75, 23);
            m_bnCancel.Text = localization.Localize("CANCEL");
            m_bnCancel.DialogResult = DialogResult.Cancel;

            Controls.AddRange(new Control[] { m_lbPrompt, m_tbInput, m_bnOK, m_bnCancel });
            AcceptButton = m_bnOK;
            CancelButton = m_bnCancel;
        }

        public string sInputText
        {
            get { return m_tbInput.Text; }
            // Setting it before ShowDialog prefills the box.
            set { m_tbInput.Text = value; }
        }
    }
}
