/*
 * Shows a modal prompt for proxy credentials, with every label and the title taken from the
 * localization wrapper; callers read Username and Password after it closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LocalizationClr;

namespace ClrLib
{
    public class ProxyDialog : Form
    {
        public string Username
        {
            get { return tbUsername.Text; }
            set { tbUsername.Text = value; }
        }
        public string Password
        {
            get { return tbPassword.Text; }
            set { tbPassword.Text = value; }
        }

        private readonly ILocalizationWrapper m_localization;
        public ProxyDialog(ILocalizationWrapper localization)
        {
            // Must be stored before InitializeComponent, which calls Localize for each text and
            // would otherwise throw a NullReferenceException.
            m_localization = localization;
            InitializeComponent();
        }

        /// <summary>
        /// Enter also lands here because btOK is the AcceptButton; the OK result set here is what
        /// the caller of ShowDialog tests.
        /// </summary>
        private void OnOkButtonClicked(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void OnCancelButtonClicked(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// With ControlBox off, the dialog can only be left through the buttons, Enter or Escape,
        /// and Escape maps to btCancel, whose DialogResult is Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.btCancel = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.tbUsername = new System.Windows.Forms.TextBox();
            this.lbPassword = new System.Windows.Forms.Label();
            this.lbUsername = new System.Windows.Forms.Label();
            this.lbProxyReqAuth = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(250, 128);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 13;
            this.btCancel.Text = m_localization.Localize("Cancel");
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(169, 128);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.TabIndex = 12;
            this.btOK.Text = m_localization.Localize("OK");
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.OnOkButtonClicked);
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(131, 78);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(194, 20);
            this.tbPassword.TabIndex = 11;
            // 
            // tbUsername
            // 
            this.tbUsername.Location = new System.Drawing.Point(131, 46);
            this.tbUsername.Name = "tbUsername";
            this.tbUsername.Size = new System.Drawing.Size(194, 20);
            this.tbUsername.TabIndex = 10;
            // 
            // lbPassword
            // 
            this.lbPassword.AutoSize = true;
            this.lbPassword.Location = new System.Drawing.Point(15, 78);
            this.lbPassword.Name = "lbPassword";
            this.lbPassword.Size = new System.Drawing.Size(0, 13);
            this.lbPassword.TabIndex = 9;
            this.lbPassword.Text = m_localization.Localize("Password") + ":";
            // 
            // lbUsername
            // 
            this.lbUsername.AutoSize = true;
            this.lbUsername.Location = new System.Drawing.Point(15, 46);
            this.lbUsername.Name = "lbUsername";
            this.lbUsername.Size = new System.Drawing.Size(0, 13);
            this.lbUsername.TabIndex = 8;
            this.lbUsername.Text = m_localization.Localize("Username") + ":";
            // 
            // lbProxyReqAuth
            // 
            this.lbProxyReqAuth.AutoSize = true;
            this.lbProxyReqAuth.Location = new System.Drawing.Point(12, 9);
            this.lbProxyReqAuth.Name = "lbProxyReqAuth";
            this.lbProxyReqAuth.Size = new System.Drawing.Size(0, 13);
            this.lbProxyReqAuth.TabIndex = 7;
            this.lbProxyReqAuth.Text = m_localization.Localize("ProxyReq");
            this.lbProxyReqAuth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ProxyDialog
            // 
            this.AcceptButton = this.btOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(337, 160);
            this.ControlBox = false;
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.tbUsername);
            this.Controls.Add(this.lbPassword);
            this.Controls.Add(this.lbUsername);
            this.Controls.Add(this.lbProxyReqAuth);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProxyDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = m_localization.Localize("ProxyAuth");
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.TextBox tbUsername;
        private System.Windows.Forms.Label lbPassword;
        private System.Windows.Forms.Label lbUsername;
        private System.Windows.Forms.Label lbProxyReqAuth;
    }
}
