/*
 * Handles the group meeting window's menu actions, drag-and-drop file queueing, link pop-ups, the
 * member list page and the message editor toolbar. The quit, stop, enable and dismiss actions each
 * confirm with the user, send a GET to save_meeting_action.aspx through Data.HttpGet with a
 * different act_flag, and treat only the reply "save_error" as failure. The embedded pages and
 * this form talk through DOM elements. The member list page reports clicks by filling the hidden
 * fields cmdTag and cmdGetTag. The form drives the editor page by appending script elements that
 * call the page's insertHtml, setFontStyle and FormatText functions. ReadObject pairs a network
 * stream with a fixed-size byte buffer.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using CCWin;
using System.IO;
using System.Management;
using System.Net.Cache;
using System.Web;
using System.Net.Mail;
using System.Net.Sockets;
using AxWMPLib;
using System.IO.Ports;

namespace SYBELOR

{
   public partial class FormMeeting : BaseForm
   {
        /// <summary>
        /// Static, so it is read once when the class is initialized and shared by every FormMeeting
        /// instance.
        /// </summary>
        private static string exePath = Application.StartupPath;//获取主执行目录，不加\

        public delegate void Form2Handle(string s);


        //退出本群
        private void 退出本群ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Leaving the group happens only if the user presses OK; Cancel leaves the window
            // untouched.
            DialogResult result1 = MessageBox.Show("您确定要彻底退出本群会议吗？", "确认退出", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (result1 == DialogResult.OK)
            {
                string sRecvLine="";
                // The current user appears both as tokenusername and act_username, so the server
                // removes the caller from the meeting whose id is in txt_meeting_id.
                string url = "http://" + Data.MISIP + "/mis/pc_desk/save_meeting_action.aspx?tokenusername=" + Data.UserName + "&" +
                          "hardware=" + Data.CPUSerialNumber + "&" +
                          "act_flag=del_user&act_username=" + Data.UserName + "&meeting_id=" + this.txt_meeting_id.Text.ToString() + "";
                // A network exception shows the error and returns, so the window stays open and
                // nothing else changes.
                try
                { 
                    sRecvLine = Data.HttpGet(url,"");
                }
                catch(Exception Err)
                {
                    MessageBox.Show("操作错误：" + Err.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Any reply other than exactly "save_error", including an empty string, counts as
                // success and closes the window.
                if (sRecvLine == "save_error")
                {
                    MessageBox.Show("操作错误：保存失败。", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("操作成功。", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                }
            }

           
        }

        //查看群资料
        private void pictureBox_user_head_Click(object sender, EventArgs e)
        {
            // Opens the meeting info page in a modal FormCompanyInfo, authenticated with the user
            // name and Data.TokenKey("").
            FormCompanyInfo f = new FormCompanyInfo();
            f.webBrowser1.Navigate("http://" + Data.MISIP + "/mis/message/onlinemeeting_show.asp?from=pc&meeting_id=" + this.txt_meeting_id.Text.ToString() + "&tokenusername=" + Data.UserName + "&tokenkey=" + Data.TokenKey(""));
            // Placed 10 px right of and 50 px below this window's top-left corner.
            f.Location = new System.Drawing.Point(this.Left + 10, this.Top + 50);//窗口在坐标范围内显示
            f.Tag = this.txt_meeting_id.Text;
            f.Name = "Meeting_info_maintain";
            f.Text = "群会议信息维护";
            f.Width = 400; f.Height = 300;
            // ShowDialog blocks until the info window closes, so the dispose and the member reload
            // below run only after the user finishes editing.
            f.ShowDialog();
            f.Dispose();

            // Only the meeting creator can have changed the member list there. In that case the
            // members are reloaded and force_read_msg_flag is set to 1.
            if (this.txt_meeting_mainer.Text.ToString() == Data.UserName)//如果创建者是本人，则重新读取群会议成员
            {
                this.get_meeting_username(null);
                force_read_msg_flag = 1;
            }
        }

 

        //接收拖拽过来的文件
        private void FormMeeting_DragDrop(object sender, DragEventArgs e)
        {
            // Only file drops are handled; other dragged data is ignored.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // btn_server_Click runs before any file is queued, with the drag event passed as
                // its EventArgs.
                this.btn_server_Click(sender, e);
                string[] FilePath = (string[])e.Data.GetData(DataFormats.FileDrop);
                 
                // The return value of add_offline_file is ignored, so directories and files with
                // disallowed extensions are dropped silently.
                foreach (string filepath in FilePath)
                {
                    add_offline_file(filepath);
                }
                 
                // With ChatWindowAutoSendFile set to "1", the queued files are sent at once, and
                // the send handler gets null for both sender and args.
                if (Data.ChatWindowAutoSendFile == "1")
                {
                    this.btn_send_server_file_Click(null, null);
                }


            }
        }

        //把允许发送的文件加入发送队列
        private bool add_offline_file(string filepath)
        {
            // Adds a checked row to LV_offline_send_file and returns true, or returns false and
            // adds nothing when the path is a directory or its extension is not allowed.
            System.IO.FileInfo mfile = new System.IO.FileInfo(filepath);
            // The lowercased extension must be one of the comma-separated entries of
            // UploadFileExt, as in the chat window.
            string file_ext = mfile.Extension.TrimStart('.').ToLower();
            // Both sides are wrapped in commas so only whole entries match. For example, with
            // UploadFileExt "docx,pdf", a ".doc" file searches for ",doc," in ",docx,pdf," and is
            // rejected.
            if ((mfile.Attributes & FileAttributes.Directory) == 0 && ("," + Data.UploadFileExt + ",").IndexOf("," + file_ext + ",") > -1)
            {
                ListViewItem lvi = this.LV_offline_send_file.Items.Add(mfile.Name);

                // The size uses integer division, so it is truncated. 1,572,864 bytes gives 1 MB,
                // 2,047 bytes gives 1 KB and 500 bytes gives "500B".
                if (mfile.Length / 1024 / 1024 > 0)
                {
                    lvi.SubItems.Add((mfile.Length / 1024 / 1024).ToString() + "MB");
                }
                else if (mfile.Length / 1024 > 0)
                {
                    lvi.SubItems.Add((mfile.Length / 1024).ToString() + "KB");
                }
                else
                    lvi.SubItems.Add((mfile.Length).ToString() + "B");
                // The third column holds the status text. The Tag keeps the full path, because the
                // row shows only the file name.
                lvi.SubItems.Add("待发送");
                lvi.Tag = mfile.FullName;
                lvi.Checked = true;
                return true;
            }
            return false;
        }

        //拖拽进入前的效果
        private void FormMeeting_DragEnter(object sender, DragEventArgs e)
        {
            // Without setting Effect here, WinForms refuses the drop and FormMeeting_DragDrop
            // never fires.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))//如果拖拽对象为文件
            {
                e.Effect = DragDropEffects.All;//允许拖放
            }
        }
  

        //拦截新窗口，按链接类型打开
        private void webBrowser_show_msg_NewWindow(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // CancelEventArgs carries no URL, so the link target is taken from the browser's
            // status text at the moment the new window is requested.
            string old_url = ((WebBrowser)sender).StatusText;
            // The comparison is true only when old_url is empty or null, because null + "CS" is
            // also "CS". Such pop-ups are simply cancelled.
            if (old_url + "CS" == "CS")
            {
                e.Cancel = true;
            }
            else
            {
                // Only the last three characters decide the branch, and the checks below are
                // substring searches. For example, "x.jpeg" gives "peg", which is found inside
                // "jpeg", and "x.html" gives "tml", which is found in html_ext.
                string ext = Data.Right(old_url, 3).ToLower();
                string pic_ext = "png,jpg,jpeg,bmp,gif,wmf";
                string html_ext = "htm,html,asp,jsp,php,aspx";
                // Images open in the server's picture viewer page, with the address URL-encoded as
                // a query value and the save button shown.
                if (pic_ext.IndexOf(ext) > -1)//如果是查看图片
                {
                    // The link is stored in the shared Data.WebDownlaodURL before the viewer
                    // window is created.
                    Data.WebDownlaodURL = old_url;
                    FormCompanyInfo f = new FormCompanyInfo();
                    f.Name = "SYBELOR"; f.Text = "SYBELOR - 图片查看";
                    f.Icon = SYBELOR.Properties.Resources.company_report;
                    string url = "http://" + Data.MISIP + "/mis/pc_desk/picview.asp?pic_url=" + Data.UrlEncode(old_url);
                    f.webBrowser1.ScrollBarsEnabled = true;
                    f.webBrowser1.Navigate(url);
                    f.Width = 640; f.Height = 480;
                    f.btn_save_pic.Visible = true;
                    f.Show();
                    // The window is centred in the primary screen's working area after Show. For a
                    // 1920x1040 area and a 640x480 window, the corner is at (640, 280).
                    f.Location = new System.Drawing.Point((System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - f.Width) / 2, (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - f.Height) / 2);//窗口居中显示
                }
                else if (Data.UploadFileExt.IndexOf(ext) > -1 && html_ext.IndexOf(ext) < 0)//可下载的除htm外。
                {
                    // Extensions in UploadFileExt that are not page types go to FormWebDownload,
                    // again with the link left in Data.WebDownlaodURL.
                    Data.WebDownlaodURL = old_url;
                    FormWebDownload f = new FormWebDownload();
                    f.Show();
                }
                else
                {
                    // Any other link, such as a web page, opens directly in a plain 640x480
                    // browser window.
                    FormCompanyInfo f = new FormCompanyInfo();
                    f.Name = "SYBELOR"; f.Text = "SYBELOR";
                    f.Icon = SYBELOR.Properties.Resources.cs_ico;
                    f.Width = 640; f.Height = 480;

                    f.Show();
                    f.webBrowser1.ScrollBarsEnabled = true;
                    f.webBrowser1.Navigate(old_url);
                    f.Location = new System.Drawing.Point((System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - f.Width) / 2, (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - f.Height) / 2);//窗口居中显示

                }
                // Every non-empty link ends here, so the embedded browser never opens its own
                // window.
                e.Cancel = true;

            }


        }
 

        /// <summary>
        /// Hooks the member list page's hidden cmdTag element so that its clicks reach
        /// cmd_user_list_Click.
        /// </summary>
        private void webBrowser_user_list_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            HtmlElement MyButton = webBrowser_user_list.Document.GetElementById("cmdTag");

            // If the page has no cmdTag element, MyButton is null, and the resulting exception is
            // swallowed, leaving no handler attached.
            try
            {
                MyButton.Click += new HtmlElementEventHandler(cmd_user_list_Click);
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// Draws the member count in several colours by painting ever shorter prefixes of the same
        /// text at the same point, each covering the one before.
        /// </summary>
        private void linkLabel_meeting_user_Paint(object sender, PaintEventArgs e)
        {
            // The two counts are strings; their Length values are used below to cut the prefixes.
            this.linkLabel_meeting_user.Text = "群会议成员("+this.meeting_online_users + "/"+this.meeting_total_users + ")";
            string str = this.linkLabel_meeting_user.Text;
            int len = str.Length;
            // With online "3" and total "12", the text "群会议成员(3/12)" has 11 characters. title
            // keeps 10 of them, str2 keeps 8 ("群会议成员(3/"), str3 keeps 7 and str4 keeps 6
            // ("群会议成员(").
            string title = str.Substring(0, len - 1);

            string str2 = str.Substring(0, len - 1 - this.meeting_total_users.Length);

            string str3 = str.Substring(0, len - 2 - this.meeting_total_users.Length);

            string str4 = str.Substring(0, len - 2 - this.meeting_total_users.Length - this.meeting_online_users.Length);


            
            // All five draws start at the padding origin, so each one overwrites the start of the
            // one before.
            Point p = new System.Drawing.Point(this.linkLabel_meeting_user.Padding.Left, this.linkLabel_meeting_user.Padding.Top);
            // 绘制文本
            TextRenderer.DrawText(e.Graphics, this.linkLabel_meeting_user.Text, this.linkLabel_meeting_user.Font, p, Color.Black);

            // With the example counts, the visible result is the label and "(" in black, "3" in
            // red, "/" in black, "12" in green and ")" in black.
            TextRenderer.DrawText(e.Graphics, title, this.linkLabel_meeting_user.Font, p, Color.Green);

            TextRenderer.DrawText(e.Graphics, str2, this.linkLabel_meeting_user.Font, p, Color.Black);

            TextRenderer.DrawText(e.Graphics, str3, this.linkLabel_meeting_user.Font, p, Color.Red);

            TextRenderer.DrawText(e.Graphics, str4, this.linkLabel_meeting_user.Font, p, Color.Black);
        }

        /// <summary>
        /// Handles commands that the member list page posts: cmdTag holds the command text and
        /// cmdGetTag holds "1" while a command is waiting.
        /// </summary>
        private void cmd_user_list_Click(object sender, HtmlElementEventArgs e)
        {
            string meg_text = "";
            string getFlag = "";
            meg_text = webBrowser_user_list.Document.GetElementById("cmdTag").GetAttribute("value");
            getFlag = webBrowser_user_list.Document.GetElementById("cmdGetTag").GetAttribute("value");

            // Nothing happens unless the flag is "1" and the command is non-empty.
            if (getFlag == "1" && meg_text != "")
            {
                // Resetting the flag to "0" first means the same command is handled only once,
                // even if the click event fires again.
                webBrowser_user_list.Document.GetElementById("cmdGetTag").SetAttribute("value", "0");
                // The command must contain at least six '|'-separated fields, or the indexing
                // below throws.
                string[] meg_arr = meg_text.Split(new char[] { '|' });
                string meg_cmd = meg_arr[0];
                string show_user = meg_arr[1];
                string meeting_user = meg_arr[2];
                string user_name_ch = meg_arr[3];
                string char5 = meg_arr[4];
                string char6 = meg_arr[5];

                string user_mail1 = char5 +'|'+ char6 + "|"+ meeting_user +"|" + user_name_ch ;

                // "showinfo" opens the person-info page for show_user as a modal window.
                if (meg_cmd == "showinfo")
                {
                    FormPersonInf f = new FormPersonInf();
                    f.webBrowser_Person_Info.Navigate("http://" + Data.MISIP + "/mis/address_book/show_person_inf_mini.asp?username=" + show_user + "&tokenusername=" + Data.UserName + "&tokenkey=" + Data.TokenKey(""));
                    // ShowDialog blocks, so the location is set before the dialog is shown.
                    f.Location = new System.Drawing.Point((System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - f.Width) / 2, (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - f.Height) / 2);//窗口居中显示
                    f.ShowDialog();
                }

                else if (meg_cmd == "atmsg")
                {
                    // "atmsg" inserts a blue "@name" span into the message editor through the
                    // page's insertHtml function. The display name comes from GetName(show_user)
                    // and is escaped for both HTML and the single-quoted script string.
                    HtmlElement script;
                    script = webBrowser_send_msg.Document.CreateElement("script");
                    script.SetAttribute("type", "text/javascript");
                    script.SetAttribute("text", "insertHtml('<span style=\"color:#0080ff;\">@" + ToScriptHtmlText(this.GetName(show_user)) + "</span> ');");
                    webBrowser_send_msg.Document.Body.AppendChild(script);
 
                }

                else if (meg_cmd == "sendmsg")//发送消息或文件
                {
                    // "sendmsg" opens no window here; it only sets the shared
                    // Data.NewMsg_Chat_Alert flag and the target user.
                    Data.NewMsg_Chat_Alert = "1";
                    Data.SendMsgToUser = show_user; //发送消息的目标用户
                }
                else if (meg_cmd == "sendemail")//发送邮件
                {
                    // The form Name works as a key, so each recipient gets at most one open mail
                    // window; an existing one is shown and activated instead.
                    bool isExist = false;
                    foreach (Form fm in Application.OpenForms)
                    {
                        if (fm.Name == "sendemail2" + show_user)
                        {
                            fm.Visible = true;
                            fm.Activate();
                            isExist = true;
                            break;
                        }
                    }
                    if (!isExist)
                    {
                        FormCompanyInfo f = new FormCompanyInfo();
                        f.Name = "sendemail2" + show_user;   //发送邮件
                        f.Text = "发送新邮件"; 
                        f.webBrowser1.Navigate("http://" + Data.MISIP + "/mis/pc_desk/csharp_writemail.asp?editor_h=300&receiveuser="+show_user 
                            +"&username="+Data.UserName+"&tokenusername=" + Data.UserName + "&TokenKey=" + Data.TokenKey(""));
                        f.webBrowser1.ScrollBarsEnabled = true;
                        f.Show();
                    }
                }
                else if (meg_cmd == "showmsglog")
                {
                    // The chat-log window is keyed by the third field, meeting_user, while its
                    // title uses show_user.
                    bool isExist = false;
                    foreach (Form fm in Application.OpenForms)
                    {
                        if (fm.Name == "chatlog2" + meeting_user)
                        {
                            fm.Visible = true;
                            fm.Activate();
                            isExist = true;
                            break;
                        }
                    }
                    if (!isExist)
                    {
                        FormCompanyInfo f = new FormCompanyInfo();
                        f.Name = "chatlog2" + meeting_user;
                        f.Text = show_user + "与我的对话记录";
                        f.webBrowser1.Navigate("http://" + Data.MISIP + "/mis/pc_desk/local_msgcontrol.asp?pc=yes&lookfor=yes&msg_sort=私人对话&contact_user=" + meeting_user +"&username="+Data.UserName+"&tokenusername=" + Data.UserName + "&TokenKey=" + Data.TokenKey(""));
                        f.webBrowser1.ScrollBarsEnabled = true;
                        f.Show();
                    }
                }
            }
        }


        //将纯文本编码为 HTML，并作为单引号脚本字符串的内容
        private static string ToScriptHtmlText(string text)
        {
            // A null input becomes an empty string. The text is HTML-encoded first, then escaped
            // for a single-quoted script literal.
            string html = System.Net.WebUtility.HtmlEncode(text ?? "");
            // Backslashes are doubled first, so the backslashes added by the later replacements
            // are not doubled again. For example, a\b becomes a\\b. U+2028 and U+2029 are escaped
            // because they end lines inside script string literals.
            return html.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n")
                .Replace("\u2028", "\\u2028").Replace("\u2029", "\\u2029");
        }

        //群会议转让
        private void 转让本群ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The transfer page runs inside FormMeetingInviteUser. This window closes only when
            // that dialog returns OK.
            FormMeetingInviteUser f = new FormMeetingInviteUser();
            f.webBrowser1.Navigate("http://" + Data.MISIP + "/mis/pc_desk/csharp_meeting_mainer_change.asp?meeting_id=" + this.txt_meeting_id.Text.ToString() + "&tokenusername=" + Data.UserName + "&TokenKey=" + Data.TokenKey(""));
            f.Text = "将本群会议转让给其他人管理";

            DialogResult result1 = f.ShowDialog();
            if (result1 == DialogResult.OK)//成功进行转让
            {
                this.Close();
            }
        }

        //停用群会议
        private void 停用本群ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Stopping the meeting uses act_flag=stop_meeting and, on success, closes the window
            // like the other actions.
            DialogResult result1 = MessageBox.Show("您确定要停止使用本群会议吗？", "确认停用", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (result1 == DialogResult.OK)
            {
                string sRecvLine = "";
                string url = "http://" + Data.MISIP + "/mis/pc_desk/save_meeting_action.aspx?tokenusername=" + Data.UserName + "&" +
                          "hardware=" + Data.CPUSerialNumber + "&" +
                          "act_flag=stop_meeting&act_username=" + Data.UserName + "&meeting_id=" + this.txt_meeting_id.Text.ToString() + "";
                try
                {
                    sRecvLine = Data.HttpGet(url, "");
                }
                catch (Exception Err)
                {
                    MessageBox.Show("操作错误：" + Err.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (sRecvLine == "save_error")
                {
                    MessageBox.Show("操作错误：保存失败。", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("操作成功。", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                }
            }
        }

        //启用群会议
        private void 启用本群ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Re-enabling uses act_flag=enable_meeting. Unlike the other actions, success keeps
            // the window open.
            DialogResult result1 = MessageBox.Show("您确定要恢复使用本群会议吗？", "确认恢复", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (result1 == DialogResult.OK)
            {
                string sRecvLine = "";
                string url = "http://" + Data.MISIP + "/mis/pc_desk/save_meeting_action.aspx?tokenusername=" + Data.UserName + "&" +
                          "hardware=" + Data.CPUSerialNumber + "&" +
                          "act_flag=enable_meeting&act_username=" + Data.UserName + "&meeting_id=" + this.txt_meeting_id.Text.ToString() + "";
                try
                {
                    sRecvLine = Data.HttpGet(url, "");
                }
                catch (Exception Err)
                {
                    MessageBox.Show("操作错误：" + Err.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (sRecvLine == "save_error")
                {
                    MessageBox.Show("操作错误：保存失败。", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Because the window stays open, the state field, the send and file buttons
                    // and the input browser are all switched back on here.
                    this.txt_meeting_state.Text = "0";
                    btSend.Enabled = true;
                    btn_switch_short_key.Enabled = true;
                    btn_face_pictrue.Enabled = true;
                    btn_upload_pictrue.Enabled = true;
                    btn_upload_file.Enabled = true;
                    btn_cut_picture.Enabled = true;
                    btn_cut_pictrue_more.Enabled = true;
                    btn_send_server_file.Enabled = true;
                    btn_cancel_server_file.Enabled = true;
                    btn_add_offline_file.Enabled = true;
                    this.webBrowser_send_msg.Visible = true;
                    MessageBox.Show("操作成功。", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        //解散群会议
        private void 解散本群ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Dismissing uses act_flag=dismiss_meeting after a confirmation that warns the
            // deletion is permanent.
            DialogResult result1 = MessageBox.Show("您确定要解散本群会议吗？\n\n本操作将彻底删除所有会话记录、文件等，" +
                "并且将无法恢复，请慎重操作。", "确认解散", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (result1 == DialogResult.OK)
            {
                string sRecvLine = "";
                string url = "http://" + Data.MISIP + "/mis/pc_desk/save_meeting_action.aspx?tokenusername=" + Data.UserName + "&" +
                          "hardware=" + Data.CPUSerialNumber + "&" +
                          "act_flag=dismiss_meeting&act_username=" + Data.UserName + "&meeting_id=" + this.txt_meeting_id.Text.ToString() + "";
                try
                {
                    sRecvLine = Data.HttpGet(url, "");
                }
                catch (Exception Err)
                {
                    MessageBox.Show("操作错误：" + Err.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (sRecvLine == "save_error")
                {
                    MessageBox.Show("操作错误：保存失败。", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("操作成功。", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                }
            }
        }

        //---------- 开始消息编辑器 --------
        private void btn_font_Click(object sender, EventArgs e)
        {
            
            // Sets msg_input_flag to 1 on first use. The font family and size handlers need this
            // before they apply any style.
            if (this.msg_input_flag == 0)
            {
                this.msg_input_flag = 1;
            }

            if (this.panel_font.Visible == true)
            {
                this.panel_font.Visible = false;
            }
            else
            {
                // Toggles the font panel, placing it 32 px above the font button and aligned with
                // its left edge.
                this.panel_font.Left = this.btn_font.Left;
                this.panel_font.Top = this.btn_font.Top - 32;
                this.panel_font.Visible = true;
            }
            
        }
        private void combo_font_family_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The placeholder item "字体" is skipped. A real font is applied through the page's
            // setFontStyle function, and the panel then closes.
            if (this.combo_font_family.Text.ToString() != "字体" && this.msg_input_flag == 1)
            {
                HtmlElement script;
                script = this.webBrowser_send_msg.Document.CreateElement("script");
                script.SetAttribute("type", "text/javascript");
                script.SetAttribute("text", "setFontStyle('font-family:" + this.combo_font_family.Text.ToString() + ";');");
                webBrowser_send_msg.Document.Body.AppendChild(script);
                this.panel_font.Visible = false;
            }
        }

        private void combo_font_size_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The same rule applies to sizes, skipping the placeholder "字号".
            if (this.combo_font_size.Text.ToString() != "字号" && this.msg_input_flag == 1)
            {
                HtmlElement script;
                script = this.webBrowser_send_msg.Document.CreateElement("script");
                script.SetAttribute("type", "text/javascript");
                script.SetAttribute("text", "setFontStyle('font-size:" + this.combo_font_size.Text.ToString() + ";');");
                webBrowser_send_msg.Document.Body.AppendChild(script);
                this.panel_font.Visible = false;
            }
        }

        /// <summary>
        /// Appending a script element to the editor body runs it in the page. Each formatting
        /// button below uses this to call the page's FormatText with a command name, here
        /// removeFormat.
        /// </summary>
        private void btn_clear_html_Click(object sender, EventArgs e)
        {
            HtmlElement script;
            script = this.webBrowser_send_msg.Document.CreateElement("script");
            script.SetAttribute("type", "text/javascript");
            script.SetAttribute("text", "FormatText('removeFormat','');");
            webBrowser_send_msg.Document.Body.AppendChild(script);
            this.panel_font.Visible = false;
        }

        /// <summary>
        /// Bold, italic and underline each call FormatText with their own command name and then
        /// hide the font panel.
        /// </summary>
        private void btn_font_bold_Click(object sender, EventArgs e)
        {
            HtmlElement script;
            script = this.webBrowser_send_msg.Document.CreateElement("script");
            script.SetAttribute("type", "text/javascript");
            script.SetAttribute("text", "FormatText('bold','');");
            webBrowser_send_msg.Document.Body.AppendChild(script);
            this.panel_font.Visible = false;
        }

        private void btn_font_italic_Click(object sender, EventArgs e)
        {
            HtmlElement script;
            script = this.webBrowser_send_msg.Document.CreateElement("script");
            script.SetAttribute("type", "text/javascript");
            script.SetAttribute("text", "FormatText('italic','');");
            webBrowser_send_msg.Document.Body.AppendChild(script);
            this.panel_font.Visible = false;
        }

        private void btn_font_underline_Click(object sender, EventArgs e)
        {
            HtmlElement script;
            script = this.webBrowser_send_msg.Document.CreateElement("script");
            script.SetAttribute("type", "text/javascript");
            script.SetAttribute("text", "FormatText('underline','');");
            webBrowser_send_msg.Document.Body.AppendChild(script);
            this.panel_font.Visible = false;
        }

        private void btn_font_fgcolor_Click(object sender, EventArgs e)
        {
            ColorDialog MyDialog = new ColorDialog();
            MyDialog.CustomColors = new int[]{ 6916092, 15195440, 16107657, 1836924, 3758726, 12566463, 7526079, 7405793, 6945974, 241502, 2296476, 5130294, 3102017, 7324121, 14993507, 11730944 };  
            // Keeps the user from selecting a custom color.   
            MyDialog.AllowFullOpen = false;
            if (MyDialog.ShowDialog() == DialogResult.OK)
            {
                Color selected_color=MyDialog.Color;
                HtmlElement script;
                script = this.webBrowser_send_msg.Document.CreateElement("script");
                script.SetAttribute("type", "text/javascript");
                // ToArgb formatted as "X8" gives AARRGGBB, and the last six characters drop the
                // alpha. Pure red gives FFFF0000, which becomes "FF0000", passed without a '#'.
                script.SetAttribute("text", "FormatText('forecolor','" +Data.Right(selected_color.ToArgb().ToString("X8"),6) + "');");
                webBrowser_send_msg.Document.Body.AppendChild(script);
            }
            // The panel closes whether or not a colour was picked.
            this.panel_font.Visible = false;
        }

        private void btn_font_fbcolor_Click(object sender, EventArgs e)
        {
            ColorDialog MyDialog = new ColorDialog();
            MyDialog.CustomColors = new int[] { 6916092, 15195440, 16107657, 1836924, 3758726, 12566463, 7526079, 7405793, 6945974, 241502, 2296476, 5130294, 3102017, 7324121, 14993507, 11730944 };  
            // Keeps the user from selecting a custom color.   
            MyDialog.AllowFullOpen = false;
            if (MyDialog.ShowDialog() == DialogResult.OK)
            {
                Color selected_color = MyDialog.Color;
                HtmlElement script;
                script = this.webBrowser_send_msg.Document.CreateElement("script");
                script.SetAttribute("type", "text/javascript");
                // Same as the text colour, but with the backColor command for the highlight.
                script.SetAttribute("text", "FormatText('backColor','" + Data.Right(selected_color.ToArgb().ToString("X8"), 6) + "');");
                webBrowser_send_msg.Document.Body.AppendChild(script);
            }
            this.panel_font.Visible = false;
        }

        /// <summary>
        /// Clicking the form background closes the font panel.
        /// </summary>
        private void FormMeeting_Click(object sender, EventArgs e)
        {
            this.panel_font.Visible = false;
        }

        //---------- 结束消息编辑器 --------

        //聊天记录
        private void webBrowser_msg_history_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
        }

        //退出聊天
        private void btn_exit_Click(object sender, EventArgs e)
        {
            
            // If the editor document or its msg_input element can't be read, the window closes
            // without asking.
            string inputHtml = "";
            try
            {
                inputHtml = webBrowser_send_msg.Document.GetElementById("msg_input").InnerHtml.ToString();
            }
            catch (Exception)
            {
                this.Close();
                return;
            }

            // Tags are stripped from the lowercased HTML, and plain spaces, "&nbsp;", "<br>" and
            // full-width spaces are removed.
            string inputHtmlLower = inputHtml.ToLower();
            string inputText = Data.ClearHtml(inputHtmlLower);
            inputText = inputText.Replace(" ", "");
            inputText = inputText.Replace("&nbsp;", "");
            inputText = inputText.Replace("<br>", "");
            inputText = inputText.Replace("　", "");
            // The message counts as empty only when no text remains and the HTML contains no
            // "img". Then the window closes silently; otherwise the user must confirm losing the
            // unsent content.
            if (inputText == "" && inputHtmlLower.IndexOf("img") == -1)
            {
                this.Close();
            }
            else
            {
                DialogResult result = MessageBox.Show("对话框中的内容还未发送，您确定要退出本对话框吗？", "确认退出", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (result == DialogResult.OK) // 如果点击“确定”按钮
                {
                    this.Close();
                }  
            }
            
        }


    }
    //创建一个ReadObject类用于作为目标调用无参数方法的Thread对象的参数
    internal class ReadObject
    {
        /// <summary>
        /// Holds a network stream and a read buffer of buffsize bytes, allocated once in the
        /// constructor, so a reading thread gets both in one object.
        /// </summary>
        public System.Net.Sockets.NetworkStream netStream;
        public byte[] bytes;
        public ReadObject(System.Net.Sockets.NetworkStream NS, int buffsize)
        {
            netStream = NS;
            bytes = new byte[buffsize];
        }
    }


}
