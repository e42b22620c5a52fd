/*
 * Confirmation window for an invitation to control the other side's desktop, with the peer's name
 * and IP kept in Tag as name|ip. Accept opens a VncSharpForm on that IP and replies
 * AlreadyControlDesk|; reject replies AlreadyRejectDesk|; both then close the window.
 */
using System;
using System.Windows.Forms;

namespace SYBELOR
{
    /*
     *  描 述：对方邀请本机控制其远程桌面时的确认窗口（Tag 为“对方名称|对方IP”）。
     *         接受：打开对方的 VncSharpForm，回复 AlreadyControlDesk|；拒绝：回复 AlreadyRejectDesk|。
     */
    public class InviteMeControlDesk : BaseForm
    {
        private System.Windows.Forms.Label label_tips;
        private System.Windows.Forms.Button btn_accept;
        private System.Windows.Forms.Button btn_reject;
        private QXinRunner QXin;

        public InviteMeControlDesk(QXinRunner qxin)
        {
            QXin = qxin;
            InitializeComponent();
        }

        private void btn_accept_Click(object sender, EventArgs e)
        {
            // ss[0] is the peer's name and ss[1] the IP, which is both the VNC target and the
            // reply address, so Tag must be set as name|ip before a button is used.
            string[] ss = this.Tag.ToString().Split('|');
            VncSharpForm frm = new VncSharpForm(QXin);
            frm.Tag = ss[1];
            frm.Text = "控制远程桌面 - " + ss[0] + "|" + ss[1];
            frm.Show();
            QXin.SendMsg("AlreadyControlDesk|", ss[1]);
            this.Close();
        }

        private void btn_reject_Click(object sender, EventArgs e)
        {
            QXin.SendMsg("AlreadyRejectDesk|", this.Tag.ToString().Split('|')[1]);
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
            this.label_tips.Text = "对方邀请您控制他的电脑，是否接受？";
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
            // InviteMeControlDesk
            // 
            this.ClientSize = new System.Drawing.Size(340, 130);
            this.Controls.Add(this.label_tips);
            this.Controls.Add(this.btn_accept);
            this.Controls.Add(this.btn_reject);
            this.MaximizeBox = false;
            this.Name = "InviteMeControlDesk";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "邀请控制远程桌面";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
