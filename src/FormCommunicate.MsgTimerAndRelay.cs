/*
 * Runs a chat window's timer work, uploads queued offline files, handles the file-queue menu and
 * persists the window size. Each tick of timer_new_msg_disposing_Tick saves pending P2P file
 * records to the web server. It loads the contact's QQ number and the ten most recent history
 * messages once, and moves text left in rtbRecv and txt_send_file_msg into the "msg_list" element
 * of the embedded browser. It also raises flash and shake alerts and polls for unread messages.
 * btn_send_server_file_Click uploads each checked queue entry on a worker thread through
 * Upload_Request, a hand-built multipart POST. On success it writes a formatted message into
 * txt_send_file_msg, which a later tick shows. History rows take ids counting down from
 * show_min_table_id and new rows take ids counting up from show_max_table_id.
 * FormCommunicate_SizeChanged keeps a minimum size and writes the normal size to a database row.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;

namespace SYBELOR
{
    public partial class FormCommunicate : BaseForm
    {
        /// <summary>
        /// 定时处理新消息、历史消息、文件发送记录和震动提醒
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_new_msg_disposing_Tick(object sender, EventArgs e)
        {
            // Elapsed time since the last tick that began processing; together with
            // TimerNewMsgDisposingFlag it forms a guard against overlapping ticks.
            TimeSpan ts2 = DateTime.Now - TimerNewMsgDisposingTime;
            // A tick is skipped only while the busy flag is 1 and the last start was under 60
            // seconds ago. For example, flag 1 after 20 s returns at once, and flag 1 after 75 s
            // runs anyway. A flag left at 1 by an exception escaping this method therefore stops
            // ticks for at most a minute.
            if (TimerNewMsgDisposingFlag == 1 && ts2.TotalSeconds < 60)
            {
                return;
            }

            // The start time and busy flag are set before any slow network call, so ticks arriving
            // during the calls see the guard.
            TimerNewMsgDisposingTime = DateTime.Now;
            TimerNewMsgDisposingFlag = 1;

            //文件发送完毕，解除禁止一切按钮
            if (lvSendList.CheckedItems.Count == 0 && btSendFile.Enabled == false)
            {
                // With no checked items left in the P2P send list and the send button still
                // disabled, the cancel handler is reused to re-enable the buttons.
                btCancelSend_Click(sender, e);
            }
            // A non-empty send_p2p_file_str is a sent-file record that has not yet been saved on
            // the server.
            if (send_p2p_file_str != "")
            {
                try
                {
                    // Display names and message text are URL-encoded with the GB2312 code page,
                    // while the user names and hardware id are added without encoding.
                    string mystr = "http://" + Data.MISIP + "/mis/pc_desk/save_chat_msg.aspx";
                    string content = "tokenusername=" + Data.UserName + "&hardware=" + Data.CPUSerialNumber + "&sendname=" + txt_sendto_username.Text.ToString() + "&user_name=" + HttpUtility.UrlEncode(Data.MyName, System.Text.Encoding.GetEncoding("GB2312")) + "&chat_user_name=" + HttpUtility.UrlEncode(txt_sendto_name.Text.ToString(), System.Text.Encoding.GetEncoding("GB2312")) + "&send_msg_content=" + HttpUtility.UrlEncode(Data.Html2Ntext(send_p2p_file_str), Encoding.GetEncoding("GB2312")) + "&send_msg_content_clear_html=" + HttpUtility.UrlEncode(send_p2p_file_clear_str, Encoding.GetEncoding("GB2312"));

                    //先清空数据，防止再次发送
                    send_p2p_file_str = "";
                    send_p2p_file_clear_str = "";
                    //提交成功保存
                    Data.PostSaveData(mystr, content);
                }
                catch (Exception ex)
                {
                    // Both fields were cleared before the post, so a failed save is only reported
                    // here and is not tried again on later ticks.
                    MessageBox.Show("发送文件信息保存错误：" + ex.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            if (recieve_p2p_file_str != "")
            {
                try
                {
                    // Received-file records go to a separate endpoint and carry no cleared-HTML
                    // field.
                    string mystr = "http://" + Data.MISIP + "/mis/pc_desk/save_chat_msg_p2p_file.aspx";
                    string content = "tokenusername=" + Data.UserName + "&hardware=" + Data.CPUSerialNumber + "&sendname=" + txt_sendto_username.Text.ToString() + "&user_name=" + HttpUtility.UrlEncode(Data.MyName, System.Text.Encoding.GetEncoding("GB2312")) + "&chat_user_name=" + HttpUtility.UrlEncode(txt_sendto_name.Text.ToString(), System.Text.Encoding.GetEncoding("GB2312")) + "&send_msg_content=" + HttpUtility.UrlEncode(Data.Html2Ntext(recieve_p2p_file_str), Encoding.GetEncoding("GB2312"));

                    //先清空数据，防止再次发送
                    recieve_p2p_file_str = "";
                    //提交成功保存
                    Data.PostSaveData(mystr, content);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("P2P文件接收信息保存错误：" + ex.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // get_qq_flag is set before the request, so the lookup happens once per window even
            // when it fails.
            if (get_qq_flag == 0)
            {
                get_qq_flag = 1;
                string HttpPostData = "";
                string data = "";
                string str = "http://" + Data.MISIP + "/mis/pc_desk/get_qq.asp" + "?username=" + txt_sendto_username.Text.ToString() + "&tokenusername=" + Data.UserName;
                try
                {
                    data = Data.HttpGet(str, HttpPostData);

                    // The reply is read as "number|favorite". For example, "12345|1" shows 12345,
                    // enables the QQ chat menu, disables "add favorite" and enables "clear
                    // favorite". A reply without a pipe changes nothing.
                    if (data.IndexOf("|") > -1)
                    {
                        string[] s = data.Split(new char[] { '|' });
                        int num = 0;
                        // The first field is shown only if it parses as an int, so an empty field
                        // or a value beyond the int range leaves the QQ box and menu untouched.
                        if (int.TryParse(s[0], out num))
                        {
                            txt_sendto_qq.Text = s[0];
                            在线QQ交谈ToolStripMenuItem.Enabled = true;
                        }
                        // A pipe was found, so Split returns at least two parts and s[1] exists.
                        if (s[1] == "1")
                        {
                            MenuItem_add_favorite.Enabled = false;
                            MenuItem_clear_favorite.Enabled = true;
                        }
                        else
                        {
                            MenuItem_add_favorite.Enabled = true;
                            MenuItem_clear_favorite.Enabled = false;
                        }
                    }
                }
                catch (System.Exception)
                {
                }
            }
            // History is loaded once per window; the flag is set first so a failing request is not
            // repeated.
            if (this.get_10read_msg_flag == 0)
            {
                this.get_10read_msg_flag = 1;
                string HttpPostData = "";
                string data = "";
                // maxid is sent empty, which asks for the newest history page.
                string str = "http://" + Data.MISIP + "/mis/pc_desk/get_10read_msg_content.aspx" + "?maxid=" + "&sendname=" + this.txt_sendto_username.Text.ToString() + "&tokenusername=" + Data.UserName + "&hardware=" + Data.CPUSerialNumber;
                try
                {
                    data = Data.HttpGet(str, HttpPostData);
                    // The reply is URL-decoded as UTF-8 and then converted by Ntext2Html. If the
                    // request throws, data stays empty and the code below falls through to the "no
                    // history" marker.
                    data = HttpUtility.UrlDecode(data, System.Text.Encoding.UTF8);
                    data = Data.Ntext2Html(data);
                }
                catch (Exception err)
                {
                    MessageBox.Show("错误：" + err.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }



                //处理当前用户发送数据
                string str_end = "----- 无历史对话信息 -----";
                // Records are separated by "$|$" and fields by "$:$". Below, fields[0] is the
                // sender's user name, [1] a date-time, [2] the text and [3] the record's server
                // id.
                if (data.IndexOf("$|$") > -1)
                {
                    string[] msgs = data.Split(new string[] { "$|$" }, StringSplitOptions.None);
                    string min_show_table_id = "";
                    int ten_loop = 0;
                    // Only parts containing "$:$" count as records, so empty parts from leading or
                    // trailing separators are skipped.
                    foreach (string val in msgs)
                    {
                        if (val.IndexOf("$:$") > -1)
                        {
                            ten_loop++;
                            str_end = "----- 以上为历史对话信息 -----";
                            string[] fields = val.Split(new string[] { "$:$" }, StringSplitOptions.None);
                            string this_txt_align = "left";
                            string this_name = this.txt_sendto_name.Text.ToString();
                            string this_username = this.txt_sendto_username.Text.ToString();
                            string this_card_id = txt_sendto_inner_id.Text.ToString();
                            // Messages whose sender is the current user are right-aligned and
                            // shown with the user's own name and card id; others use the
                            // contact's.
                            if (fields[0] == Data.UserName)
                            {
                                this_txt_align = "right";
                                this_name = Data.MyName;
                                this_username = Data.UserName;
                                this_card_id = Data.MyCardID;
                            }
                            //新消息列表ID自动减
                            show_min_table_id--;
                            try
                            {
                                // show_min_table_id is decremented before each history row, so
                                // history rows get ids counting down and never clash with
                                // new-message ids counting up. A bad date or a missing field
                                // throws into the empty catch and skips the row, but the id and
                                // ten_loop have already moved on.
                                webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml += Data.get_format_msg(this_username, this_name, Convert.ToDateTime(fields[1]), this_card_id, Data.Ntext2Html(fields[2]), this_txt_align, show_min_table_id, fields[3], "msg");
                            }
                            catch (Exception)
                            { }
                            // Only the first record's server id is kept; the "more history" link
                            // below passes it on as the paging point.
                            if (min_show_table_id == "")
                            {
                                min_show_table_id = fields[3];
                            }
                        }
                    }

                    // The "more" link appears only when exactly ten records came back. For
                    // example, seven records mean the history is exhausted, so the "no more"
                    // notice is shown instead.
                    if (min_show_table_id != "" && ten_loop==10)
                    {
                        // The link gets its own id below all history rows. Clicking it hides the
                        // link and sends "showhistorymsg|<id>||||" through the page's cmd
                        // function.
                        show_min_table_id--;
                        //添加更多红色链接提示
                        string tem_str = "<table id=\"table_" + show_min_table_id + "\" style=\"margin-top:6px;clear:both;\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" align=\"center\" width=\"99%\" onclick=\"this.style.display='none';cmd('showhistorymsg|" + min_show_table_id + "||||');\"><tr height=\"20\"><td align=\"center\"><div style=\"width:65%;font-size:12px;background-color:#DEDEDE;padding:3px;border-radius:6px;color:blue;cursor:pointer;\" align=\"center\">查看更多历史对话信息</div></td></tr></table>";
                        try
                        {
                            // The link is prepended so it sits above the oldest history message.
                            webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml = tem_str + webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml;
                        }
                        catch (Exception)
                        { }
                    }
                    else
                    {
                        try
                        {
                            webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml = Data.get_alert_msg("无更多历史对话信息") + webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml;
                        }
                        catch (Exception)
                        { }
                    }
                }
                try
                {
                    // The end marker is appended after the history in every case. msg2end and
                    // del_table are then called with the current highest new-message id.
                    webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml += Data.get_alert_msg(str_end);
                    this.execute_webBrowser_show_msg_JS("msg2end();del_table(" + this.show_max_table_id.ToString() + ");");
                }
                catch (Exception)
                { }
                // Focus returns false when the form cannot take focus; the taskbar button then
                // flashes instead.
                if (!this.Focus())
                {
                    FlashWindow(this.Handle, true);
                }
            }

            // WindowFlashFlag is a one-shot request set by flash_window_start and consumed here.
            if (WindowFlashFlag == "1")
            {
                WindowFlashFlag = "0";
                FlashWindow(this.Handle, true);
            }
            //如果接收到新的在线消息，在当前窗口显示
            if (rtbRecv.Text.ToString() != "")
            {
                // rtbRecv works as a mailbox of ready-made HTML; it is emptied right after being
                // read so the same text is not appended twice.
                string tem_str = rtbRecv.Text.ToString();
                rtbRecv.Text = "";
                try
                {
                    webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml += tem_str;
                    this.execute_webBrowser_show_msg_JS("msg2end();");
                }
                catch (Exception)
                { }
            }

            //如果接收到发送文件消息，在当前窗口显示
            if (txt_send_file_msg.Text.ToString() != "")
            {
                // txt_send_file_msg is the same kind of mailbox; the server-upload worker writes
                // its success message here instead of into the browser.
                string tem_str = txt_send_file_msg.Text.ToString();
                txt_send_file_msg.Text = "";
                try
                {
                    webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml += tem_str;
                    this.execute_webBrowser_show_msg_JS("msg2end();");
                }
                catch (Exception)
                { }
            }
            //自动弹出按钮接收文件
            if (open_extend_window == 1)
            {
                // open_extend_window is cleared first so the receive prompt is added once per
                // request.
                open_extend_window = 0;

                //没有自动接收文件时，弹出接收文件按钮
                if (auto_recieve_files == 0)
                {
                    // The prompt gets a new id; its button sends "recievefile|||||" through the
                    // page's cmd function.
                    show_max_table_id++;
                    try
                    {
                        webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml += Data.get_alert_msg(" ----- 系统提示：对方以P2P方式发送了文件给您！ ----- <br><input type=\"button\" value=\"点击接收\" onclick=\"cmd('recievefile|||||');return false;\">", show_max_table_id);
                        execute_webBrowser_show_msg_JS("msg2end();del_table(" + show_max_table_id.ToString() + ");");
                        //焦点回到发送窗体
                        webBrowser_send_msg.Document.GetElementById("msg_input").Focus();
                    }
                    catch (Exception)
                    { }

                }
                // The message-log panel is opened only when extend_window_staus is 0.
                if (extend_window_staus == 0) { btn_show_msg_log_Click(sender, e); }
            }
            if (auto_recieve_files == 1)
            {
                // The flag is cleared before receiving starts, so a receive request runs only
                // once.
                auto_recieve_files = 0;
                btRecvFileFuction("");

            }

            //如果新消息自动提醒关闭，会出现震动
            if (Data.NewMsgAutoAlertWindowShake == "0")
            {
                // NewMsgShakeUserName is a comma-wrapped list such as ",u1,u2,". Matching ",name,"
                // keeps "u1" from matching "u12", and the Replace leaves the surrounding commas,
                // so removing u2 gives ",u1,".
                if (Data.NewMsgShakeUserName.IndexOf("," + txt_sendto_username.Text.ToString() + ",") > -1)
                {
                    Data.NewMsgShakeUserName = Data.NewMsgShakeUserName.Replace("," + txt_sendto_username.Text.ToString() + ",", ",");
                    // The name is removed from the list even when the shake is suppressed, so
                    // requests within 10 seconds of the last shake are dropped rather than queued.
                    TimeSpan ts3 = DateTime.Now - send_shake_time;
                    if (ts3.TotalSeconds > 10)
                    {
                        send_shake_time = DateTime.Now;
                        //切换视图到会话界面
                        if (this.tabControl_main.SelectedTab.Text.ToString() != "交谈")
                        {
                            // If the selected tab's title is not the chat tab's, the first tab
                            // page is selected.
                            this.tabControl_main.SelectedTab = this.tabControl_main.TabPages[0];
                        }
                        //在消息日志里显示震动提醒
                        show_max_table_id++;
                        try
                        {
                            webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml += Data.get_alert_msg("系统提示：对方发送了震动提醒您！", show_max_table_id);
                            this.execute_webBrowser_show_msg_JS("msg2end();del_table(" + this.show_max_table_id.ToString() + ");");
                            //焦点回到发送窗体
                            webBrowser_send_msg.Document.GetElementById("msg_input").Focus();
                        }
                        catch (Exception)
                        { }

                        //闪动窗口
                        if (!this.Focus())
                        {
                            FlashWindow(this.Handle, true);
                        }
                        // The window's position is stored in this_top_num and this_left_num just
                        // before timer_shake starts.
                        this_top_num = this.Top;
                        this_left_num = this.Left;
                        //就会震动窗口
                        timer_shake.Start();
                    }
                }
            }

            // Time since the last online message and time since this window last polled for unread
            // messages.
            TimeSpan ts = DateTime.Now - Data.LastRecieveOnlineTime;
            TimeSpan ts1 = DateTime.Now - last_get_newmsg;
            // A poll happens when both gaps exceed 60 seconds, when the contact is in the
            // comma-wrapped NewMsgReceiveUserName list, or when force_read_msg_flag is 1. For
            // example, 90 s and 30 s gaps with no list entry and no force flag means no poll.
            if ((ts.TotalSeconds > 60 && ts1.TotalSeconds > 60) || Data.NewMsgReceiveUserName.IndexOf("," + txt_sendto_username.Text.ToString() + ",") > -1 || force_read_msg_flag == 1)
            {
                // The trigger state is reset before the request, so a failed request waits for the
                // next trigger.
                force_read_msg_flag = 0;
                last_get_newmsg = DateTime.Now;
                //重置回话队列变量值
                Data.NewMsgReceiveUserName = Data.NewMsgReceiveUserName.Replace("," + txt_sendto_username.Text.ToString() + ",", ",");
                //获取HTTP get数据
                string mystr = "http://" + Data.MISIP + "/mis/pc_desk/get_unread_msg_content.aspx" + "?sendname=" + txt_sendto_username.Text.ToString() + "&tokenusername=" + Data.UserName + "&hardware=" + Data.CPUSerialNumber;
                string HttpPostData = "";
                string data = "";
                try
                {
                    // Same decoding as the history load; on failure data stays empty and nothing
                    // is shown.
                    data = Data.HttpGet(mystr, HttpPostData);
                    data = HttpUtility.UrlDecode(data, System.Text.Encoding.UTF8);
                    data = Data.Ntext2Html(data);
                }
                catch (Exception err)
                {
                    MessageBox.Show("错误：" + err.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // The chat tab is brought forward only when the reply holds at least one record
                // separator.
                if (data.IndexOf("$|$") > -1)
                {
                    if (this.tabControl_main.SelectedTab.Text.ToString() != "交谈")
                    {
                        this.tabControl_main.SelectedTab = this.tabControl_main.TabPages[0];
                    }
                    string reload_new_h_list = "0";
                    string[] msgs = data.Split(new string[] { "$|$" }, StringSplitOptions.None);
                    foreach (string val in msgs)
                    {
                        // A part equal to "1" sets force_read_msg_flag at the end, so the next
                        // tick polls again whatever the timers say.
                        if (val == "1")
                        {
                            reload_new_h_list = "1";
                        }
                        if (val.IndexOf("$:$") > -1)
                        {
                            string[] fields = val.Split(new string[] { "$:$" }, StringSplitOptions.None);
                            string this_txt_align = "left";
                            string this_name = this.txt_sendto_name.Text.ToString();
                            string this_username = this.txt_sendto_username.Text.ToString();
                            string this_card_id = txt_sendto_inner_id.Text.ToString();
                            if (fields[0] == Data.UserName)
                            {
                                this_txt_align = "right";
                                this_name = Data.MyName;
                                this_username = Data.UserName;
                                this_card_id = Data.MyCardID;
                            }
                            //新消息列表ID自动加
                            show_max_table_id++;
                            try
                            {
                                // New rows take increasing ids from show_max_table_id, the
                                // opposite direction from history rows.
                                webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml += Data.get_format_msg(this_username, this_name, Convert.ToDateTime(fields[1]), this_card_id, Data.Ntext2Html(fields[2]), this_txt_align, show_max_table_id, fields[3], "msg");

                            }
                            catch (Exception)
                            { }
                        }
                    }
                    // Scrolls to the end and passes the newest id to the page's del_table.
                    execute_webBrowser_show_msg_JS("msg2end();del_table(" + this.show_max_table_id.ToString() + ");");

                    //闪动窗口
                    if (!this.Focus())
                    {
                        FlashWindow(this.Handle, true);
                    }
                    try
                    {
                        //焦点回到发送窗体
                        webBrowser_send_msg.Document.GetElementById("msg_input").Focus();
                    }
                    catch (Exception)
                    { }
                    if (reload_new_h_list == "1")
                    {
                        // The forced re-poll happens on the next tick, not in a loop inside this
                        // one.
                        force_read_msg_flag = 1;
                    }
                }
            }
            // Clearing the busy flag lets the next tick run without the 60-second fallback.
            TimerNewMsgDisposingFlag = 0;
        }

        /// <summary>
        /// The argument is not used; the flash itself happens on the next timer tick.
        /// </summary>
        public void flash_window_start(string str)
        {
            WindowFlashFlag = "1";
        }

        /// <summary>
        /// 发送文件到服务器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_send_server_file_Click(object sender, EventArgs e)
        {
            // Returns early with an empty queue, so no thread is started and the buttons stay
            // enabled.
            label_send_file_ext.Visible = false;
            //队列为空时不执行任何命令
            if (LV_offline_send_file.CheckedItems.Count == 0)
            {
                return;
            }
            //正在向服务器发送文件时，禁止删除按钮
            btn_add_offline_file.Enabled = false;
            // Both buttons stay disabled until the worker's final UI block re-enables them.
            btn_send_server_file.Enabled = false;
            progressBar_send_server_file.Visible = true;
            lblState.Visible = true;
            // The uploads run on a separate thread; every control access inside goes through
            // Invoke.
            ThreSend = new Thread(delegate()
            {
                //向服务器发送
                string success_broad_str = ""; int Result = 0; int oneSuccess = 0; int file_num = 0;
                string s = "";
                // The queue is read and every control is changed on the window's thread.
                ListViewItem[] items = null;
                // The checked items are copied into an array on the UI thread, so check changes
                // made during the loop do not alter which files are sent.
                this.Invoke(new MethodInvoker(delegate { items = new ListViewItem[LV_offline_send_file.CheckedItems.Count]; LV_offline_send_file.CheckedItems.CopyTo(items, 0); }));
                foreach (ListViewItem item in items)
                {
                    s = item.Text.ToString();
                    // The saved name drops spaces and turns "+" into a full-width plus, e.g. "a
                    // b+c.txt" becomes "ab＋c.txt". The same name is used for the upload path and
                    // the link, so they match.
                    s = s.Replace(" ", "");
                    s = s.Replace("+", "＋");

                    this.Invoke(new MethodInvoker(delegate
                    {
                        item.SubItems[2].Text = "发送中";
                        label_send_server_file.Text = "当前发送文件：" + item.Text.ToString();
                    }));
                    // The local path comes from the item's Tag. The server-side name is
                    // "\webfile\<user>\temp\<name>" passed through Data.UrlEncode, and TipsFlag
                    // "1" turns on the status text.
                    Result = Upload_Request("http://" + Data.MISIP + "/mis/app_callback/receive_file.aspx", item.Tag.ToString(), Data.UrlEncode("\\webfile\\" + Data.UserName + "\\temp\\" + s), progressBar_send_server_file, "1", "msg");
                    if (Result == 1)
                    {
                        file_num++;
                        // Links are numbered by successful uploads only. For example, if the first
                        // and third files succeed they are listed as 1 and 2.
                        success_broad_str += "<br>" + file_num.ToString() + "、<a href=\"http://" + Data.MISIP + "/files/webfile/" + Data.UserName + "/temp/" + s + "\" target=\"_blank\">" + s + "</a>";
                        oneSuccess = 1;
                    }
                    // A file that failed waits again, unchecked, so it stays in the queue.
                    this.Invoke(new MethodInvoker(delegate
                    {
                        // A successful item stays checked, which is what lets the removal step
                        // below drop it from the queue.
                        item.SubItems[2].Text = Result == 1 ? "已发送" : "待发送";
                        item.Checked = Result == 1;
                    }));
                }   

                this.Invoke(new MethodInvoker(delegate
                {
                    //发送成功后在当前窗口插入本次信息
                    //判断是否成功一个文件
                    if (success_broad_str != "" && oneSuccess == 1)
                    {
                        show_max_table_id++;
                        // The message goes into the txt_send_file_msg mailbox, and the next timer
                        // tick appends it to the chat view.
                        txt_send_file_msg.Text = Data.get_format_msg(Data.UserName, Data.MyName, DateTime.Now, Data.MyCardID, "发送文件：" + success_broad_str, "right", show_max_table_id, "0", "msg");
                    }

                    //重置发送按钮
                    label_send_server_file.Text = "文件发送列表";
                    btn_send_server_file.Enabled = true;
                    progressBar_send_server_file.Visible = false;
                    lblState.Visible = false;

                    //删除队列中选中的项
                    foreach (ListViewItem item in LV_offline_send_file.CheckedItems)
                    {
                        // Only items still checked, the successful uploads, are removed; failed
                        // ones were unchecked above and remain queued.
                        LV_offline_send_file.Items.Remove(item);
                    }
                    //刷新消息日志
                    webBrowser_meeting_file_list.Navigate("http://" + Data.MISIP + "/mis/pc_desk/csharp_msgcontrol.asp?pc=yes&lookfor=yes&msg_sort=私人对话&" + "contact_user="+txt_sendto_username.Text.ToString()+ "&sql_content=发送文件：&username=" + Data.UserName + "&TokenKey=" + Data.TokenKey(""));
                    //向对方终端发送刷新消息
                    int hadSend = 0;
                    // A direct "sendnewmsg" through QXin is sent only when the contact's address
                    // is not loopback and their PCName contains a pipe.
                    if (UserSendTo.IPAddress.ToString() != "127.0.0.1")
                    {
                        if (UserSendTo.PCName.IndexOf("|") > -1)
                        {
                            hadSend = 1;
                            QXin.SendMsg("sendnewmsg|" + Data.UserName + "||||", IPSendTo);
                        }

                    }

                    //自动弹消息提示
                    if (UserSendTo.PCName.IndexOf("|") > -1 && hadSend == 0 && Data.NewMsgCloseJITAlert == "0")
                    {
                        // The server relay is used only when no direct message was sent, the
                        // PCName contains a pipe and NewMsgCloseJITAlert is "0".
                        send_to_msg_server("sendmsg|" + Data.UserName + "|" + txt_sendto_username.Text.ToString() + "|||");
                    }



                    //重新允许
                    btn_add_offline_file.Enabled = true;
                    btn_send_server_file.Enabled = true;
                }));
            });
            //启动线程               
            ThreSend.IsBackground = true;
            // As a background thread, the worker does not keep the process alive when the
            // application exits.
            ThreSend.Start();



        }

        /// <summary>
        /// 这是上传文件的方法
        /// </summary>
        /// <param name="address">文件上传到的服务器</param>
        /// <param name="fileNamePath">要上传的文件（含路径）</param>
        /// <param name="saveName">文件上传后的名称（上传后的地方在对应的web服务器中去查找）</param>
        /// <param name="progressBar">上传进度条控件</param>
        /// <param name="TipsFlag">是否显示提示内容，1显示，0不显示</param>
        /// <param name="file_sort">文件类别</param>
        /// <returns>上传成功返回1，反之返回0</returns>
        private int Upload_Request(string address, string fileNamePath, string saveName, CCWin.SkinControl.SkinProgressBar progressBar, string TipsFlag,string file_sort)
        {
            // Returns 1 only when the server's first response line contains "Success"; every
            // failure path leaves 0.
            int Result = 0;
            // Closed in finally too, so a failed upload does not leave the file open.
            FileStream fs = null;
            try
            {
                fs = new FileStream(fileNamePath, FileMode.Open, FileAccess.Read);
                BinaryReader _BinaryReader = new BinaryReader(fs);

                //分隔符
                string boundary = "----------" + DateTime.Now.Ticks.ToString("x");
                // Written once after the file data as the closing delimiter. The boundary is ten
                // dashes plus the current tick count in hex.
                byte[] boundarybytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
                //请求头部信息
                StringBuilder sb = new StringBuilder();
                sb.Append("--");
                sb.Append(boundary);
                sb.Append("\r\n");
                sb.Append("Content-Disposition: form-data; name=\"");
                sb.Append("file");
                sb.Append("\"; filename=\"");
                // The controls are read and changed on the window's thread, as this also runs on
                // the relay worker.
                this.Invoke(new MethodInvoker(delegate { sb.Append(saveName + "|" + Data.UserName + "|" + Data.CPUSerialNumber + "|" + file_sort + "|" + txt_sendto_username.Text.ToString() + "|||"); }));
                sb.Append("\"");
                sb.Append("\r\n");

                sb.Append("Content-Type: ");
                sb.Append("application/octet-stream");
                sb.Append("\r\n");
                sb.Append("\r\n");
                string strPostHeader = sb.ToString();
                // The part header is sent as UTF-8 bytes, so non-ASCII file names take more bytes
                // than characters; the length below uses the byte count.
                byte[] postHeaderBytes = System.Text.Encoding.UTF8.GetBytes(strPostHeader);

                TimeSpan ts;
                double speed; //速度
                DateTime dt;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(address));
                request.Method = "POST";
                // With buffering off, HttpWebRequest needs ContentLength set before the body is
                // written, which is why the full length is computed first.
                request.AllowWriteStreamBuffering = false; //禁用缓冲
                // 300000 ms is five minutes for the whole request.
                request.Timeout = 300000;//  *大文件需要人为设置超时时间，否则定义的长时间无法上传，生命周期过了就会被强制退出掉传输
                request.ContentType = "multipart/form-data; boundary=" + boundary;


                // The declared length is header bytes plus file bytes plus closing boundary bytes,
                // and the writes below must add up to exactly this total.
                long bodylength = fs.Length + postHeaderBytes.Length + boundarybytes.Length;
                long datalength = fs.Length;
                request.ContentLength = bodylength;
                this.Invoke(new MethodInvoker(delegate
                {
                    // The bar is scaled to 0..int.MaxValue instead of to the file size.
                    progressBar.Maximum = int.MaxValue;
                    progressBar.Minimum = 0;
                    progressBar.Value = 0;
                }));


                // The file is read and written in 4096-byte chunks.
                int bufferLength = 4096;
                byte[] buffer = new Byte[bufferLength];
                long lTotalLength = 0;
                string str_during = "0";


                dt = DateTime.Now;
                // The first chunk is read before the request stream opens; the loop then writes a
                // chunk and reads the next until Read returns 0.
                int size = _BinaryReader.Read(buffer, 0, bufferLength);
                Stream postStream = request.GetRequestStream();
                postStream.Write(postHeaderBytes, 0, postHeaderBytes.Length);

                while (size > 0)
                {
                    postStream.Write(buffer, 0, size);
                    lTotalLength += size;
                    this.Invoke(new MethodInvoker(delegate
                    {
                        // int.MaxValue / bodylength is whole-number division done first. For a
                        // 1,000,000-byte body the factor is 2147, so 500,000 bytes sent set the
                        // bar to 1,073,500,000, about half.
                        progressBar.Value = (int)(lTotalLength * (int.MaxValue / bodylength));
                        ts = DateTime.Now - dt;

                        if (ts.TotalSeconds > 0.001)
                        {
                            // lTotalLength / 1024 is integer division before dividing by seconds.
                            // For example, 204,800 bytes in 2 s gives 200 / 2 = 100.00 KB/秒.
                            speed = lTotalLength / 1024 / ts.TotalSeconds;
                            str_during = "速度：" + speed.ToString("0.00") + "KB/秒";
                        }
                        else
                        {
                            str_during = "正在连接…";
                        }
                        //这里控制上传状态提示
                        //TipsFlag=1为显示，0位不显示
                        if (TipsFlag == "1")
                        {
                            double dspeed = ts.TotalSeconds;
                            // The percentage uses the full body length, header included, while the
                            // megabyte figures use 1048576 bytes per MB and the file length alone.
                            lblState.Text = "已完成：" + (lTotalLength * 100.0 / bodylength).ToString("F2") + "%，用时：" + dspeed.ToString("F2") + "秒(" + ((double)lTotalLength / 1048576.0).ToString("F2") + "M/" + ((double)datalength / 1048576.0).ToString("F2") + "M)，" + str_during;
                        }
                    }));
                    Application.DoEvents();
                    size = _BinaryReader.Read(buffer, 0, bufferLength);
                }
                // The closing boundary is written and the stream closed before GetResponse, which
                // sends the finished request.
                postStream.Write(boundarybytes, 0, boundarybytes.Length);
                postStream.Close();
                WebResponse response = request.GetResponse();
                Stream s = response.GetResponseStream();
                StreamReader sr = new StreamReader(s);
                // Only the first line of the reply is read. An empty reply makes ReadLine return
                // null, IndexOf then throws, and the catch returns 0.
                string last = sr.ReadLine();
                s.Close();
                sr.Close();
                fs.Close();
                _BinaryReader.Close();
                if (last.IndexOf("Success") > -1)
                {
                    Result = 1;
                }
                else
                {
                    Result = 0;
                    // A non-success reply is URL-decoded as UTF-8 and shown to the user.
                    MessageBox.Show("上传失败：" + HttpUtility.UrlDecode(last, Encoding.UTF8));
                }
            }
            catch (Exception EX)
            {
                Result = 0;
                MessageBox.Show("上传失败：" + EX.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (fs != null) { fs.Close(); }
            }
            return Result;
        }

        /// <summary>
        /// 取消发送文件队列中的文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_cancel_server_file_Click(object sender, EventArgs e)
        {
            // Re-enables add and send so the queue can be edited again after a cancel.
            label_send_file_ext.Visible = false;
            //解除添加和发送按钮的封闭状态
            btn_add_offline_file.Enabled = true;
            btn_send_server_file.Enabled = true;
            //如果存在选中的队列，则取消选中
            if (LV_offline_send_file.CheckedItems.Count != 0)
            {

                // Index 0 is removed each time because CheckedItems shrinks as items leave the
                // list.
                while (LV_offline_send_file.CheckedItems.Count != 0)
                {
                    LV_offline_send_file.Items.Remove(LV_offline_send_file.CheckedItems[0]);
                }
                //停止发送线程
                if (ThreSend != null)
                {
                    // The worker is aborted after its items are removed; ThreSend is then cleared
                    // so a second cancel does not abort it again.
                    ThreSend.Abort();
                    ThreSend = null;
                }

                label_send_server_file.Text = "发送文件列表";
                btn_send_server_file.Enabled = true;
                progressBar_send_server_file.Visible = false;
                lblState.Visible = false;

            }
            else//如果不存在选中的队列，全部选中
            {
                // With nothing checked, the same button checks every item, so it works as "select
                // all" first and "cancel" once items are checked.
                foreach (ListViewItem item in LV_offline_send_file.Items)
                {
                    item.Checked = true;
                }
            }
        }
        /// <summary>
        /// 队列中右击删除当前选择的文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuDelCurLine_Click(object sender, EventArgs e)
        {
            // Only the first selected item is removed, even if several are selected.
            int index = 0;
            if (LV_offline_send_file.SelectedItems.Count > 0)
            {
                //获取行号
                index = LV_offline_send_file.SelectedItems[0].Index;
                LV_offline_send_file.Items[index].Remove();
            }
        }
        /// <summary>
        /// 队列中右击新增文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuAddNewServerFile_Click(object sender, EventArgs e)
        {
            btn_add_offline_file_Click(sender, e);
        }
        /// <summary>
        /// 队列中右击打开当前选择的文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuOpenCurLine_Click(object sender, EventArgs e)
        {
            int index = 0;
            if (LV_offline_send_file.SelectedItems.Count > 0)
            {
                //获取行号
                index = LV_offline_send_file.SelectedItems[0].Index;
                // Tag holds the file's full path, which Process.Start opens with the program
                // associated with its type.
                System.Diagnostics.Process.Start(LV_offline_send_file.Items[index].Tag.ToString());
            }
        }
        /// <summary>
        /// 队列中右击打开文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuOpenCurPath_Click(object sender, EventArgs e)
        {
            int index = 0;
            if (LV_offline_send_file.SelectedItems.Count > 0)
            {
                //获取行号
                index = LV_offline_send_file.SelectedItems[0].Index;
                string exec_root;
                string full_path = LV_offline_send_file.Items[index].Tag.ToString();
                // The length passed to Data.Left is the full path minus the item's text and one
                // separator. For example, a 13-character Tag "C:\docs\a.txt" with text "a.txt"
                // gives 13 - 6 = 7 characters, "C:\docs".
                exec_root = Data.Left(full_path, full_path.Length - (LV_offline_send_file.Items[index].Text.Length + 1));
                //调用系统的Explorer.exe 
                try
                {
                    // A failure to start Explorer is shown as a message instead of ending the
                    // handler.
                    System.Diagnostics.Process.Start("explorer.exe", exec_root);
                }
                catch (Exception Emsg)
                {
                    MessageBox.Show("无法打开窗口，错误" + Emsg.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void btn_show_msg_log_more_Click(object sender, EventArgs e)
        {
            // The "more" button shares the log button's handler.
            btn_show_msg_log_Click(sender, e);
        }

        private void FormCommunicate_SizeChanged(object sender, EventArgs e)
        {
            // Nothing is enforced or saved unless size_change_flag is 1.
            if (size_change_flag == 1)
            {
                if (this.Width < 700)
                {
                    // Setting Width here raises SizeChanged again; the second pass stops because
                    // the width is then at least 700.
                    this.Width = 700;
                }
                if (this.WindowState == FormWindowState.Minimized)
                {
                    // A minimized window keeps its small height, and the flag records that so the
                    // height can be put back on restore.
                    Window_min_flag = 1;
                }
                else
                {
                    if (this.Height < 560)
                    {
                        this.Height = 560;
                    }
                }
                if (this.WindowState == FormWindowState.Normal)
                {
                    if (Window_min_flag == 1)
                    {
                        Window_min_flag = 0;
                        // On the first Normal-state change after a minimize, the height is reset
                        // to the last saved ChatWindowHeight.
                        this.Height = Data.ChatWindowHeight;
                    }
                    Data.ChatWindowWidth = this.Width;
                    Data.ChatWindowHeight = this.Height;

                    // The saved values are clamped to 700 by 560 again before storing.
                    if (Data.ChatWindowWidth < 700)
                    {
                        Data.ChatWindowWidth = 700;
                    }
                    if (Data.ChatWindowHeight < 560)
                    {
                        Data.ChatWindowHeight = 560;
                    }
                    try
                    {
                        conn.Open();
                        OleDbCommand cmd;
                        // The width and height are stored in text_1 and text_2 of the
                        // all_around_value row with inner_id 100023.
                        string TxtQuery = "update all_around_value set text_1='" + Data.ChatWindowWidth.ToString() + "',text_2='" + Data.ChatWindowHeight.ToString() + "' where inner_id=100023";
                        cmd = new OleDbCommand(TxtQuery, conn);
                        // Any database error is ignored, and the connection is closed in finally
                        // whether the update succeeded or not.
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception) { }
                    finally { conn.Close(); }
                }
            }
        }
    }
}
