/*
 * Sets up the one-to-one chat window and handles what it receives. The constructor copies the
 * peer's IP, name, account and department into hidden text boxes, which later handlers read. It
 * also loads two server pages, one listing messages and one holding the rich input box. Peer
 * events reach ShowMsg, possibly on a receive thread, and are moved onto the UI thread; each
 * received message is appended as HTML to the hidden rtbRecv. For peers running this program,
 * outgoing messages are saved to the server first, then announced to the peer directly or through
 * MsgServerCommand.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;
using System.Windows.Forms;

namespace SYBELOR
{
    partial class FormCommunicate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The connection string points at jalnevik.mdb under exePath. Creating the connection
        /// object does not open it.
        /// </summary>
        private OleDbConnection conn = new OleDbConnection("provider=Microsoft.Jet.OLEDB.4.0;data source=" + exePath + "\\jalnevik.mdb");  //用于配置文件读取等
        /// <summary>
        /// Counts down from 0 as cmd_Click prepends history, so older blocks get ids -1, -2 and so
        /// on, apart from the upward ids of show_max_table_id.
        /// </summary>
        private int show_min_table_id = 0;
        private int size_change_flag = 0;//窗体加载完成后才记录窗体大小
        private int Window_min_flag = 0;
        private int msg_input_flag = 0;
        private int get_qq_flag = 0;
        private int get_10read_msg_flag = 0;
        public int force_read_msg_flag = 1;//打开窗体时读取未读消息
        private int TimerNewMsgDisposingFlag = 0;
        private DateTime TimerNewMsgDisposingTime = DateTime.Now;
        private DateTime last_get_newmsg = DateTime.Now;
        private string WindowFlashFlag = "0";
        private int open_extend_window = 0;//1：收到P2P文件，展开接收文件栏
        private int auto_recieve_files = 0;//1：收到的文件自动接收到默认目录
        private string recieve_p2p_file_str = "";
        private DateTime send_shake_time = DateTime.MinValue;
        /// <summary>
        /// this_left_num and this_top_num are the rest position that timer_shake_Tick moves around
        /// and restores. They must be set before timer_shake starts.
        /// </summary>
        private int this_top_num = 0;
        private int this_left_num = 0;
        /// <summary>
        /// Counts shake ticks and is reset to 0 after the 16th.
        /// </summary>
        private int shake_num = 0;

        /// <summary>
        /// Raised with a message-server command string. send_to_msg_server does nothing when no
        /// handler is attached.
        /// </summary>
        public event Form2Handle MsgServerCommand;

        /// <summary>
        /// This is the Win32 FlashWindow call; each call toggles the flash state of the given
        /// window handle once.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool FlashWindow(IntPtr hWnd, bool bInvert);

        /// <summary>
        /// Order matters here: the controls must exist before the hidden boxes are filled, and
        /// those boxes must be filled before Tag and the page URLs are built from them.
        /// </summary>
        public FormCommunicate(QXinRunner QXin, QXinUser UserSendTo)
        {
            InitializeComponent();
            this.QXin = QXin;
            this.UserSendTo = UserSendTo;
            //本程序的用户 PCName 为“IP|提示音文件|用户名|部门”
            IPSendTo = UserSendTo.IPAddress.ToString();
            txt_sendto_IP.Text = IPSendTo;
            txt_sendto_name.Text = UserSendTo.Name;
            // A PCName containing '|' must have at least four fields. For peers without '|' the
            // account and department boxes stay empty, and send_msg tests the same '|' to choose
            // its path.
            if (UserSendTo.PCName.IndexOf("|") > -1)
            {
                string[] pcParts = UserSendTo.PCName.Split('|');
                txt_sendto_username.Text = pcParts[2];
                txt_sendto_inner_id.Text = pcParts[3];
            }
            this.Text = UserSendTo.Name;
            // For a peer with no account the Tag is just "Chat|".
            this.Tag = "Chat|" + txt_sendto_username.Text.ToString();
            this.Width = Data.ChatWindowWidth;
            this.Height = Data.ChatWindowHeight;
            // Set only after Width and Height are applied, so the resize above is not recorded as
            // a user change.
            size_change_flag = 1;
            // The menu click handlers are reused with null sender and args to apply the saved
            // send-key setting, so they must accept nulls.
            if (Data.ChatSubmitKeyFlag == "1")
            {
                MenuItemCtrlEnter_Click(null, null);
            }
            else
            {
                MenuItemEnter_Click(null, null);
            }
            // Both pages authenticate with tokenusername plus TokenKey(""). The show page must
            // contain msg_list and cmdTag, and the send page msg_input, because the handlers below
            // look these up by id.
            webBrowser_show_msg.Navigate("http://" + Data.MISIP + "/mis/pc_desk/csharp_show_msg.asp?msg_sort=chat&tokenusername=" + Data.UserName + "&TokenKey=" + Data.TokenKey(""));
            webBrowser_send_msg.Navigate("http://" + Data.MISIP + "/mis/pc_desk/csharp_send_msg.asp?tokenusername=" + Data.UserName + "&TokenKey=" + Data.TokenKey(""));
            if (Data.ChatWindowShowMsgHistory == 1)
            {
                btn_show_msg_log_Click(null, null);
            }
        }

        //窗口关闭时收到的消息（已排好版），打开后显示
        public FormCommunicate(QXinRunner QXin, QXinUser UserSendTo, string[] initMsgs)
            : this(QXin, UserSendTo)
        {
            // Runs after the chained constructor, so the hidden boxes are already filled. Each
            // already-formatted string is appended to rtbRecv in array order.
            foreach (string msg in initMsgs)
            {
                rtbRecv.Text += msg;
            }
        }

        //广播窗口：只开一个，消息和文件发给所有人
        public static FormCommunicate BroatCastForm(QXinRunner QXin)
        {
            // IsBroadCastCreate allows one broadcast window at a time. A second call returns null,
            // which callers must check for. The FormClosed handler clears the flag so a new window
            // can be made after the first closes. The peer is a QXinUser addressed to
            // QXin.IPBroadCast.
            if (IsBroadCastCreate)
            {
                return null;
            }
            IsBroadCastCreate = true;
            FormCommunicate frm = new FormCommunicate(QXin, new QXinUser("广播消息", "", QXin.IPBroadCast));
            frm.FormClosed += delegate { IsBroadCastCreate = false; };
            return frm;
        }

        //把消息服务器指令交给主窗体发送
        private void send_to_msg_server(string str)
        {
            if (MsgServerCommand != null)
            {
                MsgServerCommand(str);
            }
        }

        //在会话页面中执行脚本（页面未载入时不执行）
        private void execute_webBrowser_show_msg_JS(string js)
        {
            // A script element whose text is set makes the browser run that code in the page. Any
            // error is swallowed, so a failed call is silent.
            try
            {
                HtmlElement script = webBrowser_show_msg.Document.CreateElement("script");
                script.SetAttribute("type", "text/javascript");
                script.SetAttribute("text", js);
                webBrowser_show_msg.Document.Body.AppendChild(script);
            }
            catch (Exception)
            {
            }
        }

        //更新对方IP地址：str为空时从局域网用户列表（";姓名,机器名,IP"）中查找，找不到则不变
        private void update_IP(string str)
        {
            // Both name and PCName must match. The first match fills str, and later entries are
            // skipped because str is no longer empty. A non-empty str passed in is used as is,
            // without a lookup.
            foreach (string p2pUser in Data.P2PUserListArray.Split(';'))
            {
                string[] p2pFields = p2pUser.Split(',');
                if (str == "" && p2pFields.Length > 2 && p2pFields[0] == UserSendTo.Name && p2pFields[1] == UserSendTo.PCName)
                {
                    str = p2pFields[2];
                }
            }
            // Keeps three copies in step: the QXinUser, IPSendTo used for sending, and the hidden
            // IP box.
            if (str != "")
            {
                UserSendTo.IPAddress = str;
                IPSendTo = str;
                txt_sendto_IP.Text = str;
            }
        }

        /// <summary>
        /// 收到对方的消息、文件、输入状态和取消发送文件（可在接收线程中调用）
        /// </summary>
        public void ShowMsg(QXinUserUI User, IPMSG MsgPack)
        {
            // BeginInvoke queues a re-call on the UI thread and returns at once, so the receive
            // thread never waits on the window.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<QXinUserUI, IPMSG>(ShowMsg), User, MsgPack);
                return;
            }
            switch (MsgPack.IPMsgCommand)
            {
                case IPMsgType.IPMSG_WRITING:
                    // Typing status changes only the title, and IPMSG_UNWRITING restores it. No
                    // message block is added.
                    this.Text = txt_sendto_name.Text.ToString() + " - 对方正在输入...";
                    break;
                case IPMsgType.IPMSG_UNWRITING:
                    this.Text = txt_sendto_name.Text.ToString();
                    break;
                case IPMsgType.IPMSG_CANCELFILE:
                    // The loop runs backwards so RemoveAt does not shift rows still to be visited.
                    // Only rows not marked received are removed.
                    for (int i = lvFiles.Items.Count - 1; i >= 0; i--)
                    {
                        if (lvFiles.Items[i].SubItems[2].Text != "已接收")
                        {
                            lvFiles.Items.RemoveAt(i);
                        }
                    }
                    show_alert_msg("系统提示：对方取消了文件发送！");
                    break;
                case IPMsgType.IPMSG_FILEATTACHOPT:
                    foreach (SendFileInfo f in MsgPack.Files)
                    {
                        ListViewItem lvi = lvFiles.Items.Add(f.FileName);
                        // Sizes use integer division by 1024 and show the largest whole unit:
                        // 3,500,000 bytes shows 3MB, 5,000 shows 4KB and 900 shows 900B.
                        // Directories show no size.
                        if (f.Attr == IPMsgFileType.IPMSG_FILE_DIR) { lvi.SubItems.Add(""); }
                        else if (f.Size / 1024 / 1024 > 0) { lvi.SubItems.Add((f.Size / 1024 / 1024) + "MB"); }
                        else if (f.Size / 1024 > 0) { lvi.SubItems.Add((f.Size / 1024) + "KB"); }
                        else lvi.SubItems.Add(f.Size + "B");
                        lvi.SubItems.Add("待接收");
                        // The SendFileInfo is kept in Tag so rejecting can release its PackNo
                        // later. New rows start checked.
                        lvi.Tag = f;
                        lvi.Checked = true;
                    }
                    open_extend_window = 1;
                    break;
                case IPMsgType.IPMSG_SENDMSG:
                    // The id is incremented before formatting so each appended block gets a new
                    // table id. Only the text before the first '\0' is shown, with '\n' turned
                    // into <br>.
                    show_max_table_id++;
                    rtbRecv.Text += Data.get_format_msg(txt_sendto_username.Text.ToString(), User.Name, DateTime.Now, txt_sendto_inner_id.Text.ToString(), MsgPack.sMsg.Split('\0')[0].Replace("\n", "<br>"), "left", show_max_table_id, "0", "msg");
                    break;
            }
        }

        //在会话中显示系统提示（可在接收线程中调用）
        private void show_alert_msg(string str)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Form2Handle(show_alert_msg), str);
                return;
            }
            // Uses the same counter as messages, so alerts and messages share one upward id
            // sequence.
            show_max_table_id++;
            rtbRecv.Text += Data.get_alert_msg(str, show_max_table_id);
        }

        public void UserEnterMsg()
        {
            show_alert_msg("系统提示：对方已上线。");
        }

        public void UserExitMsg()
        {
            show_alert_msg("系统提示：对方已下线。");
        }

        //接收文件（夹）进度条刷新（委托进度条控件）
        private void ProgressRecvShow(int max, int value, string CurFileName)
        {
            // Maximum is set before Value so a value above the old maximum is accepted. value must
            // lie within 0..max.
            pbRecvFile.Maximum = max;
            pbRecvFile.Value = value;
            lbRecvTips.Text = "正在接收：" + CurFileName;
        }

        //拒绝接收：通知对方释放未接收的文件并移出列表；接收中为中断接收，关闭连接后接收线程随即结束（RecvFileEnd）
        private void btRejectFile_Click(object sender, EventArgs e)
        {
            // The button caption selects the mode. While a transfer runs it shows the interrupt
            // caption and stops the transfer; otherwise it rejects pending files.
            if (btRejectFile.Text == "中断接收")
            {
                QXin.StopRecv(IPSendTo);
                return;
            }
            // Each pending row releases its pack number with the peer before it is removed. Rows
            // already received stay in the list.
            for (int i = lvFiles.Items.Count - 1; i >= 0; i--)
            {
                if (lvFiles.Items[i].SubItems[2].Text != "已接收")
                {
                    QXin.ReleaseFiles(((SendFileInfo)lvFiles.Items[i].Tag).PackNo, IPSendTo);
                    lvFiles.Items.RemoveAt(i);
                }
            }
        }

        //文件接收结束：恢复按钮，记录并显示收到的文件
        private void RecvFileEnd(string temp_path)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Form2Handle(RecvFileEnd), temp_path);
                return;
            }
            // Collects checked rows marked received into an HTML list, each name prefixed with
            // <br>, for example "<br>a.txt<br>b.doc".
            string temp_recv_file_text = "";
            foreach (ListViewItem item in lvFiles.CheckedItems)
            {
                if (item.SubItems[2].Text == "已接收")
                {
                    temp_recv_file_text = temp_recv_file_text + "<br>" + item.Text.ToString();
                }
            }
            btRecvFile.Enabled = true;
            // Restoring the caption puts btRejectFile_Click back into reject mode.
            btRejectFile.Text = "拒绝接收";
            lbRecvTips.Visible = false;
            pbRecvFile.Visible = false;
            // Nothing is announced when no checked row is marked received.
            if (temp_recv_file_text != "")
            {
                recieve_p2p_file_str = "接收P2P文件：" + temp_recv_file_text + "<br>保存在：" + temp_path;
                show_alert_msg("系统提示：" + recieve_p2p_file_str);
            }
        }

        //离线中转模式
        private void btn_server_Click(object sender, EventArgs e)
        {
            // Tab index 1 is the offline relay page. Its browser lists the files already sent in
            // this private chat, filtered by the send-file message prefix.
            tabControl_main.SelectedTab = tabControl_main.TabPages[1];
            label_P2P.Text = "离线中转模式";
            label_P2P.ForeColor = Color.Green;
            webBrowser_meeting_file_list.Navigate("http://" + Data.MISIP + "/mis/pc_desk/csharp_msgcontrol.asp?pc=yes&lookfor=yes&msg_sort=私人对话&" + "contact_user=" + txt_sendto_username.Text.ToString() + "&sql_content=发送文件：&username=" + Data.UserName + "&TokenKey=" + Data.TokenKey(""));
        }

        //在线直达模式
        private void btn_p2p_Click(object sender, EventArgs e)
        {
            // Tab index 2 is the direct peer-to-peer page. Only the tab and the label change.
            tabControl_main.SelectedTab = tabControl_main.TabPages[2];
            label_P2P.Text = "在线直达模式";
            label_P2P.ForeColor = Color.FromArgb(192, 0, 0);
        }

        private void 离线中转发送文件ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btn_server_Click(sender, e);
        }

        private void btSend_Click(object sender, EventArgs e)
        {
            // Sending switches back to the chat tab (index 0), detected by its caption.
            if (tabControl_main.SelectedTab.Text.ToString() != "交谈")
            {
                tabControl_main.SelectedTab = tabControl_main.TabPages[0];
            }
            string sendContent = "";
            try
            {
                // InnerHtml is what gets saved and shown, and InnerText becomes the plain preview.
                // If the input page has not loaded, the lookup throws and the method returns
                // without clearing anything.
                sendContent = webBrowser_send_msg.Document.GetElementById("msg_input").InnerHtml.ToString();
                rtbSend.Text = webBrowser_send_msg.Document.GetElementById("msg_input").InnerText;
            }
            catch (Exception)
            {
                return;
            }
            string sendContentLower = sendContent.ToLower();
            // Strips tags, spaces, &nbsp; and full-width spaces to test for real text. For
            // example, "<p>&nbsp;</p>" reduces to "" and is sent only if it contains "img".
            string IsHaveText = Data.ClearHtml(sendContentLower).Replace(" ", "").Replace("&nbsp;", "").Replace("<br>", "").Replace("　", "");
            //没有文字也没有图片时不发送，只清空输入框
            if ((IsHaveText != "" || sendContentLower.IndexOf("img") > -1) && send_msg(sendContent, rtbSend.Text.ToString()) == 0)
            {
                // On a save failure the input is kept so the user can press send again.
                MessageBox.Show("信息保存失败，请重新点击发送！", "系统提醒", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            rtbSend.Text = "";
            webBrowser_send_msg.Document.GetElementById("msg_input").InnerHtml = "";
            webBrowser_send_msg.Document.GetElementById("msg_input").Focus();
        }

        /// <summary>
        /// 发送一条消息：本程序的用户先存到服务器，再通知对方来取（局域网直接通知，否则经消息服务器）；
        /// 飞鸽传书用户和广播直接发文字。成功返回1并显示在会话中，保存失败返回0
        /// </summary>
        private int send_msg(string sendContent, string sendClear)
        {
            // Absolute links to the office server become relative, so the saved HTML does not
            // contain the server address.
            sendContent = sendContent.Replace("http://" + Data.MISIP, "");
            if (UserSendTo.PCName.IndexOf("|") > -1)
            {
                if (sendClear.Length > 30)
                {
                    sendClear = Data.Left(sendClear, 30);
                }
                // Names and text are URL-encoded as GB2312 for the save page, while the account
                // and hardware id go in as they are. The body goes through Html2Ntext first.
                string content = "tokenusername=" + Data.UserName + "&hardware=" + Data.CPUSerialNumber + "&sendname=" + txt_sendto_username.Text.ToString() + "&user_name=" + HttpUtility.UrlEncode(Data.MyName, Encoding.GetEncoding("GB2312")) + "&chat_user_name=" + HttpUtility.UrlEncode(txt_sendto_name.Text.ToString(), Encoding.GetEncoding("GB2312")) + "&send_msg_content=" + HttpUtility.UrlEncode(Data.Html2Ntext(sendContent), Encoding.GetEncoding("GB2312")) + "&send_msg_content_clear_html=" + HttpUtility.UrlEncode(sendClear.Replace("\n", ""), Encoding.GetEncoding("GB2312"));
                // Success means the marker send_sucess appears anywhere in the reply. Any other
                // reply returns 0, and nothing is shown or sent to the peer.
                if (Data.PostSaveData("http://" + Data.MISIP + "/mis/pc_desk/save_chat_msg.aspx", content).IndexOf("send_sucess") < 0)
                {
                    return 0;
                }
                // Refreshes the peer's IP from the LAN list just before notifying.
                update_IP("");
                // A peer at the loopback address is not notified directly. It goes through the
                // message server instead, unless NewMsgCloseJITAlert is "1", in which case no
                // notice is sent.
                if (UserSendTo.IPAddress.ToString() != "127.0.0.1")
                {
                    QXin.SendMsg("sendnewmsg|" + Data.UserName + "||||", IPSendTo);
                }
                else if (Data.NewMsgCloseJITAlert == "0")
                {
                    send_to_msg_server("sendmsg|" + Data.UserName + "|" + txt_sendto_username.Text.ToString() + "|||");
                }
            }
            else
            {
                // Other peers get the plain text straight away, with no server save.
                QXin.SendMsg(sendClear, IPSendTo);
            }
            show_max_table_id++;
            try
            {
                // Appends the own message to msg_list, then calls the page's msg2end and del_table
                // with the new id. Errors here are ignored and 1 is still returned, because the
                // send has already happened.
                webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml += Data.get_format_msg(Data.UserName, Data.MyName, DateTime.Now, Data.MyCardID, sendContent, "right", show_max_table_id, "0", "msg");
                execute_webBrowser_show_msg_JS("msg2end();del_table(" + show_max_table_id.ToString() + ");");
            }
            catch (Exception)
            {
            }
            return 1;
        }

        //输入框：按设置的快捷键发送，其余按键时记下内容（对方据此显示“正在输入”）
        private void webBrowser_send_msg_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // Reattached on every page load, since a reload replaces the msg_input element.
                webBrowser_send_msg.Document.GetElementById("msg_input").KeyDown += new HtmlElementEventHandler(msg_input_KeyDown);
            }
            catch (Exception)
            {
            }
        }

        private void msg_input_KeyDown(object sender, HtmlElementEventArgs e)
        {
            // With flag "0", plain Enter sends, and Shift+Enter or Ctrl+Enter do not. With "1",
            // only Ctrl+Enter sends. Setting ReturnValue to false cancels the key so no line break
            // is added.
            if (e.KeyPressedCode == (int)Keys.Enter && ((Data.ChatSubmitKeyFlag == "0" && !e.ShiftKeyPressed && !e.CtrlKeyPressed) || (Data.ChatSubmitKeyFlag == "1" && e.CtrlKeyPressed)))
            {
                e.ReturnValue = false;
                btSend_Click(sender, e);
            }
            else
            {
                // Every other key copies the plain text into rtbSend, which raises
                // rtbSend_TextChanged.
                rtbSend.Text = webBrowser_send_msg.Document.GetElementById("msg_input").InnerText;
            }
        }

        //会话页面中的按钮：cmd('recievefile|||||') 接收文件，cmd('showhistorymsg|id||||') 查看更多历史
        private void webBrowser_show_msg_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // cmd_Click reads cmdTag's value on each click, so the page must set that value
                // before clicking cmdTag.
                webBrowser_show_msg.Document.GetElementById("cmdTag").Click += new HtmlElementEventHandler(cmd_Click);
            }
            catch (Exception)
            {
            }
        }

        private void cmd_Click(object sender, HtmlElementEventArgs e)
        {
            // Commands are '|'-separated with the name first. Unknown names, or showhistorymsg
            // without an id, do nothing.
            string[] cmdarr = webBrowser_show_msg.Document.GetElementById("cmdTag").GetAttribute("value").Split('|');
            if (cmdarr[0] == "recievefile")
            {
                btRecvFile_Click(null, null);
            }
            else if (cmdarr[0] == "showhistorymsg" && cmdarr.Length > 1 && cmdarr[1] != "")
            {
                //取 maxid 之前的10条历史对话（新的在前），逐条插到会话最前面
                string data = "";
                try
                {
                    // The reply is URL-decoded as UTF-8 and unescaped with Ntext2Html. Records are
                    // split on "$|$", and fields on "$:$" as sender, time, content and id.
                    data = Data.HttpGet("http://" + Data.MISIP + "/mis/pc_desk/get_10read_msg_content.aspx?maxid=" + cmdarr[1] + "&sendname=" + txt_sendto_username.Text.ToString() + "&tokenusername=" + Data.UserName + "&hardware=" + Data.CPUSerialNumber, "");
                    data = Data.Ntext2Html(HttpUtility.UrlDecode(data, Encoding.UTF8));
                }
                catch (Exception err)
                {
                    MessageBox.Show("错误：" + err.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                HtmlElement msg_list = webBrowser_show_msg.Document.GetElementById("msg_list");
                string min_id = "";
                int num = 0;
                foreach (string val in data.Split(new string[] { "$|$" }, StringSplitOptions.None))
                {
                    string[] f = val.Split(new string[] { "$:$" }, StringSplitOptions.None);
                    // Records with fewer than four fields, such as the single "" from an empty
                    // reply, are skipped without using an id.
                    if (f.Length < 4) continue;
                    num++;
                    min_id = f[3];
                    show_min_table_id--;
                    bool mine = f[0] == Data.UserName;
                    // Each record is prepended, so with newest-first data the oldest ends up on
                    // top and min_id ends as the oldest id. A sender equal to the own account goes
                    // on the right; any other sender gets the peer's details.
                    msg_list.InnerHtml = Data.get_format_msg(mine ? Data.UserName : txt_sendto_username.Text.ToString(), mine ? Data.MyName : txt_sendto_name.Text.ToString(), Convert.ToDateTime(f[1]), mine ? Data.MyCardID : txt_sendto_inner_id.Text.ToString(), Data.Ntext2Html(f[2]), mine ? "right" : "left", show_min_table_id, f[3], "msg") + msg_list.InnerHtml;
                }
                // One more id is taken for the row placed above the batch.
                show_min_table_id--;
                // A full batch of 10 may mean more history exists, so a clickable row asks for the
                // 10 before min_id and hides itself when clicked. A batch of 7, for example, ends
                // with the no-more-history notice instead.
                if (num == 10)
                {
                    msg_list.InnerHtml = "<table id=\"table_" + show_min_table_id + "\" style=\"margin-top:6px;clear:both;\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" align=\"center\" width=\"99%\" onclick=\"this.style.display='none';cmd('showhistorymsg|" + min_id + "||||');\"><tr height=\"20\"><td align=\"center\"><div style=\"width:65%;font-size:12px;background-color:#DEDEDE;padding:3px;border-radius:6px;color:blue;cursor:pointer;\" align=\"center\">查看更多历史对话信息</div></td></tr></table>" + msg_list.InnerHtml;
                }
                else
                {
                    msg_list.InnerHtml = Data.get_alert_msg("无更多历史对话信息") + msg_list.InnerHtml;
                }
            }
        }

        //窗口震动：在原位置周围来回移动，约半秒后复位
        private void timer_shake_Tick(object sender, EventArgs e)
        {
            shake_num++;
            // Left flips by ±5 px every tick and top every two ticks. Ticks 1 to 4 give offsets
            // (-5,+5), (+5,-5), (-5,-5), (+5,+5).
            this.Left = this_left_num + (shake_num % 2 == 0 ? 5 : -5);
            this.Top = this_top_num + (shake_num % 4 < 2 ? 5 : -5);
            // At the 30 ms interval, 16 ticks take about half a second. Then the counter resets,
            // the timer stops and the window returns to its saved position.
            if (shake_num >= 16)
            {
                shake_num = 0;
                timer_shake.Stop();
                this.Left = this_left_num;
                this.Top = this_top_num;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer_new_msg_disposing = new System.Windows.Forms.Timer(this.components);
            this.timer_shake = new System.Windows.Forms.Timer(this.components);
            this.Menu_user_info = new CCWin.SkinControl.SkinContextMenuStrip();
            this.查看个人资料ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.在线QQ交谈ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_add_favorite = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_clear_favorite = new System.Windows.Forms.ToolStripMenuItem();
            this.打开默认接收目录ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_upload = new CCWin.SkinControl.SkinContextMenuStrip();
            this.Menu_upload_server = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_cut_pictrue = new CCWin.SkinControl.SkinContextMenuStrip();
            this.MenuItem_hide_me = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_show_me = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_short_key = new CCWin.SkinControl.SkinContextMenuStrip();
            this.MenuItemEnter = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemCtrlEnter = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_remote_help = new CCWin.SkinControl.SkinContextMenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuInviteControl = new System.Windows.Forms.ToolStripMenuItem();
            this.设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_offline_file = new CCWin.SkinControl.SkinContextMenuStrip();
            this.MenuAddNewServerFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuOpenCurLine = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuOpenCurPath = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDelCurLine = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBox_user_head = new System.Windows.Forms.PictureBox();
            this.label_P2P = new CCWin.SkinControl.SkinLabel();
            this.tabControl_main = new CCWin.SkinControl.SkinTabControl();
            this.tabPage_chat = new System.Windows.Forms.TabPage();
            this.webBrowser_show_msg = new System.Windows.Forms.WebBrowser();
            this.tabPage_offline = new System.Windows.Forms.TabPage();
            this.panel_offline_send_file = new System.Windows.Forms.Panel();
            this.label_send_server_file = new CCWin.SkinControl.SkinLabel();
            this.btn_add_offline_file = new CCWin.SkinControl.SkinButton();
            this.btn_send_server_file = new CCWin.SkinControl.SkinButton();
            this.btn_cancel_server_file = new CCWin.SkinControl.SkinButton();
            this.LV_offline_send_file = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.progressBar_send_server_file = new CCWin.SkinControl.SkinProgressBar();
            this.lblState = new CCWin.SkinControl.SkinLabel();
            this.label_send_file_ext = new CCWin.SkinControl.SkinLabel();
            this.Label_meeting_file_list = new CCWin.SkinControl.SkinLabel();
            this.btn_show_more_file = new CCWin.SkinControl.SkinButton();
            this.Panel_meeting_file_list = new System.Windows.Forms.Panel();
            this.webBrowser_meeting_file_list = new System.Windows.Forms.WebBrowser();
            this.tabPage_p2p = new System.Windows.Forms.TabPage();
            this.tbSendTips = new CCWin.SkinControl.SkinLabel();
            this.button_send_file = new CCWin.SkinControl.SkinButton();
            this.button_send_folder = new CCWin.SkinControl.SkinButton();
            this.btSendFile = new CCWin.SkinControl.SkinButton();
            this.btCancelSend = new CCWin.SkinControl.SkinButton();
            this.lvSendList = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.pbSendFile = new CCWin.SkinControl.SkinProgressBar();
            this.panel_font = new System.Windows.Forms.Panel();
            this.combo_font_family = new System.Windows.Forms.ComboBox();
            this.combo_font_size = new System.Windows.Forms.ComboBox();
            this.btn_font_bold = new CCWin.SkinControl.SkinButton();
            this.btn_font_italic = new CCWin.SkinControl.SkinButton();
            this.btn_font_underline = new CCWin.SkinControl.SkinButton();
            this.btn_font_fgcolor = new CCWin.SkinControl.SkinButton();
            this.btn_font_fbcolor = new CCWin.SkinControl.SkinButton();
            this.btn_clear_html = new CCWin.SkinControl.SkinButton();
            this.btn_font = new CCWin.SkinControl.SkinButton();
            this.btn_face_pictrue = new CCWin.SkinControl.SkinButton();
            this.btn_cut_picture = new CCWin.SkinControl.SkinButton();
            this.btn_cut_pictrue_more = new CCWin.SkinControl.SkinButton();
            this.btn_upload_file = new CCWin.SkinControl.SkinButton();
            this.btn_remote_help = new CCWin.SkinControl.SkinButton();
            this.btn_show_msg_log = new CCWin.SkinControl.SkinButton();
            this.btn_refresh = new CCWin.SkinControl.SkinButton();
            this.btn_show_msg_log_more = new CCWin.SkinControl.SkinButton();
            this.panel_send_msg_input = new System.Windows.Forms.Panel();
            this.webBrowser_send_msg = new System.Windows.Forms.WebBrowser();
            this.btn_exit = new CCWin.SkinControl.SkinButton();
            this.label_shortcut_tips = new CCWin.SkinControl.SkinLabel();
            this.btSend = new CCWin.SkinControl.SkinButton();
            this.btn_switch_short_key = new CCWin.SkinControl.SkinButton();
            this.panel_recieve_files = new System.Windows.Forms.Panel();
            this.lvFiles = new System.Windows.Forms.ListView();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.btRecvFile = new CCWin.SkinControl.SkinButton();
            this.btRejectFile = new CCWin.SkinControl.SkinButton();
            this.lbRecvTips = new CCWin.SkinControl.SkinLabel();
            this.pbRecvFile = new CCWin.SkinControl.SkinProgressBar();
            this.txt_search_msg = new System.Windows.Forms.TextBox();
            this.btn_search_msg = new CCWin.SkinControl.SkinButton();
            this.btn_shrink_msg_bottom = new CCWin.SkinControl.SkinButton();
            this.webBrowser_msg_history = new System.Windows.Forms.WebBrowser();
            this.txt_sendto_IP = new System.Windows.Forms.TextBox();
            this.txt_sendto_username = new System.Windows.Forms.TextBox();
            this.txt_sendto_name = new System.Windows.Forms.TextBox();
            this.txt_sendto_inner_id = new System.Windows.Forms.TextBox();
            this.txt_sendto_qq = new System.Windows.Forms.TextBox();
            this.txt_send_file_msg = new CCWin.SkinControl.SkinTextBox();
            this.rtbRecv = new System.Windows.Forms.RichTextBox();
            this.rtbSend = new System.Windows.Forms.RichTextBox();
            this.Menu_user_info.SuspendLayout();
            this.Menu_upload.SuspendLayout();
            this.Menu_cut_pictrue.SuspendLayout();
            this.Menu_short_key.SuspendLayout();
            this.Menu_remote_help.SuspendLayout();
            this.Menu_offline_file.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_user_head)).BeginInit();
            this.tabControl_main.SuspendLayout();
            this.tabPage_chat.SuspendLayout();
            this.tabPage_offline.SuspendLayout();
            this.panel_offline_send_file.SuspendLayout();
            this.Panel_meeting_file_list.SuspendLayout();
            this.tabPage_p2p.SuspendLayout();
            this.panel_font.SuspendLayout();
            this.panel_send_msg_input.SuspendLayout();
            this.panel_recieve_files.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer_new_msg_disposing
            // 
            this.timer_new_msg_disposing.Enabled = true;
            this.timer_new_msg_disposing.Interval = 1000;
            this.timer_new_msg_disposing.Tick += new System.EventHandler(this.timer_new_msg_disposing_Tick);
            // 
            // timer_shake
            // 
            this.timer_shake.Interval = 30;
            this.timer_shake.Tick += new System.EventHandler(this.timer_shake_Tick);
            // 
            // Menu_user_info
            // 
            this.Menu_user_info.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.查看个人资料ToolStripMenuItem,
            this.在线QQ交谈ToolStripMenuItem,
            this.MenuItem_add_favorite,
            this.MenuItem_clear_favorite,
            this.打开默认接收目录ToolStripMenuItem});
            this.Menu_user_info.Name = "Menu_user_info";
            this.Menu_user_info.Size = new System.Drawing.Size(173, 114);
            // 
            // 查看个人资料ToolStripMenuItem
            // 
            this.查看个人资料ToolStripMenuItem.Name = "查看个人资料ToolStripMenuItem";
            this.查看个人资料ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.查看个人资料ToolStripMenuItem.Text = "查看个人资料";
            this.查看个人资料ToolStripMenuItem.Click += new System.EventHandler(this.查看个人资料ToolStripMenuItem_Click);
            // 
            // 在线QQ交谈ToolStripMenuItem
            // 
            this.在线QQ交谈ToolStripMenuItem.Enabled = false;
            this.在线QQ交谈ToolStripMenuItem.Name = "在线QQ交谈ToolStripMenuItem";
            this.在线QQ交谈ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.在线QQ交谈ToolStripMenuItem.Text = "在线QQ交谈";
            this.在线QQ交谈ToolStripMenuItem.Click += new System.EventHandler(this.在线QQ交谈ToolStripMenuItem_Click);
            // 
            // MenuItem_add_favorite
            // 
            this.MenuItem_add_favorite.Name = "MenuItem_add_favorite";
            this.MenuItem_add_favorite.Size = new System.Drawing.Size(172, 22);
            this.MenuItem_add_favorite.Text = "添加为常用联系人";
            this.MenuItem_add_favorite.Click += new System.EventHandler(this.MenuItem_add_favorite_Click);
            // 
            // MenuItem_clear_favorite
            // 
            this.MenuItem_clear_favorite.Enabled = false;
            this.MenuItem_clear_favorite.Name = "MenuItem_clear_favorite";
            this.MenuItem_clear_favorite.Size = new System.Drawing.Size(172, 22);
            this.MenuItem_clear_favorite.Text = "从常用联系人中清除";
            this.MenuItem_clear_favorite.Click += new System.EventHandler(this.MenuItem_clear_favorite_Click);
            // 
            // 打开默认接收目录ToolStripMenuItem
            // 
            this.打开默认接收目录ToolStripMenuItem.Name = "打开默认接收目录ToolStripMenuItem";
            this.打开默认接收目录ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.打开默认接收目录ToolStripMenuItem.Text = "打开默认接收目录";
            this.打开默认接收目录ToolStripMenuItem.Click += new System.EventHandler(this.打开默认接收目录ToolStripMenuItem_Click);
            // 
            // Menu_upload
            // 
            this.Menu_upload.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_upload_server,
            this.toolStripMenuItem2});
            this.Menu_upload.Name = "Menu_upload";
            this.Menu_upload.Size = new System.Drawing.Size(185, 48);
            this.Menu_upload.Opening += new System.ComponentModel.CancelEventHandler(this.Menu_upload_Opening);
            // 
            // Menu_upload_server
            // 
            this.Menu_upload_server.Name = "Menu_upload_server";
            this.Menu_upload_server.Size = new System.Drawing.Size(184, 22);
            this.Menu_upload_server.Text = "离线中转发送文件";
            this.Menu_upload_server.Click += new System.EventHandler(this.Menu_upload_server_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(184, 22);
            this.toolStripMenuItem2.Text = "在线直达发送文件(夹)";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // Menu_cut_pictrue
            // 
            this.Menu_cut_pictrue.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItem_hide_me,
            this.MenuItem_show_me});
            this.Menu_cut_pictrue.Name = "Menu_cut_pictrue";
            this.Menu_cut_pictrue.Size = new System.Drawing.Size(197, 48);
            this.Menu_cut_pictrue.Opening += new System.ComponentModel.CancelEventHandler(this.Menu_cut_pictrue_Opening);
            // 
            // MenuItem_hide_me
            // 
            this.MenuItem_hide_me.Checked = true;
            this.MenuItem_hide_me.Name = "MenuItem_hide_me";
            this.MenuItem_hide_me.Size = new System.Drawing.Size(196, 22);
            this.MenuItem_hide_me.Text = "截图时隐藏当前窗口";
            this.MenuItem_hide_me.Click += new System.EventHandler(this.MenuItem_hide_me_Click);
            // 
            // MenuItem_show_me
            // 
            this.MenuItem_show_me.Name = "MenuItem_show_me";
            this.MenuItem_show_me.Size = new System.Drawing.Size(196, 22);
            this.MenuItem_show_me.Text = "截图时不隐藏当前窗口";
            this.MenuItem_show_me.Click += new System.EventHandler(this.MenuItem_show_me_Click);
            // 
            // Menu_short_key
            // 
            this.Menu_short_key.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemEnter,
            this.MenuItemCtrlEnter});
            this.Menu_short_key.Name = "Menu_short_key";
            this.Menu_short_key.Size = new System.Drawing.Size(209, 48);
            // 
            // MenuItemEnter
            // 
            this.MenuItemEnter.Name = "MenuItemEnter";
            this.MenuItemEnter.Size = new System.Drawing.Size(208, 22);
            this.MenuItemEnter.Text = "按Enter键发送消息";
            this.MenuItemEnter.Click += new System.EventHandler(this.MenuItemEnter_Click);
            // 
            // MenuItemCtrlEnter
            // 
            this.MenuItemCtrlEnter.Name = "MenuItemCtrlEnter";
            this.MenuItemCtrlEnter.Size = new System.Drawing.Size(208, 22);
            this.MenuItemCtrlEnter.Text = "按Ctrl+Enter键发送消息";
            this.MenuItemCtrlEnter.Click += new System.EventHandler(this.MenuItemCtrlEnter_Click);
            // 
            // Menu_remote_help
            // 
            this.Menu_remote_help.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.MenuInviteControl,
            this.设置ToolStripMenuItem});
            this.Menu_remote_help.Name = "Menu_remote_help";
            this.Menu_remote_help.Size = new System.Drawing.Size(197, 70);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(196, 22);
            this.toolStripMenuItem1.Text = "请求控制对方电脑";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // MenuInviteControl
            // 
            this.MenuInviteControl.Name = "MenuInviteControl";
            this.MenuInviteControl.Size = new System.Drawing.Size(196, 22);
            this.MenuInviteControl.Text = "邀请对方控制我的电脑";
            this.MenuInviteControl.Click += new System.EventHandler(this.MenuInviteControl_Click);
            // 
            // 设置ToolStripMenuItem
            // 
            this.设置ToolStripMenuItem.Name = "设置ToolStripMenuItem";
            this.设置ToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.设置ToolStripMenuItem.Text = "设置";
            this.设置ToolStripMenuItem.Click += new System.EventHandler(this.设置ToolStripMenuItem_Click);
            // 
            // Menu_offline_file
            // 
            this.Menu_offline_file.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuAddNewServerFile,
            this.MenuOpenCurLine,
            this.MenuOpenCurPath,
            this.MenuDelCurLine});
            this.Menu_offline_file.Name = "Menu_offline_file";
            this.Menu_offline_file.Size = new System.Drawing.Size(173, 92);
            // 
            // MenuAddNewServerFile
            // 
            this.MenuAddNewServerFile.Name = "MenuAddNewServerFile";
            this.MenuAddNewServerFile.Size = new System.Drawing.Size(172, 22);
            this.MenuAddNewServerFile.Text = "添加文件";
            this.MenuAddNewServerFile.Click += new System.EventHandler(this.MenuAddNewServerFile_Click);
            // 
            // MenuOpenCurLine
            // 
            this.MenuOpenCurLine.Name = "MenuOpenCurLine";
            this.MenuOpenCurLine.Size = new System.Drawing.Size(172, 22);
            this.MenuOpenCurLine.Text = "打开文件";
            this.MenuOpenCurLine.Click += new System.EventHandler(this.MenuOpenCurLine_Click);
            // 
            // MenuOpenCurPath
            // 
            this.MenuOpenCurPath.Name = "MenuOpenCurPath";
            this.MenuOpenCurPath.Size = new System.Drawing.Size(172, 22);
            this.MenuOpenCurPath.Text = "打开文件所在目录";
            this.MenuOpenCurPath.Click += new System.EventHandler(this.MenuOpenCurPath_Click);
            // 
            // MenuDelCurLine
            // 
            this.MenuDelCurLine.Name = "MenuDelCurLine";
            this.MenuDelCurLine.Size = new System.Drawing.Size(172, 22);
            this.MenuDelCurLine.Text = "删除";
            this.MenuDelCurLine.Click += new System.EventHandler(this.MenuDelCurLine_Click);
            // 
            // pictureBox_user_head
            // 
            this.pictureBox_user_head.ContextMenuStrip = this.Menu_user_info;
            this.pictureBox_user_head.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox_user_head.Image = global::SYBELOR.Properties.Resources.cs_ico.ToBitmap();
            this.pictureBox_user_head.Location = new System.Drawing.Point(8, 6);
            this.pictureBox_user_head.Name = "pictureBox_user_head";
            this.pictureBox_user_head.Size = new System.Drawing.Size(32, 32);
            this.pictureBox_user_head.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_user_head.TabIndex = 0;
            this.pictureBox_user_head.TabStop = false;
            this.pictureBox_user_head.Click += new System.EventHandler(this.pictureBox_user_head_Click);
            // 
            // label_P2P
            // 
            this.label_P2P.AutoSize = true;
            this.label_P2P.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.label_P2P.Location = new System.Drawing.Point(48, 16);
            this.label_P2P.Name = "label_P2P";
            this.label_P2P.Text = "在线直达模式";
            // 
            // tabControl_main
            // 
            this.tabControl_main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl_main.Controls.Add(this.tabPage_chat);
            this.tabControl_main.Controls.Add(this.tabPage_offline);
            this.tabControl_main.Controls.Add(this.tabPage_p2p);
            this.tabControl_main.Location = new System.Drawing.Point(8, 45);
            this.tabControl_main.Name = "tabControl_main";
            this.tabControl_main.SelectedIndex = 0;
            this.tabControl_main.Size = new System.Drawing.Size(684, 347);
            this.tabControl_main.TabIndex = 1;
            this.tabControl_main.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage_chat
            // 
            this.tabPage_chat.Controls.Add(this.webBrowser_show_msg);
            this.tabPage_chat.Name = "tabPage_chat";
            this.tabPage_chat.Size = new System.Drawing.Size(676, 321);
            this.tabPage_chat.TabIndex = 0;
            this.tabPage_chat.Text = "交谈";
            // 
            // webBrowser_show_msg
            // 
            this.webBrowser_show_msg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser_show_msg.Name = "webBrowser_show_msg";
            this.webBrowser_show_msg.TabIndex = 0;
            this.webBrowser_show_msg.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_show_msg_DocumentCompleted);
            this.webBrowser_show_msg.NewWindow += new System.ComponentModel.CancelEventHandler(this.webBrowser_show_msg_NewWindow);
            // 
            // tabPage_offline
            // 
            this.tabPage_offline.Controls.Add(this.panel_offline_send_file);
            this.tabPage_offline.Name = "tabPage_offline";
            this.tabPage_offline.Size = new System.Drawing.Size(676, 321);
            this.tabPage_offline.TabIndex = 1;
            this.tabPage_offline.Text = "离线中转文件";
            // 
            // panel_offline_send_file
            // 
            this.panel_offline_send_file.Controls.Add(this.label_send_server_file);
            this.panel_offline_send_file.Controls.Add(this.btn_add_offline_file);
            this.panel_offline_send_file.Controls.Add(this.btn_send_server_file);
            this.panel_offline_send_file.Controls.Add(this.btn_cancel_server_file);
            this.panel_offline_send_file.Controls.Add(this.LV_offline_send_file);
            this.panel_offline_send_file.Controls.Add(this.progressBar_send_server_file);
            this.panel_offline_send_file.Controls.Add(this.lblState);
            this.panel_offline_send_file.Controls.Add(this.label_send_file_ext);
            this.panel_offline_send_file.Controls.Add(this.Label_meeting_file_list);
            this.panel_offline_send_file.Controls.Add(this.btn_show_more_file);
            this.panel_offline_send_file.Controls.Add(this.Panel_meeting_file_list);
            this.panel_offline_send_file.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_offline_send_file.Name = "panel_offline_send_file";
            this.panel_offline_send_file.Size = new System.Drawing.Size(676, 321);
            this.panel_offline_send_file.TabIndex = 0;
            // 
            // label_send_server_file
            // 
            this.label_send_server_file.AutoSize = true;
            this.label_send_server_file.Location = new System.Drawing.Point(4, 10);
            this.label_send_server_file.Name = "label_send_server_file";
            this.label_send_server_file.Text = "文件发送列表";
            // 
            // btn_add_offline_file
            // 
            this.btn_add_offline_file.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_add_offline_file.Location = new System.Drawing.Point(424, 4);
            this.btn_add_offline_file.Name = "btn_add_offline_file";
            this.btn_add_offline_file.Size = new System.Drawing.Size(80, 24);
            this.btn_add_offline_file.TabIndex = 0;
            this.btn_add_offline_file.Text = "添加文件";
            this.btn_add_offline_file.Click += new System.EventHandler(this.btn_add_offline_file_Click);
            // 
            // btn_send_server_file
            // 
            this.btn_send_server_file.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_send_server_file.Location = new System.Drawing.Point(508, 4);
            this.btn_send_server_file.Name = "btn_send_server_file";
            this.btn_send_server_file.Size = new System.Drawing.Size(80, 24);
            this.btn_send_server_file.TabIndex = 1;
            this.btn_send_server_file.Text = "发送文件";
            this.btn_send_server_file.Click += new System.EventHandler(this.btn_send_server_file_Click);
            // 
            // btn_cancel_server_file
            // 
            this.btn_cancel_server_file.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_cancel_server_file.Location = new System.Drawing.Point(592, 4);
            this.btn_cancel_server_file.Name = "btn_cancel_server_file";
            this.btn_cancel_server_file.Size = new System.Drawing.Size(80, 24);
            this.btn_cancel_server_file.TabIndex = 2;
            this.btn_cancel_server_file.Text = "取消发送";
            this.btn_cancel_server_file.Click += new System.EventHandler(this.btn_cancel_server_file_Click);
            // 
            // LV_offline_send_file
            // 
            this.LV_offline_send_file.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LV_offline_send_file.CheckBoxes = true;
            this.LV_offline_send_file.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.LV_offline_send_file.ContextMenuStrip = this.Menu_offline_file;
            this.LV_offline_send_file.FullRowSelect = true;
            this.LV_offline_send_file.Location = new System.Drawing.Point(4, 32);
            this.LV_offline_send_file.Name = "LV_offline_send_file";
            this.LV_offline_send_file.Size = new System.Drawing.Size(668, 84);
            this.LV_offline_send_file.TabIndex = 3;
            this.LV_offline_send_file.UseCompatibleStateImageBehavior = false;
            this.LV_offline_send_file.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "文件名";
            this.columnHeader1.Width = 400;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "大小";
            this.columnHeader2.Width = 100;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "状态";
            this.columnHeader3.Width = 100;
            // 
            // progressBar_send_server_file
            // 
            this.progressBar_send_server_file.Location = new System.Drawing.Point(4, 120);
            this.progressBar_send_server_file.Name = "progressBar_send_server_file";
            this.progressBar_send_server_file.Size = new System.Drawing.Size(200, 16);
            this.progressBar_send_server_file.TabIndex = 4;
            this.progressBar_send_server_file.Visible = false;
            // 
            // lblState
            // 
            this.lblState.AutoSize = true;
            this.lblState.Location = new System.Drawing.Point(210, 122);
            this.lblState.Name = "lblState";
            this.lblState.Visible = false;
            // 
            // label_send_file_ext
            // 
            this.label_send_file_ext.AutoSize = true;
            this.label_send_file_ext.Location = new System.Drawing.Point(4, 118);
            this.label_send_file_ext.Name = "label_send_file_ext";
            this.label_send_file_ext.Visible = false;
            // 
            // Label_meeting_file_list
            // 
            this.Label_meeting_file_list.AutoSize = true;
            this.Label_meeting_file_list.Location = new System.Drawing.Point(4, 143);
            this.Label_meeting_file_list.Name = "Label_meeting_file_list";
            this.Label_meeting_file_list.Text = "已发送的离线文件";
            // 
            // btn_show_more_file
            // 
            this.btn_show_more_file.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_show_more_file.Image = global::SYBELOR.Properties.Resources.Minus_up;
            this.btn_show_more_file.Location = new System.Drawing.Point(650, 140);
            this.btn_show_more_file.Name = "btn_show_more_file";
            this.btn_show_more_file.Size = new System.Drawing.Size(20, 20);
            this.btn_show_more_file.TabIndex = 5;
            this.btn_show_more_file.Click += new System.EventHandler(this.btn_show_more_file_Click);
            // 
            // Panel_meeting_file_list
            // 
            this.Panel_meeting_file_list.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Panel_meeting_file_list.Controls.Add(this.webBrowser_meeting_file_list);
            this.Panel_meeting_file_list.Location = new System.Drawing.Point(4, 162);
            this.Panel_meeting_file_list.Name = "Panel_meeting_file_list";
            this.Panel_meeting_file_list.Size = new System.Drawing.Size(668, 155);
            this.Panel_meeting_file_list.TabIndex = 6;
            // 
            // webBrowser_meeting_file_list
            // 
            this.webBrowser_meeting_file_list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser_meeting_file_list.Name = "webBrowser_meeting_file_list";
            this.webBrowser_meeting_file_list.TabIndex = 0;
            // 
            // tabPage_p2p
            // 
            this.tabPage_p2p.Controls.Add(this.tbSendTips);
            this.tabPage_p2p.Controls.Add(this.button_send_file);
            this.tabPage_p2p.Controls.Add(this.button_send_folder);
            this.tabPage_p2p.Controls.Add(this.btSendFile);
            this.tabPage_p2p.Controls.Add(this.btCancelSend);
            this.tabPage_p2p.Controls.Add(this.lvSendList);
            this.tabPage_p2p.Controls.Add(this.pbSendFile);
            this.tabPage_p2p.Name = "tabPage_p2p";
            this.tabPage_p2p.Size = new System.Drawing.Size(676, 321);
            this.tabPage_p2p.TabIndex = 2;
            this.tabPage_p2p.Text = "在线直达文件(夹)";
            // 
            // tbSendTips
            // 
            this.tbSendTips.AutoSize = true;
            this.tbSendTips.Location = new System.Drawing.Point(4, 10);
            this.tbSendTips.Name = "tbSendTips";
            this.tbSendTips.Text = "文件发送列表";
            // 
            // button_send_file
            // 
            this.button_send_file.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_send_file.Location = new System.Drawing.Point(340, 4);
            this.button_send_file.Name = "button_send_file";
            this.button_send_file.Size = new System.Drawing.Size(80, 24);
            this.button_send_file.TabIndex = 0;
            this.button_send_file.Text = "添加文件";
            this.button_send_file.Click += new System.EventHandler(this.button_send_file_Click);
            // 
            // button_send_folder
            // 
            this.button_send_folder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_send_folder.Location = new System.Drawing.Point(424, 4);
            this.button_send_folder.Name = "button_send_folder";
            this.button_send_folder.Size = new System.Drawing.Size(80, 24);
            this.button_send_folder.TabIndex = 1;
            this.button_send_folder.Text = "添加文件夹";
            this.button_send_folder.Click += new System.EventHandler(this.button_send_folder_Click);
            // 
            // btSendFile
            // 
            this.btSendFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btSendFile.Location = new System.Drawing.Point(508, 4);
            this.btSendFile.Name = "btSendFile";
            this.btSendFile.Size = new System.Drawing.Size(80, 24);
            this.btSendFile.TabIndex = 2;
            this.btSendFile.Text = "发送文件";
            this.btSendFile.Click += new System.EventHandler(this.btSendFile_Click);
            // 
            // btCancelSend
            // 
            this.btCancelSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancelSend.Location = new System.Drawing.Point(592, 4);
            this.btCancelSend.Name = "btCancelSend";
            this.btCancelSend.Size = new System.Drawing.Size(80, 24);
            this.btCancelSend.TabIndex = 3;
            this.btCancelSend.Text = "取消发送";
            this.btCancelSend.Click += new System.EventHandler(this.btCancelSend_Click);
            // 
            // lvSendList
            // 
            this.lvSendList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvSendList.CheckBoxes = true;
            this.lvSendList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.lvSendList.FullRowSelect = true;
            this.lvSendList.Location = new System.Drawing.Point(4, 32);
            this.lvSendList.Name = "lvSendList";
            this.lvSendList.Size = new System.Drawing.Size(668, 267);
            this.lvSendList.TabIndex = 4;
            this.lvSendList.UseCompatibleStateImageBehavior = false;
            this.lvSendList.View = System.Windows.Forms.View.Details;
            this.lvSendList.SelectedIndexChanged += new System.EventHandler(this.lvSendList_SelectedIndexChanged);
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "文件（夹）名";
            this.columnHeader4.Width = 400;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "大小";
            this.columnHeader5.Width = 100;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "状态";
            this.columnHeader6.Width = 100;
            // 
            // pbSendFile
            // 
            this.pbSendFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbSendFile.Location = new System.Drawing.Point(4, 303);
            this.pbSendFile.Name = "pbSendFile";
            this.pbSendFile.Size = new System.Drawing.Size(668, 14);
            this.pbSendFile.TabIndex = 5;
            this.pbSendFile.Visible = false;
            // 
            // panel_font
            // 
            this.panel_font.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel_font.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel_font.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_font.Controls.Add(this.combo_font_family);
            this.panel_font.Controls.Add(this.combo_font_size);
            this.panel_font.Controls.Add(this.btn_font_bold);
            this.panel_font.Controls.Add(this.btn_font_italic);
            this.panel_font.Controls.Add(this.btn_font_underline);
            this.panel_font.Controls.Add(this.btn_font_fgcolor);
            this.panel_font.Controls.Add(this.btn_font_fbcolor);
            this.panel_font.Controls.Add(this.btn_clear_html);
            this.panel_font.Location = new System.Drawing.Point(8, 364);
            this.panel_font.Name = "panel_font";
            this.panel_font.Size = new System.Drawing.Size(312, 30);
            this.panel_font.TabIndex = 2;
            this.panel_font.Visible = false;
            // 
            // combo_font_family
            // 
            this.combo_font_family.Items.AddRange(new object[] {
            "宋体",
            "黑体",
            "微软雅黑",
            "楷体",
            "Arial",
            "Tahoma"});
            this.combo_font_family.Location = new System.Drawing.Point(3, 4);
            this.combo_font_family.Name = "combo_font_family";
            this.combo_font_family.Size = new System.Drawing.Size(80, 20);
            this.combo_font_family.TabIndex = 0;
            this.combo_font_family.Text = "字体";
            this.combo_font_family.SelectedIndexChanged += new System.EventHandler(this.combo_font_family_SelectedIndexChanged);
            // 
            // combo_font_size
            // 
            this.combo_font_size.Items.AddRange(new object[] {
            "12px",
            "14px",
            "16px",
            "18px",
            "20px",
            "24px"});
            this.combo_font_size.Location = new System.Drawing.Point(86, 4);
            this.combo_font_size.Name = "combo_font_size";
            this.combo_font_size.Size = new System.Drawing.Size(60, 20);
            this.combo_font_size.TabIndex = 1;
            this.combo_font_size.Text = "字号";
            this.combo_font_size.SelectedIndexChanged += new System.EventHandler(this.combo_font_size_SelectedIndexChanged);
            // 
            // btn_font_bold
            // 
            this.btn_font_bold.Location = new System.Drawing.Point(150, 3);
            this.btn_font_bold.Name = "btn_font_bold";
            this.btn_font_bold.Size = new System.Drawing.Size(24, 22);
            this.btn_font_bold.TabIndex = 2;
            this.btn_font_bold.Text = "B";
            this.btn_font_bold.Click += new System.EventHandler(this.btn_font_bold_Click);
            // 
            // btn_font_italic
            // 
            this.btn_font_italic.Location = new System.Drawing.Point(176, 3);
            this.btn_font_italic.Name = "btn_font_italic";
            this.btn_font_italic.Size = new System.Drawing.Size(24, 22);
            this.btn_font_italic.TabIndex = 3;
            this.btn_font_italic.Text = "I";
            this.btn_font_italic.Click += new System.EventHandler(this.btn_font_italic_Click);
            // 
            // btn_font_underline
            // 
            this.btn_font_underline.Location = new System.Drawing.Point(202, 3);
            this.btn_font_underline.Name = "btn_font_underline";
            this.btn_font_underline.Size = new System.Drawing.Size(24, 22);
            this.btn_font_underline.TabIndex = 4;
            this.btn_font_underline.Text = "U";
            this.btn_font_underline.Click += new System.EventHandler(this.btn_font_underline_Click);
            // 
            // btn_font_fgcolor
            // 
            this.btn_font_fgcolor.Location = new System.Drawing.Point(228, 3);
            this.btn_font_fgcolor.Name = "btn_font_fgcolor";
            this.btn_font_fgcolor.Size = new System.Drawing.Size(24, 22);
            this.btn_font_fgcolor.TabIndex = 5;
            this.btn_font_fgcolor.Text = "色";
            this.btn_font_fgcolor.Click += new System.EventHandler(this.btn_font_fgcolor_Click);
            // 
            // btn_font_fbcolor
            // 
            this.btn_font_fbcolor.Location = new System.Drawing.Point(254, 3);
            this.btn_font_fbcolor.Name = "btn_font_fbcolor";
            this.btn_font_fbcolor.Size = new System.Drawing.Size(24, 22);
            this.btn_font_fbcolor.TabIndex = 6;
            this.btn_font_fbcolor.Text = "底";
            this.btn_font_fbcolor.Click += new System.EventHandler(this.btn_font_fbcolor_Click);
            // 
            // btn_clear_html
            // 
            this.btn_clear_html.Location = new System.Drawing.Point(280, 3);
            this.btn_clear_html.Name = "btn_clear_html";
            this.btn_clear_html.Size = new System.Drawing.Size(28, 22);
            this.btn_clear_html.TabIndex = 7;
            this.btn_clear_html.Text = "清除";
            this.btn_clear_html.Click += new System.EventHandler(this.btn_clear_html_Click);
            // 
            // btn_font
            // 
            this.btn_font.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_font.Location = new System.Drawing.Point(8, 396);
            this.btn_font.Name = "btn_font";
            this.btn_font.Size = new System.Drawing.Size(40, 24);
            this.btn_font.TabIndex = 3;
            this.btn_font.Text = "字体";
            this.btn_font.Click += new System.EventHandler(this.btn_font_Click);
            // 
            // btn_face_pictrue
            // 
            this.btn_face_pictrue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_face_pictrue.Location = new System.Drawing.Point(50, 396);
            this.btn_face_pictrue.Name = "btn_face_pictrue";
            this.btn_face_pictrue.Size = new System.Drawing.Size(40, 24);
            this.btn_face_pictrue.TabIndex = 4;
            this.btn_face_pictrue.Text = "表情";
            this.btn_face_pictrue.Click += new System.EventHandler(this.btn_face_pictrue_Click);
            // 
            // btn_cut_picture
            // 
            this.btn_cut_picture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_cut_picture.Location = new System.Drawing.Point(92, 396);
            this.btn_cut_picture.Name = "btn_cut_picture";
            this.btn_cut_picture.Size = new System.Drawing.Size(40, 24);
            this.btn_cut_picture.TabIndex = 5;
            this.btn_cut_picture.Text = "截图";
            this.btn_cut_picture.Click += new System.EventHandler(this.btn_cut_picture_Click);
            // 
            // btn_cut_pictrue_more
            // 
            this.btn_cut_pictrue_more.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_cut_pictrue_more.Location = new System.Drawing.Point(132, 396);
            this.btn_cut_pictrue_more.Name = "btn_cut_pictrue_more";
            this.btn_cut_pictrue_more.Size = new System.Drawing.Size(16, 24);
            this.btn_cut_pictrue_more.TabIndex = 6;
            this.btn_cut_pictrue_more.Text = "▼";
            this.btn_cut_pictrue_more.Click += new System.EventHandler(this.btn_cut_pictrue_more_Click);
            // 
            // btn_upload_file
            // 
            this.btn_upload_file.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_upload_file.Location = new System.Drawing.Point(150, 396);
            this.btn_upload_file.Name = "btn_upload_file";
            this.btn_upload_file.Size = new System.Drawing.Size(40, 24);
            this.btn_upload_file.TabIndex = 7;
            this.btn_upload_file.Text = "文件";
            this.btn_upload_file.Click += new System.EventHandler(this.btn_upload_file_Click);
            // 
            // btn_remote_help
            // 
            this.btn_remote_help.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_remote_help.Location = new System.Drawing.Point(192, 396);
            this.btn_remote_help.Name = "btn_remote_help";
            this.btn_remote_help.Size = new System.Drawing.Size(64, 24);
            this.btn_remote_help.TabIndex = 8;
            this.btn_remote_help.Text = "远程协助";
            this.btn_remote_help.Click += new System.EventHandler(this.btn_remote_help_Click);
            // 
            // btn_show_msg_log
            // 
            this.btn_show_msg_log.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_show_msg_log.Location = new System.Drawing.Point(616, 396);
            this.btn_show_msg_log.Name = "btn_show_msg_log";
            this.btn_show_msg_log.Size = new System.Drawing.Size(28, 24);
            this.btn_show_msg_log.TabIndex = 9;
            this.btn_show_msg_log.Text = "记录";
            this.btn_show_msg_log.Click += new System.EventHandler(this.btn_show_msg_log_Click);
            // 
            // btn_refresh
            // 
            this.btn_refresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_refresh.Location = new System.Drawing.Point(644, 396);
            this.btn_refresh.Name = "btn_refresh";
            this.btn_refresh.Size = new System.Drawing.Size(22, 24);
            this.btn_refresh.TabIndex = 10;
            this.btn_refresh.Text = "刷";
            // 
            // btn_show_msg_log_more
            // 
            this.btn_show_msg_log_more.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_show_msg_log_more.Location = new System.Drawing.Point(667, 396);
            this.btn_show_msg_log_more.Name = "btn_show_msg_log_more";
            this.btn_show_msg_log_more.Size = new System.Drawing.Size(22, 24);
            this.btn_show_msg_log_more.TabIndex = 11;
            this.btn_show_msg_log_more.Text = "»";
            this.btn_show_msg_log_more.Click += new System.EventHandler(this.btn_show_msg_log_more_Click);
            // 
            // panel_send_msg_input
            // 
            this.panel_send_msg_input.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_send_msg_input.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_send_msg_input.Controls.Add(this.webBrowser_send_msg);
            this.panel_send_msg_input.Location = new System.Drawing.Point(8, 422);
            this.panel_send_msg_input.Name = "panel_send_msg_input";
            this.panel_send_msg_input.Size = new System.Drawing.Size(684, 102);
            this.panel_send_msg_input.TabIndex = 12;
            // 
            // webBrowser_send_msg
            // 
            this.webBrowser_send_msg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser_send_msg.Name = "webBrowser_send_msg";
            this.webBrowser_send_msg.TabIndex = 0;
            this.webBrowser_send_msg.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_send_msg_DocumentCompleted);
            // 
            // btn_exit
            // 
            this.btn_exit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_exit.Location = new System.Drawing.Point(8, 528);
            this.btn_exit.Name = "btn_exit";
            this.btn_exit.Size = new System.Drawing.Size(62, 26);
            this.btn_exit.TabIndex = 13;
            this.btn_exit.Text = "关闭";
            this.btn_exit.Click += new System.EventHandler(this.btn_exit_Click);
            // 
            // label_shortcut_tips
            // 
            this.label_shortcut_tips.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label_shortcut_tips.Location = new System.Drawing.Point(465, 534);
            this.label_shortcut_tips.Name = "label_shortcut_tips";
            this.label_shortcut_tips.Size = new System.Drawing.Size(140, 16);
            this.label_shortcut_tips.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btSend
            // 
            this.btSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btSend.Location = new System.Drawing.Point(611, 528);
            this.btSend.Name = "btSend";
            this.btSend.Size = new System.Drawing.Size(62, 26);
            this.btSend.TabIndex = 14;
            this.btSend.Text = "发送";
            this.btSend.Click += new System.EventHandler(this.btSend_Click);
            // 
            // btn_switch_short_key
            // 
            this.btn_switch_short_key.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_switch_short_key.Location = new System.Drawing.Point(673, 528);
            this.btn_switch_short_key.Name = "btn_switch_short_key";
            this.btn_switch_short_key.Size = new System.Drawing.Size(18, 26);
            this.btn_switch_short_key.TabIndex = 15;
            this.btn_switch_short_key.Text = "▼";
            this.btn_switch_short_key.Click += new System.EventHandler(this.btn_switch_short_key_Click);
            // 
            // panel_recieve_files
            // 
            this.panel_recieve_files.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_recieve_files.Controls.Add(this.lvFiles);
            this.panel_recieve_files.Controls.Add(this.btRecvFile);
            this.panel_recieve_files.Controls.Add(this.btRejectFile);
            this.panel_recieve_files.Controls.Add(this.lbRecvTips);
            this.panel_recieve_files.Controls.Add(this.pbRecvFile);
            this.panel_recieve_files.Controls.Add(this.txt_search_msg);
            this.panel_recieve_files.Controls.Add(this.btn_search_msg);
            this.panel_recieve_files.Controls.Add(this.btn_shrink_msg_bottom);
            this.panel_recieve_files.Controls.Add(this.webBrowser_msg_history);
            this.panel_recieve_files.Location = new System.Drawing.Point(457, 45);
            this.panel_recieve_files.Name = "panel_recieve_files";
            this.panel_recieve_files.Size = new System.Drawing.Size(235, 509);
            this.panel_recieve_files.TabIndex = 16;
            this.panel_recieve_files.Visible = false;
            // 
            // lvFiles
            // 
            this.lvFiles.CheckBoxes = true;
            this.lvFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9});
            this.lvFiles.FullRowSelect = true;
            this.lvFiles.Location = new System.Drawing.Point(0, 0);
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.Size = new System.Drawing.Size(235, 110);
            this.lvFiles.TabIndex = 0;
            this.lvFiles.UseCompatibleStateImageBehavior = false;
            this.lvFiles.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "接收文件（夹）";
            this.columnHeader7.Width = 115;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "大小";
            this.columnHeader8.Width = 50;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "状态";
            this.columnHeader9.Width = 50;
            // 
            // btRecvFile
            // 
            this.btRecvFile.Location = new System.Drawing.Point(95, 114);
            this.btRecvFile.Name = "btRecvFile";
            this.btRecvFile.Size = new System.Drawing.Size(68, 24);
            this.btRecvFile.TabIndex = 1;
            this.btRecvFile.Text = "接收";
            this.btRecvFile.Click += new System.EventHandler(this.btRecvFile_Click);
            // 
            // btRejectFile
            // 
            this.btRejectFile.Location = new System.Drawing.Point(167, 114);
            this.btRejectFile.Name = "btRejectFile";
            this.btRejectFile.Size = new System.Drawing.Size(68, 24);
            this.btRejectFile.TabIndex = 2;
            this.btRejectFile.Text = "拒绝接收";
            this.btRejectFile.Click += new System.EventHandler(this.btRejectFile_Click);
            // 
            // lbRecvTips
            // 
            this.lbRecvTips.Location = new System.Drawing.Point(2, 142);
            this.lbRecvTips.Name = "lbRecvTips";
            this.lbRecvTips.Size = new System.Drawing.Size(231, 16);
            this.lbRecvTips.Visible = false;
            // 
            // pbRecvFile
            // 
            this.pbRecvFile.Location = new System.Drawing.Point(0, 160);
            this.pbRecvFile.Name = "pbRecvFile";
            this.pbRecvFile.Size = new System.Drawing.Size(235, 10);
            this.pbRecvFile.TabIndex = 3;
            this.pbRecvFile.Visible = false;
            // 
            // txt_search_msg
            // 
            this.txt_search_msg.Location = new System.Drawing.Point(2, 176);
            this.txt_search_msg.Name = "txt_search_msg";
            this.txt_search_msg.Size = new System.Drawing.Size(150, 21);
            this.txt_search_msg.TabIndex = 4;
            // 
            // btn_search_msg
            // 
            this.btn_search_msg.Location = new System.Drawing.Point(154, 175);
            this.btn_search_msg.Name = "btn_search_msg";
            this.btn_search_msg.Size = new System.Drawing.Size(40, 23);
            this.btn_search_msg.TabIndex = 5;
            this.btn_search_msg.Text = "搜索";
            this.btn_search_msg.Click += new System.EventHandler(this.btn_search_msg_Click);
            // 
            // btn_shrink_msg_bottom
            // 
            this.btn_shrink_msg_bottom.Location = new System.Drawing.Point(196, 175);
            this.btn_shrink_msg_bottom.Name = "btn_shrink_msg_bottom";
            this.btn_shrink_msg_bottom.Size = new System.Drawing.Size(38, 23);
            this.btn_shrink_msg_bottom.TabIndex = 6;
            this.btn_shrink_msg_bottom.Text = "收起";
            this.btn_shrink_msg_bottom.Click += new System.EventHandler(this.btn_shrink_msg_bottom_Click);
            // 
            // webBrowser_msg_history
            // 
            this.webBrowser_msg_history.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webBrowser_msg_history.Location = new System.Drawing.Point(0, 202);
            this.webBrowser_msg_history.Name = "webBrowser_msg_history";
            this.webBrowser_msg_history.Size = new System.Drawing.Size(235, 307);
            this.webBrowser_msg_history.TabIndex = 7;
            // 
            // txt_sendto_IP
            // 
            this.txt_sendto_IP.Name = "txt_sendto_IP";
            this.txt_sendto_IP.Visible = false;
            // 
            // txt_sendto_username
            // 
            this.txt_sendto_username.Name = "txt_sendto_username";
            this.txt_sendto_username.Visible = false;
            // 
            // txt_sendto_name
            // 
            this.txt_sendto_name.Name = "txt_sendto_name";
            this.txt_sendto_name.Visible = false;
            // 
            // txt_sendto_inner_id
            // 
            this.txt_sendto_inner_id.Name = "txt_sendto_inner_id";
            this.txt_sendto_inner_id.Visible = false;
            // 
            // txt_sendto_qq
            // 
            this.txt_sendto_qq.Name = "txt_sendto_qq";
            this.txt_sendto_qq.Visible = false;
            // 
            // txt_send_file_msg
            // 
            this.txt_send_file_msg.Name = "txt_send_file_msg";
            this.txt_send_file_msg.Visible = false;
            // 
            // rtbRecv
            // 
            this.rtbRecv.Name = "rtbRecv";
            this.rtbRecv.Visible = false;
            this.rtbRecv.TextChanged += new System.EventHandler(this.rtbRecv_TextChanged);
            // 
            // rtbSend
            // 
            this.rtbSend.Name = "rtbSend";
            this.rtbSend.Visible = false;
            this.rtbSend.TextChanged += new System.EventHandler(this.rtbSend_TextChanged);
            // 
            // FormCommunicate
            // 
            this.AllowDrop = true;
            this.CanResize = true;
            this.ClientSize = new System.Drawing.Size(700, 560);
            this.Controls.Add(this.panel_recieve_files);
            this.Controls.Add(this.panel_font);
            this.Controls.Add(this.pictureBox_user_head);
            this.Controls.Add(this.label_P2P);
            this.Controls.Add(this.tabControl_main);
            this.Controls.Add(this.btn_font);
            this.Controls.Add(this.btn_face_pictrue);
            this.Controls.Add(this.btn_cut_picture);
            this.Controls.Add(this.btn_cut_pictrue_more);
            this.Controls.Add(this.btn_upload_file);
            this.Controls.Add(this.btn_remote_help);
            this.Controls.Add(this.btn_show_msg_log);
            this.Controls.Add(this.btn_refresh);
            this.Controls.Add(this.btn_show_msg_log_more);
            this.Controls.Add(this.panel_send_msg_input);
            this.Controls.Add(this.btn_exit);
            this.Controls.Add(this.label_shortcut_tips);
            this.Controls.Add(this.btSend);
            this.Controls.Add(this.btn_switch_short_key);
            this.Controls.Add(this.txt_sendto_IP);
            this.Controls.Add(this.txt_sendto_username);
            this.Controls.Add(this.txt_sendto_name);
            this.Controls.Add(this.txt_sendto_inner_id);
            this.Controls.Add(this.txt_sendto_qq);
            this.Controls.Add(this.txt_send_file_msg);
            this.Controls.Add(this.rtbRecv);
            this.Controls.Add(this.rtbSend);
            this.Icon = global::SYBELOR.Properties.Resources.cs_ico;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.Name = "FormCommunicate";
            this.ShowInTaskbar = true;
            this.Text = "交谈";
            this.SizeChanged += new System.EventHandler(this.FormCommunicate_SizeChanged);
            this.Click += new System.EventHandler(this.FormCommunicate_Click);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormCommunicate_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FormCommunicate_DragEnter);
            this.Menu_user_info.ResumeLayout(false);
            this.Menu_upload.ResumeLayout(false);
            this.Menu_cut_pictrue.ResumeLayout(false);
            this.Menu_short_key.ResumeLayout(false);
            this.Menu_remote_help.ResumeLayout(false);
            this.Menu_offline_file.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_user_head)).EndInit();
            this.tabControl_main.ResumeLayout(false);
            this.tabPage_chat.ResumeLayout(false);
            this.tabPage_offline.ResumeLayout(false);
            this.panel_offline_send_file.ResumeLayout(false);
            this.panel_offline_send_file.PerformLayout();
            this.Panel_meeting_file_list.ResumeLayout(false);
            this.tabPage_p2p.ResumeLayout(false);
            this.tabPage_p2p.PerformLayout();
            this.panel_font.ResumeLayout(false);
            this.panel_send_msg_input.ResumeLayout(false);
            this.panel_recieve_files.ResumeLayout(false);
            this.panel_recieve_files.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Enabled with a 1000 ms interval in InitializeComponent, so it ticks every second from
        /// creation.
        /// </summary>
        private System.Windows.Forms.Timer timer_new_msg_disposing;
        /// <summary>
        /// Starts disabled with a 30 ms interval. timer_shake_Tick stops it after 16 ticks.
        /// </summary>
        private System.Windows.Forms.Timer timer_shake;
        private CCWin.SkinControl.SkinContextMenuStrip Menu_user_info;
        private System.Windows.Forms.ToolStripMenuItem 查看个人资料ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 在线QQ交谈ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_add_favorite;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_clear_favorite;
        private System.Windows.Forms.ToolStripMenuItem 打开默认接收目录ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem Menu_upload_server;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private CCWin.SkinControl.SkinContextMenuStrip Menu_remote_help;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem MenuInviteControl;
        private System.Windows.Forms.ToolStripMenuItem 设置ToolStripMenuItem;
        private CCWin.SkinControl.SkinContextMenuStrip Menu_offline_file;
        private System.Windows.Forms.ToolStripMenuItem MenuAddNewServerFile;
        private System.Windows.Forms.ToolStripMenuItem MenuOpenCurLine;
        private System.Windows.Forms.ToolStripMenuItem MenuOpenCurPath;
        private System.Windows.Forms.ToolStripMenuItem MenuDelCurLine;
        private System.Windows.Forms.PictureBox pictureBox_user_head;
        private System.Windows.Forms.TabPage tabPage_chat;
        private System.Windows.Forms.TabPage tabPage_offline;
        private System.Windows.Forms.Panel panel_offline_send_file;
        private CCWin.SkinControl.SkinLabel label_send_server_file;
        private CCWin.SkinControl.SkinButton btn_add_offline_file;
        private CCWin.SkinControl.SkinButton btn_send_server_file;
        private CCWin.SkinControl.SkinButton btn_cancel_server_file;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private CCWin.SkinControl.SkinLabel lblState;
        private CCWin.SkinControl.SkinLabel Label_meeting_file_list;
        private CCWin.SkinControl.SkinButton btn_show_more_file;
        private System.Windows.Forms.Panel Panel_meeting_file_list;
        private System.Windows.Forms.WebBrowser webBrowser_meeting_file_list;
        private System.Windows.Forms.TabPage tabPage_p2p;
        private CCWin.SkinControl.SkinButton btCancelSend;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ComboBox combo_font_family;
        private System.Windows.Forms.ComboBox combo_font_size;
        private CCWin.SkinControl.SkinButton btn_font_bold;
        private CCWin.SkinControl.SkinButton btn_font_italic;
        private CCWin.SkinControl.SkinButton btn_font_underline;
        private CCWin.SkinControl.SkinButton btn_font_fgcolor;
        private CCWin.SkinControl.SkinButton btn_font_fbcolor;
        private CCWin.SkinControl.SkinButton btn_clear_html;
        private CCWin.SkinControl.SkinButton btn_face_pictrue;
        private CCWin.SkinControl.SkinButton btn_cut_picture;
        private CCWin.SkinControl.SkinButton btn_remote_help;
        private CCWin.SkinControl.SkinButton btn_exit;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.TextBox txt_search_msg;
        private CCWin.SkinControl.SkinButton btn_search_msg;
        private CCWin.SkinControl.SkinButton btn_shrink_msg_bottom;
        /// <summary>
        /// Hidden from the user. Like txt_sendto_IP and txt_sendto_username, these boxes hold the
        /// peer's details for the handlers above.
        /// </summary>
        private System.Windows.Forms.TextBox txt_sendto_name;
        private System.Windows.Forms.TextBox txt_sendto_inner_id;
        private System.Windows.Forms.TextBox txt_sendto_qq;
    }
}
