/*
 * Runs the local side of a remote-desktop request. Before either button is used, Tag must hold
 * "peerIP|peerName". Accepting writes a fresh password and fixed settings into the current user's
 * WinVNC3 registry key, then starts WinVNC.exe from the program folder, then sends the password
 * back to the peer's IP. If any of these steps fails, the handler returns before anything is sent.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SYBELOR
{
    /*
     *  描 述：对方请求控制本机远程桌面时的确认窗口（Tag 为“对方IP|对方用户名”）。
     *         接受：用新密码启动 WinVNC，回复 AcceptRemoteDesk|用户名|名称|密码|；拒绝：回复 RejectRemoteDesk|。
     *         对方关闭控制窗口（vncclose|）时由 FormMain 结束 WinVNC 并关闭本窗口。
     */
    public class AcceptRemoteDesk : BaseForm
    {
        private System.Windows.Forms.Label label_tips;
        private System.Windows.Forms.Button btn_accept;
        private System.Windows.Forms.Button btn_reject;
        private QXinRunner QXin;

        public AcceptRemoteDesk(QXinRunner qxin)
        {
            QXin = qxin;
            InitializeComponent();
        }

        private void btn_accept_Click(object sender, EventArgs e)
        {
            // Only the IP part of Tag is used. If Tag has no '|', Split returns the whole string
            // as the IP.
            string ip = this.Tag.ToString().Split('|')[0];
            // 产生8位字母数字密码，DES加密后写入WinVNC的注册表设置（同 FormCommunicate.MenuInviteControl_Click）
            string cryptpassword = FormCommunicate.MakePassword(8);
            try
            {
                RegistryKey reg = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ORL\WinVNC3");
                reg.SetValue("Password", FormCommunicate.HexStringToByteArray(FormCommunicate.EncryptVNC(cryptpassword).ToLower()), RegistryValueKind.Binary);
                // names and values are parallel arrays of equal length (15 each). Each name is
                // written as a DWORD with the value at the same index.
                string[] names = { "AutoPortSelect", "HTTPConnect", "IdleTimeout", "InputsEnabled", "LocalInputsDisabled", "LockSetting", "OnlyPollConsole", "OnlyPollOnEvent", "PollForeground", "PollFullScreen", "PollUnderCursor", "QuerySetting", "QueryTimeout", "RemoveWallpaper", "SocketConnect" };
                int[] values = { 1, 0, 0, 1, 0, 0, 1, 0, 1, 1, 0, 2, 10, 1, 1 };
                for (int i = 0; i < names.Length; i++)
                {
                    reg.SetValue(names[i], values[i], RegistryValueKind.DWord);
                }
            }
            catch (Exception ex)
            {
                // When the registry cannot be written, nothing is started or sent and both buttons
                // stay enabled, so the user can try again or reject.
                MessageBox.Show("错误：" + ex.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // 运行WinVNC.exe
            try
            {
                // The settings are written before the launch so they are already in place when
                // WinVNC.exe starts.
                System.Diagnostics.Process.Start(Application.StartupPath + @"\winvnc\WinVNC.exe");
            }
            catch (Exception)
            {
                MessageBox.Show("远程桌面后台服务程序丢失，请重新安装SYBELOR！", "打开失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // AcceptRemoteDesk|id（自己）|名称|密码|
            QXin.SendMsg("AcceptRemoteDesk|" + Data.UserName + "|" + Data.UserDept + Data.MyName + "|" + cryptpassword + "|", ip);
            label_tips.Text = "您已接受对方的请求，对方正在控制您的电脑。";
            // Disabling both buttons stops a second accept from writing another password while the
            // peer is connected.
            btn_accept.Enabled = false;
            btn_reject.Enabled = false;
        }

        private void btn_reject_Click(object sender, EventArgs e)
        {
            // Rejecting touches no WinVNC settings and sends only the command to the IP part of
            // Tag.
            QXin.SendMsg("RejectRemoteDesk|", this.Tag.ToString().Split('|')[0]);
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label_tips = new System.Windows.Forms.Label();
            this.btn_accept = new System.Windows.Forms.Button();
            this.btn_reject = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_tips
            // 
            this.label_tips.BackColor = System.Drawing.Color.Transparent;
            this.label_tips.Location = new System.Drawing.Point(20, 40);
            this.label_tips.Name = "label_tips";
            this.label_tips.Size = new System.Drawing.Size(300, 40);
            this.label_tips.Text = "对方请求控制您的电脑，是否接受？";
            // 
            // btn_accept
            // 
            this.btn_accept.Location = new System.Drawing.Point(125, 90);
            this.btn_accept.Name = "btn_accept";
            this.btn_accept.Size = new System.Drawing.Size(90, 26);
            this.btn_accept.Text = "接受";
            this.btn_accept.Click += new System.EventHandler(this.btn_accept_Click);
            // 
            // btn_reject
            // 
            this.btn_reject.Location = new System.Drawing.Point(230, 90);
            this.btn_reject.Name = "btn_reject";
            this.btn_reject.Size = new System.Drawing.Size(90, 26);
            this.btn_reject.Text = "拒绝";
            this.btn_reject.Click += new System.EventHandler(this.btn_reject_Click);
            // 
            // AcceptRemoteDesk
            // 
            this.ClientSize = new System.Drawing.Size(340, 130);
            this.Controls.Add(this.label_tips);
            this.Controls.Add(this.btn_accept);
            this.Controls.Add(this.btn_reject);
            this.MaximizeBox = false;
            this.Name = "AcceptRemoteDesk";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "远程桌面请求";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
