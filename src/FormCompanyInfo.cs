/*
 * Hosts a WebBrowser that fills the window for callers to size and navigate, plus a bottom save
 * button that starts hidden and opens the download window.
 */
using System;
using System.Windows.Forms;

namespace SYBELOR
{
    /*
     *  描 述：显示办公网页的通用窗口（邮件、通讯录、记录、图片查看等），调用者设置标题、大小并导航 webBrowser1
     */
    public class FormCompanyInfo : BaseForm
    {
        public System.Windows.Forms.WebBrowser webBrowser1;
        public System.Windows.Forms.Button btn_save_pic;

        public FormCompanyInfo()
        {
            InitializeComponent();
        }

        //保存正在查看的图片（地址在 Data.WebDownlaodURL）
        private void btn_save_pic_Click(object sender, EventArgs e)
        {
            FormWebDownload f_download = new FormWebDownload();
            // Show rather than ShowDialog, so this window is not blocked by the new one.
            f_download.Show();
        }

        private void InitializeComponent()
        {
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.btn_save_pic = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.TabIndex = 0;
            // 
            // btn_save_pic
            // 
            this.btn_save_pic.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btn_save_pic.Name = "btn_save_pic";
            this.btn_save_pic.Size = new System.Drawing.Size(640, 26);
            this.btn_save_pic.TabIndex = 1;
            this.btn_save_pic.Text = "保存图片";
            this.btn_save_pic.Visible = false;
            this.btn_save_pic.Click += new System.EventHandler(this.btn_save_pic_Click);
            // 
            // FormCompanyInfo
            // 
            this.ClientSize = new System.Drawing.Size(800, 560);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.btn_save_pic);
            this.Name = "FormCompanyInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SYBELOR";
            this.ResumeLayout(false);
        }
    }
}
