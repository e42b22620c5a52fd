using System;
using System.ComponentModel.Design.Serialization;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using SYBELOR.Properties;
using Control = System.Windows.Forms.Control;
using Timer = System.Windows.Forms.Timer;

namespace SYBELOR
{
    public partial class FormMeeting : BaseForm
    {
        private void btSend_Click(object sender, EventArgs e)
        {
            // Sending always switches back to the first tab when the chat tab is not the one
            // showing.
            if (tabControl_main.SelectedTab.Text.ToString() != "交谈")
            {
                tabControl_main.SelectedTab = tabControl_main.TabPages[0];
            }
            string sendContent = "";
            try
            {
                sendContent =
                    webBrowser_send_msg.Document.GetElementById("msg_input").InnerHtml.ToString();
            }
            catch (Exception ex1)
            {
                // If the input element cannot be read, nothing is sent and the editor is left as
                // it is.
                return;
            }
            string sendContentLower = sendContent.ToLower();
            string IsHaveText = Data.ClearHtml(sendContentLower);
            IsHaveText = IsHaveText.Replace(" ", "");
            IsHaveText = IsHaveText.Replace("&nbsp;", "");
            IsHaveText = IsHaveText.Replace("<br>", "");
            IsHaveText = IsHaveText.Replace("　", "");
            // The message counts as empty when no text remains after removing tags, ASCII spaces,
            // "&nbsp;", "<br>" and full-width spaces, and the lowercase HTML contains no "img"
            // anywhere.
            if (IsHaveText == "" && sendContentLower.IndexOf("img") == -1)
            {
                //发出去的信息 没有文字 也没图片
                rtbSend.Text = "";
                webBrowser_send_msg.Document.GetElementById("msg_input").InnerHtml = "";
                webBrowser_send_msg.Document.GetElementById("msg_input").Focus();
                // SendKeys goes to whichever window has focus, so the input is focused first. The
                // two backspaces are sent to the editor after it is cleared.
                SendKeys.Send("{BACKSPACE}");
                SendKeys.Send("{BACKSPACE}");
            }
            else
            {
                try
                {
                    rtbSend.Text =
                        webBrowser_send_msg.Document.GetElementById("msg_input").
                                                               InnerText.ToString();
                }
                catch (Exception ex2)
                {
                    // If the plain text cannot be read, this placeholder becomes the short text
                    // saved below.
                    rtbSend.Text = "@_@";
                }

                //获取 提醒的人，然后直接转发信息过去， 然后再发给这组信息的所有人
                string sendName = "@" + txt_sendto_username.Text.ToString() + "@";
                // Our own user name is removed from the target list, e.g. "@me@bob@" becomes
                // "@bob@". Users notified directly below are removed the same way.
                sendName = sendName.Replace("@" + Data.UserName + "@", "@");

                //多人提醒，插件处理（有的插件通过sendto窗体前的label来发送信息）
                string[] UserNameArray = txt_sendto_username.Text.ToString().Split('@');
                string[] NameArray = txt_sendto_name.Text.ToString().Split('@');

                for (int i = 0; i < NameArray.Length; i++)
                {
                    // P2PUserListArray holds ';'-separated entries that each start with "name,".
                    // The ';' prefix makes the match start at an entry boundary, and it can never
                    // match the first entry, which has no ';' before it. Our own name is skipped.
                    if (Data.P2PUserListArray.IndexOf(";" + NameArray[i] + ",") > -1 &&
                        NameArray[i] != Data.MyName)
                    {
                        foreach (string EachUser in
                            Data.P2PUserListArray.Split(';'))
                        {
                            if (EachUser.IndexOf(NameArray[i] + ",") == 0)
                            {
                                string[] Arraystr = EachUser.Split(',');
                                //发给服务器信息
                                sendName = sendName.Replace("@" + UserNameArray[i] + "@", "@");
                                // The third comma field of the matched entry is passed to
                                // QXin.SendMsg as its second argument. Only the first matching
                                // entry is used.
                                QXin.SendMsg(
                                    "sendnewmeeting|" + Data.UserName + "|" +
                                    txt_meeting_id.Text.ToString() + "|||", Arraystr[2]);
                                break;
                            }
                        }
                    }
                }

                //发送信息指使的服务器，收到指令后会发送快速显示信息
                if (sendName.Replace("@", "") != "" && Data.NewMsgCloseJITAlert == "0")
                {
                    // One leading and one trailing '@' are stripped, e.g. "@bob@ann@" becomes
                    // "bob@ann".
                    if (Data.Left(sendName, 1) == "@")
                    {
                        sendName = Data.Right(sendName, sendName.Length - 1);
                    }

                    if (Data.Right(sendName, 1) == "@")
                    {
                        sendName = Data.Left(sendName, sendName.Length - 1);
                    }

                    send_to_msg_server("sendmeeting|" + Data.UserName + "|" +
                       txt_meeting_id.Text.ToString() + "|" + sendName + "||");
                }
                //服务器指使发送信息结束


                //监测是否存在图片上传
                if (sendContent.IndexOf("file:///") > -1)
                {
                    // The name is stamped to the second, and the running index separates several
                    // images in one send, e.g. "captrue20240101120000" plus "1.png".
                    string strPicLongName = "captrue" + DateTime.Now.ToString("yyyyMMddHHmmss");
                    int strPicIndexName = 0;
                    //文件到网站上的文件名
                    string strPicPostName = "";
                    //文件名
                    string strPicFileName = "";
                    //文件类型
                    string strPicFileType = "";

                    //取得图片
                    MatchCollection Imgmatches = Regex.Matches(sendContent,
                                                               @"<img\b[^<>]*?\bsrc[\s\t\r\n]*=[\s\t\r\n]*[""']?[\s\t\r\n]*(?<imgUrl>[^\s\t\r\n""'<>]*)[^<>]*?/?[\s\t\r\n]*>",
                                                               RegexOptions.IgnoreCase);

                    foreach (Match match in Imgmatches)
                    {
                        string ImgUrl = match.Value.ToString();
                        if (ImgUrl.IndexOf("file:///") > -1)
                        {
                            // The path is taken from between src=" and the next double quote. This
                            // assumes the tag writes src in double quotes, or the split has no
                            // element [1].
                            ImgUrl = ImgUrl.Split(new string[]
                                                  {
                                                      "src=\""
                                                  }, StringSplitOptions.None)[1].Split('"')[0];
                            strPicIndexName++;
                            // The extension is whatever follows the last dot, e.g.
                            // ".../a.b/pic.png" gives "png".
                            strPicFileType = ImgUrl.Substring(ImgUrl.LastIndexOf(".") + 1,
                                                              ImgUrl.Length - ImgUrl.LastIndexOf(".") -
                                                              1);
                            strPicPostName = strPicLongName + strPicIndexName.ToString() + "." +
                                             strPicFileType;
                            strPicFileName = ImgUrl.Replace("file:///", "");
                            strPicFileName = strPicFileName.Replace("/", "\\");
                            strPicFileName = strPicFileName.Replace("%20", " ");
                            // "%25" is decoded after "%20", so an encoded literal "%20" in a file
                            // name is not turned into a space.
                            strPicFileName = strPicFileName.Replace("%25", "%");
                            strPicFileName = strPicFileName.Replace("%7b", "{");
                            strPicFileName = strPicFileName.Replace("%7B", "{");
                            strPicFileName = strPicFileName.Replace("%7c", "|");
                            strPicFileName = strPicFileName.Replace("%7C", "|");
                            strPicFileName = strPicFileName.Replace("%7d", "}");
                            strPicFileName = strPicFileName.Replace("%7D", "}");
                            strPicFileName = strPicFileName.Replace("%7e", "~");
                            strPicFileName = strPicFileName.Replace("%7E", "~");
                            strPicFileName = strPicFileName.Replace("%60", "`");
                            // Images whose local file does not exist keep their file URL in the
                            // content.
                            if (File.Exists(strPicFileName))
                            {
                                Upload_Request("http://" + Data.MISIP + "/mis/app_callback/receive_file.aspx",
                                               strPicFileName,
                                               Data.UrlEncode("\\webfile\\" + Data.UserName + "\\temp\\" +
                                                              strPicPostName), progressBar_send_server_file,
                                               "0", "picture");
                                // The local URL is replaced with the server path under the same
                                // name the upload was posted to.
                                sendContent = sendContent.Replace(ImgUrl,
                                                                  "\\files\\webfile\\" +
                                                                  Data.UserName + "\\temp\\" +
                                                                  strPicPostName);
                            }
                        }
                    }
                }
                //监测是否存在图片上传结束

                show_max_table_id++;
                //进一步规划图片地址
                sendContent = sendContent.Replace("http://" + Data.MISIP, "");
                // The unique code combines the user name with a millisecond timestamp. The same
                // code goes into the displayed row and the save request, so the two can be
                // matched.
                string sendContentCode = "code_" + Data.UserName +
                                         DateTime.Now.ToString("yyyyMMddHHmmssfff");

                //将自己所发的信息保存进去
                //------现在发送信息先存数据库，后发送，防止图片信息丢失
                try
                {
                    // Tags written as "<IMG " are lowercased first, because the following Replace
                    // is case-sensitive and would miss them.
                    string showContent = sendContent.Replace("<IMG ", "<img ");
                    webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml +=
                        (Data.get_format_msg(Data.UserName, Data.MyName, DateTime.Now, Data.MyCardID,
                                             "<a id=\"mypopup_" + show_max_table_id +
                                             "\" style=\"display:none;\" target=\"_blank\"></a>" +
                                             showContent.Replace("<img ",
                                                                 "<img onclick=\"open_win(this.src," +
                                                                 show_max_table_id + ");\" "),
                                             "right", show_max_table_id, sendContentCode, "meeting"));
                    execute_webBrowser_show_msg_JS("msg2end();del_table(" +
                                                   show_max_table_id.ToString() + ");");
                }
                catch (Exception ex)
                {
                }

                string TargetUrl = "http://" + Data.MISIP + "/mis/pc_desk/save_chat_meeting.aspx";
                string SendMessageClear = rtbSend.Text.ToString();
                // The plain-text summary sent with the save is capped at 30 characters.
                if (SendMessageClear.Length > 30)
                {
                    SendMessageClear = Data.Left(SendMessageClear, 30);
                }
                // Text fields are URL-encoded as GB2312. sendName, the user name and the meeting
                // id are appended without encoding.
                string PostData = "tokenusername=" + Data.UserName +
                                  "&hardware=" + Data.CPUSerialNumber +
                                  "&unique_code=" + sendContentCode +
                                  "&meeting_id=" + txt_meeting_id.Text.ToString() +
                                  "&meeting_name=" + HttpUtility.UrlEncode(Text.ToString(),
                                                                           Encoding.GetEncoding(
                                                                               "GB2312")) +
                                  "&user_name=" +
                                  HttpUtility.UrlEncode(Data.MyName,
                                                        Encoding.GetEncoding("GB2312")) +
                                  "&sendname=" + sendName +
                                  "&send_msg_content=" + HttpUtility.UrlEncode(
                                                                               Data.Html2Ntext(
                                                                                   sendContent),
                                                                               Encoding.GetEncoding
                                                                                       ("GB2312")) +
                                  "&send_msg_content_clear_html=" + HttpUtility.UrlEncode(
                                                                                          SendMessageClear.Replace(
                                                                                              "\n",
                                                                                              ""),
                                                                                          Encoding.
                                                                                               GetEncoding
                                                                                               (
                                                                                                   "GB2312"));
                string SaveResponse = Data.PostSaveData(TargetUrl, PostData);

                // Success is recognised only by the literal "send_sucess" in the response. The
                // editor is cleared only on success, so a failed save keeps the text for another
                // try.
                if (SaveResponse.IndexOf("send_sucess") > -1)
                {
                    rtbSend.Text = "";
                    webBrowser_send_msg.Document.GetElementById("msg_input").InnerHtml = "";
                    webBrowser_send_msg.Document.GetElementById("msg_input").Focus();
                    SendKeys.Send("{BACKSPACE}");
                    SendKeys.Send("{BACKSPACE}");
                }
                else
                {
                    MessageBox.Show(
                        "信息保存失败，请重新点击发送！" +
                        "\n\n" +
                        "如果多次发送仍然失败，那么应该是您的账号用本程序同时在其他电脑登录造成的，本程序不支持同时在多台电脑上运行操作，请在用本账号登录的所有电脑上彻底退出本程序（SYBELORPC客户端），然后在本机重新打开登录即可。",
                        "系统提醒", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void btn_new_meeting_Click(object sender, EventArgs e)
        {
            FormCreateNewMeeting MyForm = new FormCreateNewMeeting();
            // The token from Data.TokenKey is passed in the query string along with the user name.
            MyForm.webBrowser1.Navigate("http://" + Data.MISIP +
                                        "/mis/pc_desk/csharp_onlinemeeting_creat.asp?tokenusername=" +
                                        Data.UserName + "&TokenKey=" + Data.TokenKey(""));
            MyForm.ShowDialog();
        }

        private void FormMeeting_SizeChanged(object sender, EventArgs e)
        {
            //临时记录窗体的大小，以便双击本窗体交谈对象后能最大化还原窗体
            if (size_change_flag == 1)
            {
                // The window is held to at least 700 wide and, when not minimized, 560 high.
                if (Width < 700)
                {
                    Width = 700;
                }

                if (WindowState == FormWindowState.Minimized)
                {
                    //1表示聊天窗体，2表示最大化后为最小化
                    Window_min_flag = 1;
                }
                else
                {
                    if (Height < 560)
                    {
                        Height = 560;
                    }
                }

                //窗体最大化后再恢复 之前窗体状态为最大化下的还原 最小化后恢复 保持大小不变
                if (WindowState == FormWindowState.Normal)
                {
                    // After a minimize, the window is given back the last saved normal height.
                    if (Window_min_flag == 1)
                    {
                        Window_min_flag = 0;
                        Height = Data.ChatWindowHeight;
                    }

                    // Only the normal-state size is remembered and saved. Sizes while maximized or
                    // minimized are never stored.
                    Data.ChatWindowWidth = Width;
                    Data.ChatWindowHeight = Height;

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
                        // OleDb binds '?' placeholders by position, not by name, so the two values
                        // must be added in this order: width then height. Both are stored as text.
                        string sql = "update all_around_value set text_1=?,text_2=? where inner_id=100023";
                        OleDbCommand cmd = new OleDbCommand(sql, conn);
                        cmd.Parameters.AddWithValue("@text_1", Data.ChatWindowWidth.ToString());
                        cmd.Parameters.AddWithValue("@text_2", Data.ChatWindowHeight.ToString());

                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                    }
                    finally
                    {
                        // Close runs whether or not Open succeeded. Calling Close on a connection
                        // that is already closed does nothing.
                        conn.Close();
                    }
                }
            }
        }

        #region 发送群文件

        private void btn_show_more_file_Click(object sender, EventArgs e)
        {
            // Toggles the file area. Collapsed, the file list moves to the top (offsets 4/1/23)
            // and takes the panel height minus 27. Expanded, it sits below the send controls
            // (143/140/162) with the panel height minus 166.
            if (btn_add_offline_file.Visible)
            {
                btn_add_offline_file.Visible = false;
                lblState.Visible = false;
                progressBar_send_server_file.Visible = false;
                label_send_server_file.Visible = false;
                btn_send_server_file.Visible = false;
                btn_cancel_server_file.Visible = false;
                LV_offline_send_file.Visible = false;
                Label_meeting_file_list.Top = 4;
                btn_show_more_file.Top = 1;
                Panel_meeting_file_list.Top = 23;
                Panel_meeting_file_list.Height = panel_offline_send_file.Height - 27;
                btn_show_more_file.Image = Resources.Minus;
            }
            else
            {
                btn_add_offline_file.Visible = true;
                lblState.Visible = true;
                // The progress bar stays hidden in both states.
                progressBar_send_server_file.Visible = false;
                label_send_server_file.Visible = true;
                btn_send_server_file.Visible = true;
                btn_cancel_server_file.Visible = true;
                LV_offline_send_file.Visible = true;
                Label_meeting_file_list.Top = 143;
                btn_show_more_file.Top = 140;
                Panel_meeting_file_list.Top = 162;
                Panel_meeting_file_list.Height = panel_offline_send_file.Height - 166;
                btn_show_more_file.Image = Resources.Minus_up;
            }
        }

        #endregion

        #region 群组的用户列表

        private void btn_invite_Click(object sender, EventArgs e)
        {
            // Only the meeting host (txt_meeting_mainer) may invite people. An OK result from the
            // invite dialog refreshes the user list.
            if ((Data.UserName + "CS") != (txt_meeting_mainer.Text.ToString() + "CS"))
            {
                MessageBox.Show("您不是本群会议主持人，不能直接邀请他人加入本群，请联系主持人邀请他人加入。", "系统提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                FormMeetingInviteUser MyForm = new FormMeetingInviteUser();
                MyForm.webBrowser1.Navigate("http://" + Data.MISIP +
                                            "/mis/pc_desk/csharp_meeting_joiner_add.asp?meeting_id=" +
                                            txt_meeting_id.Text.ToString() + "&tokenusername=" +
                                            Data.UserName + "&TokenKey=" + Data.TokenKey(""));
                DialogResult dr2 = MyForm.ShowDialog();
                if (dr2 == DialogResult.OK)
                {
                    btn_refresh_user_list_Click(null, null);
                }
            }
        }

        private void btn_refresh_user_list_Click(object sender, EventArgs e)
        {
            // The list is refreshed only when extend_window_staus is 1. The flag and time let the
            // timer read the counts once the page has loaded.
            if (extend_window_staus == 1)
            {
                check_meeting_users_flag = 1;
                check_meeting_users_time = DateTime.Now;
                webBrowser_user_list.Navigate(
                    "http://" + Data.MISIP + "/mis/pc_desk/csharp_meeting_user_list.asp?meeting_id=" +
                    txt_meeting_id.Text.ToString() + "&tokenusername=" + Data.UserName +
                    "&TokenKey=" + Data.TokenKey(""));
            }
        }

        #endregion

        private void timer_new_msg_disposing_Tick(object sender, EventArgs e)
        {
            if (check_meeting_users_flag == 1 && extend_window_staus == 1)
            {
                // The user list page is read at least one second after the refresh navigation. If
                // the elements are not there yet, the catch sets the flag again so the read is
                // retried on a later tick.
                if ((DateTime.Now - check_meeting_users_time).TotalSeconds >= 1)
                {
                    check_meeting_users_flag = 0;
                    check_meeting_users_time = DateTime.Now;
                    //取得会议在线人数的业务（会在窗体的开头加载方法刷新会议用户列表）
                    try
                    {
                        meeting_online_users =
                            webBrowser_user_list.Document.GetElementById("online_users").
                                                 GetAttribute("value");
                        meeting_total_users =
                            webBrowser_user_list.Document.GetElementById("total_users").
                                                 GetAttribute("value");
                        // Removing the handler before adding it keeps it attached exactly once,
                        // however many times this runs.
                        linkLabel_meeting_user.Paint -= linkLabel_meeting_user_Paint;
                        linkLabel_meeting_user.Paint += linkLabel_meeting_user_Paint;
                    }
                    catch (Exception ex4)
                    {
                        check_meeting_users_flag = 1;
                    }
                }
            }
            //取得会议在线人数的业务end

            TimeSpan SinceDisposingStart = DateTime.Now - TimerNewMsgDisposingTime;
            // Re-entry guard for the tick. A pass is skipped while the previous one is still
            // marked as running, but only for 60 seconds. If a pass throws before the flag is
            // reset at the end, a new pass starts once the 60 seconds have passed.
            if (TimerNewMsgDisposingFlag == 1 && SinceDisposingStart.TotalSeconds < 60)
            {
            }
            else
            {
                TimerNewMsgDisposingTime = DateTime.Now;
                TimerNewMsgDisposingFlag = 1;
                //1 记录最后活动时间 2 取得消息 

                #region 获得最新N条历史纪录

                if (get_10read_msg_flag == 0)
                {
                    // History is loaded only once per window. The flag is set before the request,
                    // so a failed request is not retried.
                    get_10read_msg_flag = 1;

                    string HttpURL = "";
                    string PostData = "";
                    string RecvData = "";
                    // If no record carries "$:$", this default end marker is appended instead.
                    string get_history_msg_end_mark = "----- 无历史对话信息 -----";
                    HttpURL = "http://" + Data.MISIP +
                              "/mis/pc_desk/get_10read_meeting_content.aspx?maxid=&meeting_id=" +
                              txt_meeting_id.Text.ToString() + "&tokenusername=" + Data.UserName +
                              "&hardware=" + Data.CPUSerialNumber;
                    PostData = "";
                    try
                    {
                        RecvData = Data.HttpGet(HttpURL, PostData);
                        RecvData = HttpUtility.UrlDecode(RecvData, Encoding.UTF8);
                        RecvData = Data.Ntext2Html(RecvData);
                    }
                    catch (Exception e2)
                    {
                        MessageBox.Show("错误：" + e2.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // Response format: records are separated by "$|$" and fields by "$:$". Field
                    // [0] holds name, nickname and card id joined by "$-$", [1] the time, [2] the
                    // content and [3] the message id. A record without "$:$" is skipped.
                    if (RecvData.IndexOf("$|$") > -1)
                    {
                        string[] messages = RecvData.Split(new string[]
                                                          {
                                                              "$|$"
                                                          }, StringSplitOptions.None);
                        string LastestID = "";
                        int FromHistoryMsgCount = 0;
                        foreach (string everyonemessage in messages)
                        {

                            if (everyonemessage.IndexOf("$:$") > -1)
                            {
                                FromHistoryMsgCount++;
                                get_history_msg_end_mark = "----- 以上为历史对话信息 -----";
                                string[] message2 = everyonemessage.Split(new string[]
                                                                          {
                                                                              "$:$"
                                                                          }, StringSplitOptions.None);

                                string[] s1 = message2[0].Split(new string[]
                                                                {
                                                                    "$-$"
                                                                }, StringSplitOptions.None);
                                string receivename = s1[0];
                                string receivenickname = s1[1];
                                string card_id = s1[2];
                                string align = "left";
                                if (s1[0] == Data.UserName)
                                {
                                    align = "right";
                                }
                                // History rows take decreasing ids from show_min_table_id, while
                                // new rows take increasing ids from show_max_table_id, so the two
                                // ranges never collide.
                                show_min_table_id--;

                                try
                                {
                                    webBrowser_show_msg.Document.GetElementById("msg_list").
                                                        InnerHtml +=
                                        Data.get_format_msg(receivename, receivenickname,
                                                            Convert.ToDateTime(message2[1]),
                                                            card_id, Data.Ntext2Html(message2[2]),
                                                            align, show_min_table_id, message2[3],
                                                            "meeting");
                                }
                                catch (Exception ex1)
                                {
                                }

                                // Only the first record's id is kept. The "more history" button
                                // passes it back to the page to ask for older messages.
                                if (LastestID == "")
                                {
                                    LastestID = message2[3].ToString();
                                }
                            }
                        }
                        //显示加载更多按钮
                        if ((LastestID != "") && (FromHistoryMsgCount == 10))
                        {
                            show_min_table_id--;
                            string sendContentBody = "<table id=\"" + show_min_table_id +
                                                     "\" style=\"margin-top:6px;clear:both;\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" align=\"center\" width=\"99%\" " +
                                                     "onclick=\"this.style.display='none';cmd('showhistorymeeting|" +
                                                     LastestID + "||||');\"><tr height=\"20\">" +
                                                     "<td align=\"center\"><div style=\"width:65%;font-size:12px;background-color:#DEDEDE;padding:3px;border-radius:6px;color:blue;cursor:pointer;\" align=\"center\">查看更多历史对话信息</div></td></tr></table>";
                            try
                            {
                                webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml =
                                    sendContentBody +
                                    webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml;
                            }
                            catch (Exception ex1)
                            {
                            }
                        }
                        else
                        {
                            //显示加载已经是最后一条历史记录提示
                            try
                            {
                                webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml =
                                    Data.get_alert_msg("无更多历史对话信息", 0, 0) +
                                    webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml;
                            }
                            catch (Exception ex1)
                            {
                            }
                        }
                        //显示加载更多按钮结束
                    }
                    try
                    {
                        webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml +=
                            Data.get_alert_msg(get_history_msg_end_mark, 0, 0);
                        execute_webBrowser_show_msg_JS("msg2end();del_table(" +
                                                       show_max_table_id.ToString() + ");");
                        // Focus returns false when the form cannot take focus, so the taskbar
                        // entry is flashed instead.
                        if (!this.Focus())
                        {
                            FlashWindow(this.Handle, true);
                        }
                    }
                    catch (Exception ex1)
                    {
                    }
                }

                #endregion


                // The flash request set by flash_window_start is carried out here on the timer,
                // then cleared.
                if (WindowFlashFlag == "1")
                {
                    WindowFlashFlag = "0";
                    try
                    {
                        FlashWindow(this.Handle, true);
                    }
                    catch (Exception ex)
                    {
                    }
                }

                // rtbRecv and txt_send_file_msg act as hand-off buffers. Their text is moved into
                // the message list and cleared, so each message is shown once.
                if (rtbRecv.Text.ToString() != "")
                {
                    string MyMsg = rtbRecv.Text.ToString();
                    rtbRecv.Text = "";
                    try
                    {
                        webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml += MyMsg;
                        execute_webBrowser_show_msg_JS("msg2end();");
                    }
                    catch (Exception ex1)
                    {
                    }
                }


                if (txt_send_file_msg.Text.ToString() != "")
                {
                    string MyMsg = txt_send_file_msg.Text.ToString();
                    txt_send_file_msg.Text = "";
                    try
                    {
                        webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml += MyMsg;
                        execute_webBrowser_show_msg_JS("msg2end();");
                    }
                    catch (Exception ex1)
                    {
                    }
                }

                TimeSpan SinceLastOnline = DateTime.Now - Data.LastRecieveOnlineTime;
                TimeSpan SinceLastGetNewmsg = DateTime.Now - last_get_newmsg;

                // Unread messages are fetched in three cases: the last online signal and the last
                // fetch are both more than 60 seconds old, or this meeting id appears in
                // NewMeetingReceiveID, or a fetch was forced.
                if ((SinceLastOnline.TotalSeconds > 60 &&
                     SinceLastGetNewmsg.TotalSeconds > 60) ||
                    (Data.NewMeetingReceiveID.IndexOf(
                                                      "," + txt_meeting_id.Text.ToString() + ",") >
                     -1) || force_read_msg_flag == 1)
                {
                    force_read_msg_flag = 0;
                    last_get_newmsg = DateTime.Now;
                    // Ids in the list are wrapped in commas so that one id cannot match part of
                    // another. Replacing ",id," with "," keeps the list delimited, e.g. ",5,7,"
                    // becomes ",7," after removing 5.
                    Data.NewMeetingReceiveID = Data.NewMeetingReceiveID.Replace(
                                                                                "," +
                                                                                txt_meeting_id.Text.
                                                                                     ToString() + ",",
                                                                                ",");

                    string HttpURL = "";
                    string PostData = "";
                    string RecvData = "";
                    HttpURL = "http://" + Data.MISIP +
                              "/mis/pc_desk/get_unread_meeting_content.aspx?meeting_id=" +
                              txt_meeting_id.Text.ToString() + "&tokenusername=" + Data.UserName +
                              "&hardware=" + Data.CPUSerialNumber;
                    PostData = "";
                    try
                    {
                        RecvData = Data.HttpGet(HttpURL, PostData);
                        RecvData = HttpUtility.UrlDecode(RecvData, Encoding.UTF8);
                        RecvData = Data.Ntext2Html(RecvData);
                    }
                    catch (Exception e2)
                    {
                        MessageBox.Show("错误：" + e2.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    if (RecvData.IndexOf("$|$") > -1)
                    {
                        //如果是最原始对话窗体，才激活到交谈子窗口
                        if (tabControl_main.SelectedTab.Text.ToString() != "交谈")
                        {
                            tabControl_main.SelectedTab = tabControl_main.TabPages[0];
                        }
                        string autoRefreshTag = "0";
                        string[] messages = RecvData.Split(new string[]
                                                          {
                                                              "$|$"
                                                          }, StringSplitOptions.None);
                        foreach (string everyonemessage in messages)
                        {
                            // A record that is exactly "1" forces another fetch on the next pass,
                            // so a batch can be followed up without waiting 60 seconds.
                            if (everyonemessage == "1")
                            {
                                autoRefreshTag = "1";
                            }

                            if (everyonemessage.IndexOf("$:$") > -1)
                            {
                                string[] message2 = everyonemessage.Split(new string[]
                                                                          {
                                                                              "$:$"
                                                                          }, StringSplitOptions.None);

                                string[] s1 = message2[0].Split(new string[]
                                                                {
                                                                    "$-$"
                                                                }, StringSplitOptions.None);
                                string receivename = s1[0];
                                string receivenickname = s1[1];
                                string card_id = s1[2];
                                string align = "left";
                                if (s1[0] == Data.UserName)
                                {
                                    align = "right";
                                }
                                show_max_table_id++;

                                try
                                {
                                    webBrowser_show_msg.Document.GetElementById("msg_list").
                                                        InnerHtml +=
                                        (Data.get_format_msg(receivename, receivenickname,
                                                             Convert.ToDateTime(message2[1]),
                                                             card_id,
                                                             Data.Ntext2Html(message2[2]), align,
                                                             show_max_table_id, message2[3], "meeting"));
                                }
                                catch (Exception ex1)
                                {
                                }
                            }
                        }

                        try
                        {
                            execute_webBrowser_show_msg_JS(
                                                           "msg2end();del_table(" +
                                                           show_max_table_id.ToString() + ");");
                            if (!this.Focus())
                            {
                                FlashWindow(this.Handle, true);
                            }
                            webBrowser_send_msg.Document.GetElementById("msg_input").Focus();
                        }
                        catch (Exception ex5)
                        {
                        }
                        //强制刷新规则
                        if (autoRefreshTag == "1")
                        {
                            force_read_msg_flag = 1;
                        }
                        //强制刷新规则结束
                    }
                }

                // Clearing this flag lets the next tick run a full pass. It is not reached if an
                // exception escapes the block above, and then the 60-second limit in the guard
                // takes over.
                TimerNewMsgDisposingFlag = 0;
            }
        }

        //这个方法是通知 窗体闪烁 的
        public void flash_window_start(string str)
        {
            // Only raises the flag. The timer tick does the flashing, and the argument is not
            // used.
            WindowFlashFlag = "1";
        }

        private void btn_show_all_msg_log_Click(object sender, EventArgs e)
        {
            //检查窗体是否已经打开的
            bool is_open_flag = false;
            // One log window per meeting, found by the form Name "chatlog2" plus the id. An open
            // one is shown and brought to the front instead of opening another.
            foreach (Form MyForms in Application.OpenForms)
            {
                if (MyForms.Name == "chatlog2" + txt_meeting_id.Text.ToString())
                {
                    MyForms.Visible = true;
                    MyForms.Activate();
                    is_open_flag = true;
                    break;
                }
            }
            if (!is_open_flag)
            {
                FormCompanyInfo MyForm = new FormCompanyInfo();
                MyForm.Name = "chatlog2" + txt_meeting_id.Text.ToString();
                MyForm.Text = this.Text.ToString() + "交流记录";
                MyForm.webBrowser1.ScrollBarsEnabled = true;
                MyForm.webBrowser1.Navigate("http://" + Data.MISIP +
                                            "/mis/pc_desk/local_msgcontrol.asp?pc=yes&lookfor=yes&msg_sort=多人会议&contact_user=" +
                                            txt_meeting_id.Text.ToString() + "&username=" + Data.UserName +
                                            "&TokenKey=" + Data.TokenKey(""));
                MyForm.Show();
            }
        }

        #region 群工具

        private void btn_more_tool_Click(object sender, EventArgs e)
        {
            // Host-only items are shown for the host, who cannot leave. Others see only "leave".
            // State "4" shows the enable item instead of the disable item.
            if (Data.UserName == txt_meeting_mainer.Text.ToString())
            {
                更换群图标ToolStripMenuItem.Visible = true;
                退出本群ToolStripMenuItem.Visible = false;
                转让本群ToolStripMenuItem.Visible = true;
                if (txt_meeting_state.Text.ToString() == "4")
                {
                    启用本群ToolStripMenuItem.Visible = true;
                    停用本群ToolStripMenuItem.Visible = false;
                }
                else
                {
                    启用本群ToolStripMenuItem.Visible = false;
                    停用本群ToolStripMenuItem.Visible = true;
                }
                解散本群ToolStripMenuItem.Visible = true;
            }
            else
            {
                更换群图标ToolStripMenuItem.Visible = false;
                退出本群ToolStripMenuItem.Visible = true;
                转让本群ToolStripMenuItem.Visible = false;
                启用本群ToolStripMenuItem.Visible = false;
                停用本群ToolStripMenuItem.Visible = false;
                解散本群ToolStripMenuItem.Visible = false;
            }
            // The menu is placed from the form's Left/Top plus the button's offsets within the
            // form.
            Menu_more.Show(Left + btn_more_tool.Left, Top + btn_more_tool.Bottom);
        }

        private void 更换群图标ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormHeadPictrue MyForm = new FormHeadPictrue();
            MyForm.Tag = txt_meeting_id.Text;
            MyForm.Text = this.Text + " - 图标更换";
            DialogResult dr2 = MyForm.ShowDialog();
            if (dr2 == DialogResult.OK)
            {
                try
                {
                    // Reloads the meeting picture after a change. If that fails, the server's
                    // default "_meet.jpg" is loaded instead.
                    pictureBox_user_head.Image =
                        Image.FromStream(
                                         System.Net.WebRequest.Create("http://" + Data.MISIP +
                                                                      "/Files/user_pic/" +
                                                                      txt_meeting_id.Text.ToString() +
                                                                      "_meet.jpg")
                                              .GetResponse().
                                              GetResponseStream());
                }
                catch (Exception ex)
                {
                    pictureBox_user_head.Image =
                        Image.FromStream(
                                         System.Net.WebRequest.Create("http://" + Data.MISIP +
                                                                      "/Files/user_pic/" + "_meet.jpg")
                                              .GetResponse().GetResponseStream());
                }
                // The picture is scaled to 32x32 to build the window icon.
                Size MySize = new Size(32, 32);
                using (Bitmap source = new Bitmap(pictureBox_user_head.Image))
                {
                    using (Bitmap bmp = new Bitmap(source, MySize))
                    {
                        using (Icon icon = Icon.FromHandle(bmp.GetHicon()))
                        {
                            Icon = icon; //Form.Icon属性所对应的对象肯定是Icon类型。
                        }
                    }
                }
            }
        }

        private void 查看修改群资料ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormCompanyInfo MyForm = new FormCompanyInfo();
            MyForm.webBrowser1.Navigate("http://" + Data.MISIP +
                                        "/mis/message/onlinemeeting_info_edit.asp?from=pc&meeting_id=" +
                                        txt_meeting_id.Text.ToString() + "&tokenusername=" +
                                        Data.UserName + "&tokenkey=" + Data.TokenKey(""));
            MyForm.Location = new Point(Left + 10, Top + 50);
            MyForm.Tag = txt_meeting_id.Text;
            MyForm.Name = "Meeting_info_maintain";
            MyForm.Text = "群会议信息维护";
            MyForm.Width = 400;
            MyForm.Height = 300;
            MyForm.ShowDialog();
            // Forms shown with ShowDialog are not disposed when closed, so this form is disposed
            // by hand.
            MyForm.Dispose();
            // After an edit by the host, the member names are reloaded and an unread fetch is
            // forced on the next pass.
            if (txt_meeting_mainer.Text.ToString() == Data.UserName)
            {
                get_meeting_username(null);
                force_read_msg_flag = 1;
            }
        }

        #endregion
    }
}
