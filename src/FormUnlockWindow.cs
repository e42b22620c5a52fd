/*
 * Collects a password while the program is locked and hands it on through Data without checking it
 * here.
 */
using System;
using System.Windows.Forms;

namespace SYBELOR
{
    /*
     *  描 述：程序锁定后输入登录密码解锁，密码交给 Data.LockAPPUnlockPassword 由主窗口核对
     */
    public class FormUnlockWindow : BaseForm
    {
        private System.Windows.Forms.Label label_password;
        private System.Windows.Forms.TextBox txt_password;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Button btn_cancel;

        public FormUnlockWindow()
        {
            InitializeComponent();
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            // The password is stored before OK is set so the caller can compare it once ShowDialog
            // returns; Cancel leaves the stored value unchanged.
            Data.LockAPPUnlockPassword = txt_password.Text;
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.label_password = new System.Windows.Forms.Label();
            this.txt_password = new System.Windows.Forms.TextBox();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_password
            // 
            this.label_password.BackColor = System.Drawing.Color.Transparent;
            this.label_password.Location = new System.Drawing.Point(20, 45);
            this.label_password.Name = "label_password";
            this.label_password.Size = new System.Drawing.Size(260, 20);
            this.label_password.Text = "程序已锁定，请输入登录密码解锁：";
            // 
            // txt_password
            // 
            this.txt_password.Location = new System.Drawing.Point(20, 70);
            this.txt_password.Name = "txt_password";
            this.txt_password.PasswordChar = '*';
            this.txt_password.Size = new System.Drawing.Size(260, 21);
            this.txt_password.TabIndex = 0;
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(110, 105);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(80, 26);
            this.btn_ok.TabIndex = 1;
            this.btn_ok.Text = "解锁";
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Location = new System.Drawing.Point(200, 105);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(80, 26);
            this.btn_cancel.TabIndex = 2;
            this.btn_cancel.Text = "取消";
            // 
            // FormUnlockWindow
            // 
            this.AcceptButton = this.btn_ok;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(300, 145);
            this.Controls.Add(this.label_password);
            this.Controls.Add(this.txt_password);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_cancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormUnlockWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "解锁SYBELOR";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
