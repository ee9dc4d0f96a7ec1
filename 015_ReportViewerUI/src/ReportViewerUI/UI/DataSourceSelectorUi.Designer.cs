using System.Drawing;
using System.Windows.Forms;

namespace ReportViewerUI.UI
{
    public partial class DataSourceSelectorUi
    {
        private ListView m_lvBoards;
        private Button   m_btnOk;
        private Button   m_btnCancel;

        private void InitializeComponent()
        {
            m_lvBoards  = new ListView();
            m_btnOk     = new Button();
            m_btnCancel = new Button();
            SuspendLayout();

            // m_lvBoards
            m_lvBoards.Anchor        = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_lvBoards.FullRowSelect = true;
            m_lvBoards.HideSelection = false;
            m_lvBoards.Location      = new Point(12, 12);
            m_lvBoards.Name          = "m_lvBoards";
            m_lvBoards.Size          = new Size(476, 300);
            m_lvBoards.TabIndex      = 0;
            m_lvBoards.View          = View.Details;
            m_lvBoards.ColumnClick  += LvBoards_ColumnClick;

            // m_btnOk
            m_btnOk.Anchor   = AnchorStyles.Bottom | AnchorStyles.Right;
            m_btnOk.Location = new Point(302, 324);
            m_btnOk.Name     = "m_btnOk";
            m_btnOk.Size     = new Size(90, 28);
            m_btnOk.TabIndex = 1;
            m_btnOk.Text     = "OK";
            m_btnOk.Click   += BtnOk_Click;

            // m_btnCancel
            m_btnCancel.Anchor       = AnchorStyles.Bottom | AnchorStyles.Right;
            m_btnCancel.DialogResult = DialogResult.Cancel;
            m_btnCancel.Location     = new Point(398, 324);
            m_btnCancel.Name         = "m_btnCancel";
            m_btnCancel.Size         = new Size(90, 28);
            m_btnCancel.TabIndex     = 2;
            m_btnCancel.Text         = "CANCEL";

            // DataSourceSelectorUi
            AcceptButton  = m_btnOk;
            CancelButton  = m_btnCancel;
            ClientSize    = new Size(500, 364);
            Controls.Add(m_lvBoards);
            Controls.Add(m_btnOk);
            Controls.Add(m_btnCancel);
            MinimizeBox   = false;
            Name          = "DataSourceSelectorUi";
            ShowIcon      = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load         += DataSourceSelectorUi_Load;
            ResumeLayout(false);
        }
    }
}
