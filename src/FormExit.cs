/*
 * Asks how to handle closing the main window and reports the choice through DialogResult. The tray
 * and cancel buttons set it directly, the exit button sets it in code, and any other close becomes
 * Ignore.
 */
using System;
using System.Windows.Forms;

namespace SYBELOR
{
    /*
     *  描 述：关闭主窗口时的选择：退出程序(Cancel)、取消(Ignore)、最小化到托盘(OK)
     */
    public class FormExit : BaseForm
    {
        private System.Windows.Forms.Label label_tips;
        private System.Windows.Forms.Button btn_exit;
        private System.Windows.Forms.Button btn_tray;
        private System.Windows.Forms.Button btn_cancel;
        //是否点了退出按钮
        private bool exit_flag = false;

        public FormExit()
        {
            InitializeComponent();
        }

        private void btn_exit_Click(object sender, EventArgs e)
        {
            exit_flag = true;
            this.DialogResult = DialogResult.Cancel;
        }

        //直接关闭本窗口等于取消
        private void FormExit_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing from the title bar also leaves DialogResult at Cancel, so only exit_flag
            // tells a real exit apart from that.
            if (!exit_flag && this.DialogResult != DialogResult.OK)
            {
                this.DialogResult = DialogResult.Ignore;
            }
        }

        private void InitializeComponent()
        {
            this.label_tips = new System.Windows.Forms.Label();
            this.btn_exit = new System.Windows.Forms.Button();
            this.btn_tray = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_tips
            // 
            this.label_tips.BackColor = System.Drawing.Color.Transparent;
            this.label_tips.Location = new System.Drawing.Point(20, 40);
            this.label_tips.Name = "label_tips";
            this.label_tips.Size = new System.Drawing.Size(300, 40);
            this.label_tips.Text = "您是要退出SYBELOR，还是最小化到系统托盘？";
            // 
            // btn_exit
            // 
            this.btn_exit.Location = new System.Drawing.Point(20, 90);
            this.btn_exit.Name = "btn_exit";
            this.btn_exit.Size = new System.Drawing.Size(90, 26);
            this.btn_exit.TabIndex = 1;
            this.btn_exit.Text = "退出程序";
            this.btn_exit.Click += new System.EventHandler(this.btn_exit_Click);
            // 
            // btn_tray
            // 
            this.btn_tray.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_tray.Location = new System.Drawing.Point(125, 90);
            this.btn_tray.Name = "btn_tray";
            this.btn_tray.Size = new System.Drawing.Size(90, 26);
            this.btn_tray.TabIndex = 0;
            this.btn_tray.Text = "最小化到托盘";
            // 
            // btn_cancel
            // 
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.btn_cancel.Location = new System.Drawing.Point(230, 90);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(90, 26);
            this.btn_cancel.TabIndex = 2;
            this.btn_cancel.Text = "取消";
            // 
            // FormExit
            // 
            this.AcceptButton = this.btn_tray;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(340, 130);
            this.Controls.Add(this.label_tips);
            this.Controls.Add(this.btn_exit);
            this.Controls.Add(this.btn_tray);
            this.Controls.Add(this.btn_cancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormExit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "退出SYBELOR";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormExit_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
