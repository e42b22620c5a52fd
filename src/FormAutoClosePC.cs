/*
 * Shows a countdown before the timed shutdown. A one-second timer decrements left_seconds from 30
 * and refreshes the label. At zero it takes the same path as the shutdown-now button, which stops
 * the timer before starting the command and then closes the form, even when starting the process
 * fails. Cancelling also stops the timer first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace SYBELOR
{
    /*
     *  描 述：定时关机倒计时，可取消；倒计时结束执行关机命令
     *        （Windows 为 shutdown.exe；其他系统执行随程序输出的 shutdown/shutdown.sh 替身，只记录关机请求）
     */
    public class FormAutoClosePC : BaseForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_countdown;
        private System.Windows.Forms.Button btn_close_now;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Timer timer_countdown;
        //剩余秒数
        private int left_seconds = 30;

        public FormAutoClosePC()
        {
            InitializeComponent();
            // Called once here so the label shows 30 seconds before the first tick. The timer is
            // enabled in InitializeComponent.
            show_left_seconds();
        }

        private void show_left_seconds()
        {
            label_countdown.Text = "定时关机时间（" + Data.TimingCloseMyPCTime + "）已到，系统将在 " + left_seconds.ToString() + " 秒后自动关机。";
        }

        private void timer_countdown_Tick(object sender, EventArgs e)
        {
            left_seconds--;
            show_left_seconds();
            // The check is <= 0, so shutdown starts on the 30th tick, about 30 seconds in, right
            // after the label shows 0.
            if (left_seconds <= 0)
            {
                btn_close_now_Click(sender, e);
            }
        }

        //立即关机
        private void btn_close_now_Click(object sender, EventArgs e)
        {
            // Stopping the timer first means a tick cannot start the command again while the form
            // is closing.
            timer_countdown.Stop();
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    // On Windows NT-family systems, shutdown.exe with -s -t 0 shuts down at once.
                    Process.Start("shutdown.exe", "-s -t 0");
                }
                else
                {
                    // Other systems run the script through /bin/sh. Its path is quoted so a
                    // program folder with spaces still works, and the same arguments follow it.
                    Process.Start("/bin/sh", "\"" + Path.Combine(Application.StartupPath, "shutdown", "shutdown.sh") + "\" -s -t 0");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("关机失败：" + ex.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.Close();
        }

        //取消关机
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            timer_countdown.Stop();
            this.Close();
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
            this.label_countdown = new System.Windows.Forms.Label();
            this.btn_close_now = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.timer_countdown = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // label_countdown
            // 
            this.label_countdown.BackColor = System.Drawing.Color.Transparent;
            this.label_countdown.Location = new System.Drawing.Point(20, 40);
            this.label_countdown.Name = "label_countdown";
            this.label_countdown.Size = new System.Drawing.Size(300, 40);
            // 
            // btn_close_now
            // 
            this.btn_close_now.Location = new System.Drawing.Point(130, 90);
            this.btn_close_now.Name = "btn_close_now";
            this.btn_close_now.Size = new System.Drawing.Size(90, 26);
            this.btn_close_now.TabIndex = 1;
            this.btn_close_now.Text = "立即关机";
            this.btn_close_now.Click += new System.EventHandler(this.btn_close_now_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(230, 90);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(90, 26);
            this.btn_cancel.TabIndex = 0;
            this.btn_cancel.Text = "取消关机";
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // timer_countdown
            // 
            this.timer_countdown.Enabled = true;
            this.timer_countdown.Interval = 1000;
            this.timer_countdown.Tick += new System.EventHandler(this.timer_countdown_Tick);
            // 
            // FormAutoClosePC
            // 
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(340, 130);
            this.Controls.Add(this.label_countdown);
            this.Controls.Add(this.btn_close_now);
            this.Controls.Add(this.btn_cancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAutoClosePC";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "定时关机";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
