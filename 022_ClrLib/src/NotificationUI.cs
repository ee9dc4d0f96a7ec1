/*
 * Shows a small topmost notice with an image and a message link in the lower right of the primary
 * screen, fading it in and closing it with DialogResult.OK when the window or its text is clicked.
 * The two-argument constructor places the window, and Load forces it topmost and hooks the fade
 * onto a timer that is already running.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace ClrLib
{
  public class NotificationUI : Form
  {
    #region Member
    private IContainer components;
    private LinkLabel m_lbText;
    private PictureBox pictureBox1;
    /// <summary>
    /// Enabled from construction, but its Tick does nothing until the Load handler subscribes.
    /// </summary>
    private Timer m_TimerFadeIn = new Timer {
      Interval = 50, 
      Enabled = true
    };

    #endregion
    public NotificationUI()
    {
      InitializeComponent();
    }

    public NotificationUI(string sTitle, string sMessage)
    {
      InitializeComponent();

      // Setup own controls
      Text = sTitle;
      m_lbText.Text = sMessage;

      int iBottomOffset = 20;
      // When the reported taskbar location has a nonzero Y, the taskbar height is added to the
      // 20-pixel margin, raising the window by that much.
      if (TaskbarInfo.TaskBar.GetTaskBarLocation().Y != 0)
      {
        iBottomOffset += TaskbarInfo.TaskBar.GetTaskBarSize().Height;
      }
      Location = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Width - Width - 20, Screen.PrimaryScreen.Bounds.Height - Height - iBottomOffset);

      Click += new System.EventHandler(vNotificationUI_Click);
      m_lbText.Click += new System.EventHandler(vNotificationUI_Click);
    }

    private void vNotificationUI_Load(object sender, System.EventArgs e)
    {
      // Flags 3 are SWP_NOSIZE and SWP_NOMOVE, so only the z-order changes.
      SafeNativeMethods.SetWindowPos(Handle, SafeNativeMethods.HWND_TOPMOST, 0, 0, 0, 0, 3u);

      // Setup open transition
      Opacity = 0;
      m_TimerFadeIn.Tick += (sender2, e2) =>
      {
        // Each 50 ms tick adds 0.09, so full opacity comes on the 12th tick, about 0.6 s after
        // Load.
        Opacity += 0.09;
        if (Opacity >= 1d)
        {
          m_TimerFadeIn.Stop();
        }
      };
    }

    private void vNotificationUI_Click(object sender, System.EventArgs e)
    {
      DialogResult = DialogResult.OK;
      Close();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generierter Code
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationUI));
      this.m_lbText = new System.Windows.Forms.LinkLabel();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // m_lbText
      // 
      this.m_lbText.Font = new System.Drawing.Font("Arial", 13F);
      this.m_lbText.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
      this.m_lbText.Location = new System.Drawing.Point(92, 9);
      this.m_lbText.Name = "m_lbText";
      this.m_lbText.Size = new System.Drawing.Size(357, 76);
      this.m_lbText.TabIndex = 2;
      this.m_lbText.TabStop = true;
      this.m_lbText.Text = "A new update for DDScad is ready to be downloaded.";
      this.m_lbText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // pictureBox1
      // 
      this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
      this.pictureBox1.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.InitialImage")));
      this.pictureBox1.Location = new System.Drawing.Point(12, 9);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(74, 70);
      this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.pictureBox1.TabIndex = 3;
      this.pictureBox1.TabStop = false;
      // 
      // NotificationUI
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(196)))), ((int)(((byte)(198)))));
      this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.ClientSize = new System.Drawing.Size(457, 91);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.m_lbText);
      this.DoubleBuffered = true;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "NotificationUI";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "DDScad Webupdate";
      this.TopMost = true;
      this.Load += new System.EventHandler(this.vNotificationUI_Load);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
  }
}
