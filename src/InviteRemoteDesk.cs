/*
 * Waiting window shown after inviting the other side to control this machine. A 500 ms timer polls
 * the shared Data.AlreadyControlDeskFlag. When the flag reads 1 (accepted) or 4 (rejected), the
 * window shows the answer and stops the timer.
 */
using System;
using System.Windows.Forms;

namespace SYBELOR
{
    /*
     *  描 述：邀请对方控制本机远程桌面后的等待窗口（Tag 为对方用户名），
     *         显示对方的答复：Data.AlreadyControlDeskFlag 为 1 已接受，4 已拒绝。
     */
    public class InviteRemoteDesk : BaseForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_tips;
        private System.Windows.Forms.Button btn_close;
        private System.Windows.Forms.Timer timer_answer;

        public InviteRemoteDesk()
        {
            InitializeComponent();
        }

        private void timer_answer_Tick(object sender, EventArgs e)
        {
            // Any other value leaves the timer running and the waiting text unchanged.
            if (Data.AlreadyControlDeskFlag == 1)
            {
                timer_answer.Stop();
                label_tips.Text = "对方已接受邀请，正在控制您的电脑。";
            }
            else if (Data.AlreadyControlDeskFlag == 4)
            {
                timer_answer.Stop();
                label_tips.Text = "对方拒绝了您的邀请。";
            }
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // components owns the timer, so disposing the form also stops the polling.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label_tips = new System.Windows.Forms.Label();
            this.btn_close = new System.Windows.Forms.Button();
            this.timer_answer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // label_tips
            // 
            this.label_tips.BackColor = System.Drawing.Color.Transparent;
            this.label_tips.Location = new System.Drawing.Point(20, 40);
            this.label_tips.Name = "label_tips";
            this.label_tips.Size = new System.Drawing.Size(300, 40);
            this.label_tips.Text = "已邀请对方控制您的电脑，正在等待对方答复……";
            // 
            // btn_close
            // 
            this.btn_close.Location = new System.Drawing.Point(230, 90);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(90, 26);
            this.btn_close.Text = "关闭";
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // timer_answer
            // 
            this.timer_answer.Enabled = true;
            this.timer_answer.Interval = 500;
            this.timer_answer.Tick += new System.EventHandler(this.timer_answer_Tick);
            // 
            // InviteRemoteDesk
            // 
            this.ClientSize = new System.Drawing.Size(340, 130);
            this.Controls.Add(this.label_tips);
            this.Controls.Add(this.btn_close);
            this.MaximizeBox = false;
            this.Name = "InviteRemoteDesk";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "邀请对方控制自己电脑";
            this.ResumeLayout(false);
        }
    }
}
