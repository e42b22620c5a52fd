/*
 * Handles incoming peer messages for the main window, along with the window's tray, docking and
 * server-connection behaviour. RecvMsg dispatches on the message command. Presence, typing and
 * cancel messages go to the sender's chat window if it is open. Chat and file messages are first
 * filtered, then checked for in-band control prefixes that set flags on Data or on this form;
 * otherwise they are shown in the chat window or queued on StaWaitUsers with a tray balloon and
 * the blinking Notifytimer. button_Start_Listen_Click blocks on allDone until RequestCallback
 * signals it, and that callback then starts the asynchronous read loop.
 */
using CCWin;
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using SYBELOR.Properties;

namespace SYBELOR
{
    public partial class FormMain : BaseForm
    {
        //功能：收到消息
        public void RecvMsg(string IPFrom, IPMSG MsgPack)
        {
            // Commands whose case only breaks are accepted but cause no action in this handler.
            switch (MsgPack.IPMsgCommand)
            {
                //功能：唤醒在线用户，用户上线时发送一条消息，消息内容是提醒其它用户更新在线列表
                case IPMsgType.IPMSG_BR_ENTRY:
                    {
                        // TreeViewFind looks the sender up by address, and a null result means the
                        // sender is not in the user list; the checks run left to right, so a
                        // missing user or a never-opened window is rejected before Visible is
                        // read.
                        QXinUserUI User = TreeViewFind(IPFrom);
                        if (User != null && User.FormCommun != null && User.FormCommun.Visible)
                        {
                            User.FormCommun.UserEnterMsg();
                        }
                    }
                    break;
                //功能：下线，用户下线时发送一条消息，消息内容是下线信息，收到此方信息的用户，要删除用户在线列表
                case IPMsgType.IPMSG_BR_EXIT:
                    {
                        QXinUserUI User = TreeViewFind(IPFrom);
                        if (User != null && User.FormCommun != null && User.FormCommun.Visible)
                        {
                            User.FormCommun.UserExitMsg();
                        }
                    }
                    break;
                //功能：返回在线状态，广播自身在线状态
                case IPMsgType.IPMSG_ANSENTRY:
                    break;
                //功能：切换到离开状态
                case IPMsgType.IPMSG_BR_ABSENCE:
                    break;
                //功能：广播获取用户列表
                case IPMsgType.IPMSG_BR_ISGETLIST:
                    break;
                //功能：回复获取用户列表
                case IPMsgType.IPMSG_OKGETLIST:
                    break;
                case IPMsgType.IPMSG_GETLIST:
                    break;
                case IPMsgType.IPMSG_ANSLIST:
                    break;
                //功能：发消息（内容及附件）
                case IPMsgType.IPMSG_SENDMSG:
                // Both plain messages and file-attach offers share this block, and the later steps
                // test which command arrived.
                case IPMsgType.IPMSG_FILEATTACHOPT:
                    {
                        //判断是不是数据库中的用户
                        QXinUserUI User1 = TreeViewFind(IPFrom);
                        // An unknown sender gets an automatic reply, and the message is dropped.
                        if (User1 == null)
                        {
                            QXin.SendMsg("系统提醒：对方已下线，无法接收到您的信息！请采用其他方式联系对方。", IPFrom);
                            return;
                        }
                        // PCName values containing '|' are pipe-separated records whose field 2
                        // serves as the user key and field 3 as the department; when
                        // Data.AcceptIPMsg is not "1", senders without that format are refused
                        // with a reply.
                        if (Data.AcceptIPMsg != "1" && User1.PCName.IndexOf("|") <= -1)
                        {
                            QXin.SendMsg("系统提醒：对方已经设置为不兼容飞鸽传书，无法接收您发送的信息！请采用其他方式联系对方。", IPFrom);
                            return;
                        }
                        if (MsgPack.IPMsgCommand == IPMsgType.IPMSG_SENDMSG)
                        {
                            // A shake is recognised only by its fixed text anywhere in the
                            // message; if shaking is disabled the sender is told so and nothing
                            // else happens.
                            if (Data.NewMsgAutoAlertWindowShake == "1" && MsgPack.sMsg.IndexOf("系统提示：您被对方震动提醒了一下！") > -1)
                            {
                                QXin.SendMsg("系统提醒：对方已经设置禁用窗口抖动，无法接收您发送的抖动！", IPFrom);
                                return;
                            }
                            if (MsgPack.sMsg.IndexOf("系统提示：您被对方震动提醒了一下！") > -1 && User1.PCName.IndexOf("|") > -1)
                            {
                                // Needs at least three '|' fields, yet the guard above only checks
                                // that one '|' exists; this line is outside the try, so a shorter
                                // PCName throws out of RecvMsg.
                                string shakeUser = User1.PCName.Split('|')[2];
                                // Remove-then-append keeps each name once and moves it to the end:
                                // with ",a,b," and shake user a, Replace gives ",b," and the
                                // append gives ",b,a,".
                                Data.NewMsgShakeUserName = Data.NewMsgShakeUserName.Replace("," + shakeUser + ",", ",") + shakeUser + ",";
                            }
                        }
                        // The sound plays before the control prefixes below are checked, so
                        // control messages also trigger it when Data.NewMsgAutoAlertSound is "1".
                        if ((MsgPack.IPMsgCommand == IPMsgType.IPMSG_SENDMSG || MsgPack.IPMsgCommand == IPMsgType.IPMSG_FILEATTACHOPT) && Data.NewMsgAutoAlertSound == "1")
                        {
                            SoundMsg.Play();
                        }
                        // Each prefix is matched with IndexOf anywhere in the text; the first
                        // match handles the message and returns, so it is never shown as chat. An
                        // exception from a short Split is swallowed by the empty catch, and the
                        // message then falls through to normal display.
                        try
                        {
                            if (MsgPack.sMsg.IndexOf("vnconline|") > -1)
                            {
                                // Records the time the VNC online notice arrived in
                                // Data.VNCOnlineTime.
                                Data.VNCOnlineTime = DateTime.Now;
                                return;
                            }
                            if (MsgPack.sMsg.IndexOf("vncclose|") > -1)
                            {
                                // Only raises kill_vnc_close_flag; this handler never reads or
                                // resets it.
                                kill_vnc_close_flag = 1;
                                return;
                            }
                            if (MsgPack.sMsg.IndexOf("RequestRemoteDesk|") > -1)
                            {
                                string recvmsg = MsgPack.sMsg;
                                this.RequestRemoteDesk_flag = 1;
                                // Stores "senderIP|" followed by the whole raw message, and raises
                                // RequestRemoteDesk_flag.
                                Data.RequestRemoteDesk = IPFrom + "|" + recvmsg;
                                return;
                            }
                            if (MsgPack.sMsg.IndexOf("InviteRemoteDesk|") > -1)
                            {
                                string recvmsg = MsgPack.sMsg;
                                // An invite carries the sender name in field 3 and the flag in
                                // field 4, so it needs five fields; the result is stored as
                                // "name|ip|flag".
                                string from_name = recvmsg.Split('|')[3];
                                string flag = recvmsg.Split('|')[4];
                                string from_addr = IPFrom;
                                this.AcceptRemoteDesk_flag = 1;
                                Data.AcceptRemoteDesk = from_name+"|"+ from_addr+"|"+ flag;
                                return;
                            }
                            if (MsgPack.sMsg.IndexOf("AlreadyControlDesk|") > -1)
                            {
                                // The already-controlled and already-rejected replies write the
                                // same Data.AlreadyControlDeskFlag, with 1 and 4 respectively, so
                                // the later reply wins.
                                Data.AlreadyControlDeskFlag = 1;
                                return;
                            }
                            if (MsgPack.sMsg.IndexOf("AlreadyRejectDesk|") > -1)
                            {
                                Data.AlreadyControlDeskFlag = 4;
                                return;
                            }
                            if (MsgPack.sMsg.IndexOf("AcceptRemoteDesk|") > -1)
                            {
                                string recvmsg = MsgPack.sMsg;
                                // An accept reply carries the name in field 2 and the flag in
                                // field 3, one position earlier than an invite; it raises the same
                                // AcceptRemoteDesk_flag but writes Data.RequestAcceptRemoteDeskStr
                                // instead.
                                string from_name = recvmsg.Split('|')[2];
                                string flag = recvmsg.Split('|')[3];
                                string from_addr = IPFrom;
                                this.AcceptRemoteDesk_flag = 1;
                                Data.RequestAcceptRemoteDeskStr = from_name + "|" + from_addr + "|" + flag;
                                return;
                            }
                            if (MsgPack.sMsg.IndexOf("RejectRemoteDesk|") > -1)
                            {
                                // A rejection only sets Data.RequestRemoteDeskStat to 4 and
                                // carries no other data.
                                Data.RequestRemoteDeskStat = 4;
                                return;
                            }
                            if (MsgPack.sMsg.IndexOf("sendnewmsg|") > -1)
                            {
                                string recvmsg = MsgPack.sMsg;
                                // Field 1 is the sender name, which is moved to the end of
                                // Data.NewMsgReceiveUserName with the same remove-then-append step
                                // used for shakes.
                                string from_name = recvmsg.Split('|')[1];
                                Data.NewMsgReceiveUserName = Data.NewMsgReceiveUserName.Replace("," + from_name + ",", ",") + from_name + ",";
                                // Matches the "Chat|" tag that tvUsersList_NodeMouseDoubleClick
                                // gives each chat window, so an open window for that name is
                                // flashed and marked for forced reading.
                                string windowTag = "Chat|" + from_name;
                                foreach (Form form_modify in Application.OpenForms)
                                {
                                    // An open form whose Name matches but whose Tag is null throws
                                    // on ToString, and the empty catch ends the search.
                                    if (form_modify.Name.IndexOf("FormCommunicate") > -1)
                                    {
                                        if (form_modify.Tag.ToString().IndexOf(windowTag) > -1)
                                        {
                                            ((FormCommunicate)form_modify).flash_window_start("");
                                            ((FormCommunicate)form_modify).force_read_msg_flag = 1;
                                            break;
                                        }
                                    }
                                }
                                // Invoke runs Notifytimer.Start on the thread that created this
                                // form and waits for it to finish.
                                this.Invoke(new MethodInvoker(Notifytimer.Start));
                                return;
                            }
                            if (MsgPack.sMsg.IndexOf("sendnewmeeting|") > -1)
                            {
                                string recvmsg = MsgPack.sMsg;
                                // The meeting id gets a trailing comma so it can be removed and
                                // appended: with ",7,9," and id 7, Replace gives ",9," and the
                                // append gives ",9,7,".
                                string meeting_id = recvmsg.Split('|')[2] + ",";
                                Data.NewMeetingReceiveID = Data.NewMeetingReceiveID.Replace("," + meeting_id, ",") + meeting_id;
                                // Meeting windows are found by the "Meeting|" plus id tag, the
                                // same way chat windows are found.
                                string windowTag = "Meeting|" + recvmsg.Split('|')[2];
                                foreach (Form form_modify in Application.OpenForms)
                                {
                                    if (form_modify.Name.IndexOf("FormMeeting") > -1)
                                    {
                                        if (form_modify.Tag.ToString().IndexOf(windowTag) > -1)
                                        {
                                            ((FormMeeting)form_modify).flash_window_start("");
                                            ((FormMeeting)form_modify).force_read_msg_flag = 1;
                                            break;
                                        }
                                    }
                                }
                                this.Invoke(new MethodInvoker(Notifytimer.Start));
                                return;
                            }
                        }
                        catch (Exception ex1)
                        { }
                        // Normal display path, taken when the sender's chat window is open.
                        if (User1.FormCommun != null && User1.FormCommun.Visible)
                        {
                            int system_notice = 0;
                            if (MsgPack.IPMsgCommand == IPMsgType.IPMSG_SENDMSG)
                            {
                                // A text message containing the system-notice marker is dropped
                                // silently while the window is open.
                                if (MsgPack.sMsg.IndexOf("系统提示：") > -1)
                                {
                                    system_notice = 1;
                                    return;
                                }
                            }
                            if (system_notice == 0)
                            {
                                // The message is handed to the user object first. Pipe-format
                                // users are then flagged by appending their key to
                                // Data.NewMsgFlashUserName on every message, with no remove step;
                                // other users have their window flashed directly.
                                User1.CallShowRecvEvent(MsgPack);
                                if (User1.PCName.IndexOf("|") > -1)
                                {
                                    Data.NewMsgFlashUserName = Data.NewMsgFlashUserName + User1.PCName.Split('|')[2] + ",";
                                }
                                else
                                {
                                    User1.FormCommun.flash_window_start("");
                                }
                            }
                        }
                        else
                        {
                            // With no visible chat window, a file offer is passed to
                            // CallShowRecvFileEvent on the form's thread.
                            if (MsgPack.IPMsgCommand == IPMsgType.IPMSG_FILEATTACHOPT)
                            {
                                this.Invoke(new ThreadStart(delegate { User1.CallShowRecvFileEvent(MsgPack); }));
                            }
                            else if (MsgPack.IPMsgCommand == IPMsgType.IPMSG_SENDMSG)
                            {

                                if (MsgPack.sMsg.IndexOf("系统提示：") < 0)
                                {
                                    // The balloon stays up to 15000 ms, its title includes the
                                    // user's display name, and its body is the raw message.
                                    this.Invoke(new MethodInvoker(delegate { this.notifyIcon.ShowBalloonTip(15000, "收到" + User1.Name + "的信息", MsgPack.sMsg, ToolTipIcon.None); }));
                                    string dep = "";
                                    if (User1.PCName.IndexOf("|") > -1)
                                    {
                                        string[] strinfo = User1.PCName.Split('|');
                                        // The department is field 3, so a pipe-format PCName needs
                                        // at least four fields here.
                                        dep = strinfo[3];
                                    }
                                    // Text after the first '\0' is cut off and newlines become
                                    // <br> before the entry is formatted and saved in
                                    // User1.InitMsgs.
                                    string strFormat = Data.get_format_msg("", User1.Name, DateTime.Now, dep, MsgPack.sMsg.Split('\0')[0].Replace("\n", "<br>"), "left", 1, "0", "msg");
                                    User1.InitMsgs.Add(strFormat);
                                    // StaWaitUsers holds each waiting user only once; the most
                                    // recently pushed user becomes notifyIcon.Tag, and the blink
                                    // timer starts.
                                    if (!this.StaWaitUsers.Contains(User1))
                                    {
                                        StaWaitUsers.Push(User1);
                                        notifyIcon.Tag = User1;
                                        this.Invoke(new MethodInvoker(Notifytimer.Start));
                                    }
                                }
                            }
                        }
                    }
                    break;
                //功能：收到消息
                case IPMsgType.IPMSG_RECVMSG:
                    break;
                case IPMsgType.IPMSG_READMSG:
                    break;
                //功能：丢弃消息
                case IPMsgType.IPMSG_DELMSG:
                    break;
                case IPMsgType.IPMSG_ANSREADMSG:
                    break;
                //功能：获取用户信息
                case IPMsgType.IPMSG_GETINFO:
                    break;
                case IPMsgType.IPMSG_SENDINFO:
                    break;
                case IPMsgType.IPMSG_GETABSENCEINFO:
                    break;
                case IPMsgType.IPMSG_SENDABSENCEINFO:
                    break;
                case IPMsgType.IPMSG_CANCELFILE:
                    {
                        QXinUserUI User = TreeViewFind(IPFrom);
                        if (User != null && User.FormCommun != null && User.FormCommun.Visible)
                        {
                            // File-cancel notices go to the open chat window through ShowMsg, and
                            // the typing-state commands below are forwarded the same way.
                            User.FormCommun.ShowMsg(User, MsgPack);
                        }
                    }
                    break;
                //功能：取用户文件
                case IPMsgType.IPMSG_GETFILEDATA:
                    break;
                case IPMsgType.IPMSG_RELEASEFILES:
                    break;
                case IPMsgType.IPMSG_GETDIRFILES:
                    break;
                case IPMsgType.IPMSG_GETPUBKEY:
                    break;
                case IPMsgType.IPMSG_ANSPUBKEY:
                    break;
                case IPMsgType.IPMSG_ABSENCEOPT:
                    break;
                case IPMsgType.IPMSG_WRITING:
                    {
                        QXinUserUI User = TreeViewFind(IPFrom);
                        if (User != null && User.FormCommun != null && User.FormCommun.Visible)
                        {
                            User.FormCommun.ShowMsg(User, MsgPack);
                        }
                    }
                    break;
                case IPMsgType.IPMSG_UNWRITING:
                    {
                        QXinUserUI User = TreeViewFind(IPFrom);
                        if (User != null && User.FormCommun != null && User.FormCommun.Visible)
                        {
                            User.FormCommun.ShowMsg(User, MsgPack);
                        }
                    }
                    break;
                case IPMsgType.IPMSG_NOOPERATION:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// When Data.ExitConfirm is 1, closing always hides the window to the tray. Otherwise
        /// FormExit decides: Cancel exits the program, Ignore keeps the window open, and any other
        /// result hides it to the tray.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Data.ExitConfirm == 1)
            {
                this.Hide();
                notifyIcon.Visible = true;
                e.Cancel = true;
            }
            else
            {
                FormExit exitForm = new FormExit();
                DialogResult choice = exitForm.ShowDialog();
                if (choice == DialogResult.Cancel)
                {
                    if (QXin != null)
                    {
                        // The offline notice is sent while QXin is still live, and only then is
                        // QXin disposed.
                        QXin.SendOffLineMsg();
                        QXin.Dispose();
                    }
                    notifyIcon.Visible = false;
                    Hotkey.UnRegist(this.Handle, closeOrOpen);
                    // Kill ends the process at once, so the offline notice, tray icon removal and
                    // hotkey release above must all happen before it.
                    Process.GetCurrentProcess().Kill();
                    Environment.Exit(0);
                }
                else if (choice == DialogResult.Ignore)
                {
                    // Setting Cancel keeps the form open and unchanged.
                    e.Cancel = true;
                }
                else
                {
                    this.Hide();
                    notifyIcon.Visible = true;
                    e.Cancel = true;
                }
            }

        }

        /// <summary>
        /// Nodes with a null Tag are ignored, and other nodes carry a QXinUserUI. A visible chat
        /// window is only focused; otherwise a new FormCommunicate replaces any hidden one, is
        /// wired to SendString and is tagged before Show.
        /// </summary>
        private void tvUsersList_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Tag == null) return;
            if (((QXinUserUI)e.Node.Tag).FormCommun != null && ((QXinUserUI)e.Node.Tag).FormCommun.Visible)
            {
                ((QXinUserUI)e.Node.Tag).FormCommun.Focus();
            }
            else
            {
                ((QXinUserUI)e.Node.Tag).FormCommun = new FormCommunicate(QXin, (QXinUserUI)e.Node.Tag);
                ((QXinUserUI)e.Node.Tag).FormCommun.MsgServerCommand += this.SendString;
                // With fewer than three PCName fields the tag becomes just "Chat|", which is the
                // tag that the sendnewmsg lookup in RecvMsg searches for.
                string[] chatParts = ((QXinUserUI)e.Node.Tag).PCName.Split('|');
                ((QXinUserUI)e.Node.Tag).FormCommun.Tag = "Chat|" + (chatParts.Length > 2 ? chatParts[2] : "");  //写入表单标志

                ((QXinUserUI)e.Node.Tag).FormCommun.Show();
            }
        }

        /// <summary>
        /// Runs until all four Data.NewMsg_* strings are empty. Then it stops both timers and
        /// resets the icon, the tab image and the two counters; until then each tick swaps the tray
        /// icon, using shark to remember which icon was last shown, which makes it blink.
        /// </summary>
        private void Notifytimer_Tick(object sender, EventArgs e)
        {
            if (Data.NewMsg_Chat == "" && Data.NewMsg_meeting == "" && Data.NewMsg_Email == "" && Data.NewMsg_Notice == "")
            {
                Notifytimer.Stop();
                notifyIcon.Icon = Resources.cs_ico;//读取自定义icon
                NewMsgTimer.Stop();
                this.tabPage3.ImageIndex = 3;
                this.btn_new_email.Text = "0";
                this.btn_new_email.ForeColor = Color.Black;
                this.btn_newmsg.Text = "0";
                this.btn_newmsg.ForeColor = Color.Black;
            }
            else
            {
                if (shark == true)
                {
                    notifyIcon.Icon = Resources.cs_ico;//读取自定义icon
                    shark = false;
                }
                else
                {
                    notifyIcon.Icon = Resources.cs_msg_ico;//读取msgicon
                    shark = true;
                }
            }
        }

        private void btBroadCast_Click(object sender, EventArgs e)
        {
            // BroatCastForm may return null, in which case nothing is shown.
            FormCommunicate FormComm = FormCommunicate.BroatCastForm(this.QXin);
            if (FormComm != null)
            {
                FormComm.Show();
            }
        }

        private void tvUsersList_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Image index 1 is the expanded-node picture and index 0 the collapsed one; all three
            // image slots are set so selection does not change the icon.
            e.Node.ImageIndex = 1;
            e.Node.SelectedImageIndex = 1;
            e.Node.StateImageIndex = 1;
        }

        private void tvUsersList_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            e.Node.ImageIndex = 0;
            e.Node.SelectedImageIndex = 0;
            e.Node.StateImageIndex = 0;
        }

        private void FormMain_Move(object sender, EventArgs e)
        {
            // Dragging past the left edge docks the window: the old size is saved, the width
            // becomes 277 at full working height, and X = -268 leaves 277 - 268 = 9 pixels
            // showing. An X of -32000 is excluded from docking.
            if (this.Location.X < 0 && docked == false && this.Location.X != -32000)
            {
                docked = true;
                sLastSize = this.Size;
                this.Size = new Size(277, Screen.PrimaryScreen.WorkingArea.Height);
                this.Location = new Point(-268, 0);
            }
            else if (this.Location.X <= Screen.PrimaryScreen.WorkingArea.Width - 277 && this.Location.X > 0 && docked == true)
            {
                docked = false;
                this.Size = sLastSize;
            }
            // The right edge works the same way: with a working width of 1920, docking starts past
            // X = 1643, and the window parks at X = 1911, again leaving 9 pixels visible.
            if (this.Location.X > Screen.PrimaryScreen.WorkingArea.Width - 277 && docked == false && this.Location.X != -32000)
            {
                docked = true;
                sLastSize = this.Size;
                this.Size = new Size(277, Screen.PrimaryScreen.WorkingArea.Height);
                this.Location = new Point(Screen.PrimaryScreen.WorkingArea.Width - 9, 0);
            }
            else if (this.Location.X >= 277 && this.Location.X < Screen.PrimaryScreen.WorkingArea.Width - 277 && docked == true)
            {
                docked = false;
                this.Size = sLastSize;
            }
        }

        private void FormMain_MouseEnter(object sender, EventArgs e)
        {
            // Hovering a docked window slides it out, to X = -1 on the left or 276 pixels in from
            // the right; in both positions every condition in FormMain_Move fails, so sliding out
            // does not undock it.
            if (this.Location.X == -268 && this.Location.Y == 0)
            {
                this.Location = new Point(-1, 0);
            }
            else if (this.Location.X == Screen.PrimaryScreen.WorkingArea.Width - 9 && this.Location.Y == 0)
            {
                this.Location = new Point(Screen.PrimaryScreen.WorkingArea.Width - 276, 0);
            }
        }

        private void FormMain_MouseLeave(object sender, EventArgs e)
        {
            // The window hides again only when the cursor leaves with its X below 262 on the left,
            // or above width - 265 on the right.
            if (this.Location.X == -1 && this.Location.Y == 0 && Control.MousePosition.X < 262)
            {
                this.Location = new Point(-268, 0);
            }
            else if (this.Location.X == Screen.PrimaryScreen.WorkingArea.Width - 276 && this.Location.Y == 0 && Control.MousePosition.X > Screen.PrimaryScreen.WorkingArea.Width - 265)
            {
                this.Location = new Point(Screen.PrimaryScreen.WorkingArea.Width - 9, 0);
            }
        }

        private void btn_about_Click(object sender, EventArgs e)
        {
            // A window named AboutBox that is already open is shown and activated instead of being
            // created a second time; the settings button below does the same for
            // SystemSettingForm.
            Boolean flag = false;
            foreach (Form open_form in Application.OpenForms) //检查该窗口是否已经打开
            {
                if (open_form.Name == "AboutBox")
                {
                    open_form.Visible = true;
                    open_form.Activate();
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                AboutBox about = new AboutBox();
                about.Show();
            }
        }

        private void btn_setup_Click(object sender, EventArgs e)
        {
            Boolean flag = false;
            foreach (Form open_form in Application.OpenForms) //检查该窗口是否已经打开
            {
                if (open_form.Name == "SystemSettingForm")
                {
                    open_form.Visible = true;
                    open_form.Activate();
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                SystemSettingForm setup = new SystemSettingForm();
                setup.Show();
            }
        }

        private void FormMain_SizeChanged(object sender, EventArgs e)
        {
            // Minimising hides the window to the tray. The size is then clamped to a width of 280
            // to 560 and a height of at least 560.
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.Hide();
                notifyIcon.Visible = true;
            }
            if (this.Width < 280)
            {
                this.Width = 280;
            }
            if (this.Height < 560)
            {
                this.Height = 560;
            }
            if (this.Width > 560)
            {
                this.Width = 560;
            }
        }

        private void tvUsersList_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }

        //-----------------------------------------------------
        /*服务器通信模块开始*/
        private void button_Start_Listen_Click(object sender, EventArgs e)
        {
            // A connection is attempted only when a server IP is entered and
            // Data.NewMsgCloseJITAlert is "0". Attempts are throttled to one per 30 seconds; the
            // timestamp is updated before trying, so a failed attempt also throttles, and a second
            // click 20 seconds later simply returns.
            if (!string.IsNullOrEmpty(textBox_ServerIp.Text))
            {
                if (Data.NewMsgCloseJITAlert == "0")
                {
                    if ((DateTime.Now - Data.LastCreateConnectTime).TotalSeconds < 30)
                    {
                        return;
                    }
                    Data.LastCreateConnectTime = DateTime.Now;
                    try
                    {
                        client = new TcpClient(AddressFamily.InterNetwork);
                        // A malformed address or port throws here and is reported by the catch
                        // below as a connection failure.
                        IPAddress remoteIP = IPAddress.Parse(textBox_ServerIp.Text);
                        // allDone is reset before BeginConnect, and WaitOne below blocks this
                        // thread until RequestCallback sets it.
                        allDone.Reset();
                        client.BeginConnect(remoteIP, int.Parse(textBox_IpAdress_Port.Text), new AsyncCallback(RequestCallback), client);
                        ListBoxAdd(string.Format("本机地址：{0}", client.Client.LocalEndPoint));
                        ListBoxAdd("开始与服务器建立连接");
                        allDone.WaitOne();
                    }
                    catch (Exception ex)
                    {
                        listBox_Status.Invoke(setListBoxCallback, new object[] { string.Format("连接[{0}]失败", textBox_ServerIp.Text) });
                    }
                    // The online report is sent even when the connect failed. Its format is
                    // "online|MyName|UserName|yyyyMMddHHmmss||", and the report time is recorded.
                    SendString("online|" + Data.MyName + "|" + Data.UserName + "|" + DateTime.Now.ToString("yyyyMMddHHmmss")+"||");
                    Data.LastReportOnlineTime = DateTime.Now;
                }
            }
        }

        private void RequestCallback(IAsyncResult ar)
        {
            // allDone is set before EndConnect, so the waiting click handler resumes whether the
            // connection succeeded or failed.
            allDone.Set();
            try
            {
                client = (TcpClient)ar.AsyncState;
                // EndConnect throws if the connection failed, and the catch shows the exception
                // text in listBox_Status.
                client.EndConnect(ar);
                ListBoxAdd(string.Format("连接[{0}]成功", client.Client.RemoteEndPoint));
                networkStream = client.GetStream();
                // The read buffer is sized to the client's ReceiveBufferSize, and ReadCallback
                // receives the ReadObject that holds the stream and the buffer.
                ReadObject readObject = new ReadObject(networkStream, client.ReceiveBufferSize);
                networkStream.BeginRead(readObject.bytes, 0, readObject.bytes.Length, new AsyncCallback(ReadCallback), readObject);
            }
            catch (Exception ex)
            {
                listBox_Status.Invoke(setListBoxCallback, ex.Message);
            }
        }
        /*服务器通信模块结束*/
    }
}
