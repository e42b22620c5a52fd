/*
 * Shows which remote address is being controlled and keeps the peer informed through the
 * QXinRunner passed in: vnconline| once at load and then every 60 seconds from timer_online, and
 * vncclose| once the form has closed.
 */
using System;
using System.Windows.Forms;

namespace SYBELOR
{
    /*
     *  描 述：控制对方远程桌面的窗口（Tag 为对方IP）。打开期间定时告诉对方 vnconline|，关闭时发 vncclose|。
     *         远程画面的查看控件是外部的远程控制程序，这里只显示所连接的地址和连接状态。
     */
    public class VncSharpForm : BaseForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_status;
        private System.Windows.Forms.Timer timer_online;
        private QXinRunner QXin;

        public VncSharpForm(QXinRunner qxin)
        {
            QXin = qxin;
            InitializeComponent();
        }

        /// <summary>
        /// Tag must already hold the peer address before the form is shown, since Tag.ToString() on
        /// a null Tag throws here.
        /// </summary>
        private void VncSharpForm_Load(object sender, EventArgs e)
        {
            label_status.Text = "已连接到远程桌面：" + this.Tag.ToString();
            QXin.SendMsg("vnconline|", this.Tag.ToString());
            timer_online.Start();
        }

        private void timer_online_Tick(object sender, EventArgs e)
        {
            QXin.SendMsg("vnconline|", this.Tag.ToString());
        }

        private void VncSharpForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The timer is stopped first so that no later tick can send vnconline| after
            // vncclose|.
            timer_online.Stop();
            QXin.SendMsg("vncclose|", this.Tag.ToString());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label_status = new System.Windows.Forms.Label();
            this.timer_online = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // label_status
            // 
            this.label_status.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_status.ForeColor = System.Drawing.Color.White;
            this.label_status.Name = "label_status";
            this.label_status.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timer_online
            // 
            this.timer_online.Interval = 60000;
            this.timer_online.Tick += new System.EventHandler(this.timer_online_Tick);
            // 
            // VncSharpForm
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.label_status);
            this.Name = "VncSharpForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "控制远程桌面";
            this.Load += new System.EventHandler(this.VncSharpForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VncSharpForm_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
