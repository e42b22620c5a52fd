/*
 * Shows a fixed waiting message with one button that closes the form; nothing here handles the
 * reply, so any other closing has to come from outside this class.
 */
using System;
using System.Windows.Forms;

namespace SYBELOR
{
    /*
     *  描 述：请求控制对方远程桌面后等待对方答复的窗口（Tag 为对方用户名）。
     *         对方接受或拒绝时由 FormMain 按标题中的“请求远程桌面”关闭。
     */
    public class FormRequestRemoteDesk : BaseForm
    {
        private System.Windows.Forms.Label label_tips;
        private System.Windows.Forms.Button btn_cancel;

        public FormRequestRemoteDesk()
        {
            InitializeComponent();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label_tips = new System.Windows.Forms.Label();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_tips
            // 
            this.label_tips.BackColor = System.Drawing.Color.Transparent;
            this.label_tips.Location = new System.Drawing.Point(20, 40);
            this.label_tips.Name = "label_tips";
            this.label_tips.Size = new System.Drawing.Size(300, 40);
            this.label_tips.Text = "已发出远程桌面请求，正在等待对方答复……";
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(230, 90);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(90, 26);
            this.btn_cancel.Text = "关闭";
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // FormRequestRemoteDesk
            // 
            this.ClientSize = new System.Drawing.Size(340, 130);
            this.Controls.Add(this.label_tips);
            this.Controls.Add(this.btn_cancel);
            this.MaximizeBox = false;
            this.Name = "FormRequestRemoteDesk";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "请求远程桌面";
            this.ResumeLayout(false);
        }
    }
}
