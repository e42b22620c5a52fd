using System;
using System.Windows.Forms;

namespace SYBELOR
{
    /*
     *  描 述：邀请成员加入群会议（或转让群会议）的网页窗口；网页保存成功后把 cmdTag 的值设为 "success" 并点击它，本窗口即以 OK 关闭
     */
    public class FormMeetingInviteUser : BaseForm
    {
        public System.Windows.Forms.WebBrowser webBrowser1;

        public FormMeetingInviteUser()
        {
            InitializeComponent();
        }

        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                HtmlElement cmdElement = webBrowser1.Document.GetElementById("cmdTag");
                cmdElement.Click += new HtmlElementEventHandler(cmd_Click);
            }
            catch (Exception)
            {
            }
        }

        //网页报告保存成功
        private void cmd_Click(object sender, HtmlElementEventArgs e)
        {
            if (webBrowser1.Document.GetElementById("cmdTag").GetAttribute("value") == "success")
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void InitializeComponent()
        {
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.TabIndex = 0;
            this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            // 
            // FormMeetingInviteUser
            // 
            this.ClientSize = new System.Drawing.Size(520, 420);
            this.Controls.Add(this.webBrowser1);
            this.MaximizeBox = false;
            this.Name = "FormMeetingInviteUser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "邀请成员加入本群";
            this.ResumeLayout(false);
        }
    }
}
