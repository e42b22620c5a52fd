/*
 * Bottom-right popup that is created once and reused. Each Init call fills the labels, moves the
 * window to the corner and shows it. The button and the user's close box only hide it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYBELOR
{
    /*
     *  描 述：右下角的闹钟提醒 / 整点报时窗口；主窗口只建一次，以后每次提醒调用 Init 重新显示
     */
    public class frmBalloonTip : BaseForm
    {
        /// <summary>
        /// Alert：闹钟提醒，显示提醒内容；Time：整点、半点报时，显示当前时间
        /// </summary>
        public enum AlertType
        {
            Alert,
            Time
        }

        private System.Windows.Forms.Label label_title;
        private System.Windows.Forms.Label label_msg;
        private System.Windows.Forms.Button btn_close;

        public frmBalloonTip()
        {
            InitializeComponent();
        }

        /// <summary>
        /// For AlertType.Time the text argument is ignored and the current time is shown instead.
        /// </summary>
        public void Init(AlertType alertType, string text)
        {
            if (alertType == AlertType.Alert)
            {
                label_title.Text = "闹钟提醒 " + DateTime.Now.ToString("HH:mm");
                label_msg.Text = text;
            }
            else
            {
                label_title.Text = "报时";
                label_msg.Text = "现在时间是 " + DateTime.Now.ToString("HH:mm");
            }
            // This leaves a 6-pixel gap at the right and bottom of the primary working area; a
            // 296-wide window on a 1920-wide area gets x = 1618.
            this.Location = new Point(Screen.PrimaryScreen.WorkingArea.Width - this.Width - 6, Screen.PrimaryScreen.WorkingArea.Height - this.Height - 6);
            this.Visible = true;
            this.TopMost = true;
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Visible = false;
        }

        //主窗口保留本窗口以便再次提醒，所以关闭时只隐藏
        private void frmBalloonTip_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user is cancelled; other close reasons, such as application
            // exit, still close the window.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Visible = false;
            }
        }

        private void InitializeComponent()
        {
            this.label_title = new System.Windows.Forms.Label();
            this.label_msg = new System.Windows.Forms.Label();
            this.btn_close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_title
            // 
            this.label_title.BackColor = System.Drawing.Color.Transparent;
            this.label_title.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
            this.label_title.Location = new System.Drawing.Point(10, 32);
            this.label_title.Name = "label_title";
            this.label_title.Size = new System.Drawing.Size(260, 18);
            // 
            // label_msg
            // 
            this.label_msg.BackColor = System.Drawing.Color.Transparent;
            this.label_msg.Location = new System.Drawing.Point(10, 55);
            this.label_msg.Name = "label_msg";
            this.label_msg.Size = new System.Drawing.Size(260, 55);
            // 
            // btn_close
            // 
            this.btn_close.Location = new System.Drawing.Point(200, 115);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(70, 24);
            this.btn_close.TabIndex = 0;
            this.btn_close.Text = "知道了";
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // frmBalloonTip
            // 
            this.ClientSize = new System.Drawing.Size(280, 150);
            this.Controls.Add(this.label_title);
            this.Controls.Add(this.label_msg);
            this.Controls.Add(this.btn_close);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBalloonTip";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SYBELOR 提醒";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBalloonTip_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
