/*
 * Runs the meeting chat window's buttons and embedded pages. It switches three tab pages and
 * restyles their buttons, and it toggles a 240-pixel side strip that loads the meeting's user list
 * and message history. Pictures from files, the face popup or a screen capture are uploaded to the
 * server, then shown in the editor by appending a script that calls the page's insertHtml.
 * DocumentCompleted handlers hook key and click events in the pages, and cmd_Click must be hooked
 * before it can run. The message page sends commands through the hidden cmdTag and cmdGetTag
 * elements, and cmd_Click dispatches them, paging older history with show_min_table_id and
 * show_max_table_id.
 */
using CCWin;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Web;
using System.Windows.Forms;
using Microsoft.Win32;
using SCREEN_CAPTURE;

namespace SYBELOR
{
    /// <summary>
    /// 群组聊天表单
    /// </summary>
    public partial class FormMeeting : BaseForm
    {
        
        #region 按钮控制
        /// <summary>
        /// Opens the write-mail page on tab page 2. The page is loaded only on the first click,
        /// then the tab is selected and the buttons are restyled.
        /// </summary>
        private void btn_send_email_Click(object sender, EventArgs e)
        {
            //如果写邮件窗口没有打开，则打开之
            if (OpenEmailSendFlag == 0)
            {
                // The flag is raised before navigating, so later clicks skip the reload and a
                // half-written mail survives tab switches; nothing here sets it back to 0.
                OpenEmailSendFlag = 1;
                // Recipients come from txt_sendto_username, which GetName treats as an
                // '@'-separated list of user names.
                this.webBrowser_send_email.Navigate("http://" + Data.MISIP + "/mis/pc_desk/csharp_writemail.asp?receiveuser=" + txt_sendto_username.Text.ToString() + "&username=" + Data.UserName + "&tokenusername=" + Data.UserName + "&TokenKey=" + Data.TokenKey(""));
            }
            // Styling rule shared with btn_chat_Click: the selected page's button gets a White
            // base and the frame image, and the other two get Gainsboro and no image. The restyle
            // runs only when the tab actually changes.
            if (tabControl_main.SelectedTab != tabControl_main.TabPages[2])
            {
                tabControl_main.SelectedTab = tabControl_main.TabPages[2];
                btn_chat.BaseColor = Color.Gainsboro;
                btn_server.BaseColor = Color.Gainsboro;
                btn_send_email.BaseColor = Color.White;
                btn_chat.NormlBack = null;
                btn_server.NormlBack = null;
                btn_send_email.NormlBack = Properties.Resources.frameBorderEffect_state85_36;
            }
        }
        /// <summary>
        /// Selects tab page 0 (chat) with the same styling rule. btn_upload_pictrue_Click also
        /// calls it, so pictures are inserted while the chat page is visible.
        /// </summary>
        private void btn_chat_Click(object sender, EventArgs e)
        {
            if (tabControl_main.SelectedTab != tabControl_main.TabPages[0])
            {
                tabControl_main.SelectedTab = tabControl_main.TabPages[0];
                btn_chat.BaseColor = Color.White ;
                btn_server.BaseColor = Color.Gainsboro;
                btn_send_email.BaseColor = Color.Gainsboro;
                btn_chat.NormlBack = Properties.Resources.frameBorderEffect_state85_36;
                btn_server.NormlBack = null;
                btn_send_email.NormlBack = null;
            }
        }
        /// <summary>
        /// 拉伸消息记录界面
        /// </summary>

        private void btn_show_msg_log_more_Click(object sender, EventArgs e)
        {
            // Shares the single toggle, so both buttons always flip the same state.
            btn_show_msg_log_Click(sender,e);
        }
        /// <summary>
        /// Toggles extend_window_staus between 0 and 1 and copies it into
        /// Data.ChatWindowShowMsgHistory. Opening shrinks the main controls by 240 pixels and shows
        /// panel_recieve_files in the freed strip; closing restores them. Example with Width 800:
        /// tabControl_main is 784 wide when closed and 544 when open, and the panel sits at Left
        /// 557, Top 62.
        /// </summary>
        private void btn_show_msg_log_Click(object sender, EventArgs e)
        {
            if (extend_window_staus == 1)
            {
                Data.ChatWindowShowMsgHistory = 0;
                extend_window_staus = 0;

                // Right-side controls are placed from the form's current width. Each offset here
                // must equal the matching one in the open branch minus 240, so change both
                // branches together.
                tabControl_main.Width = this.Width - 16;
                panel_send_msg_input.Width = this.Width - 16;
                btn_refresh.Left = this.Width - 56;
                btn_show_msg_log_more.Left = this.Width - 33;
                btn_show_msg_log.Left = this.Width - 84;
                label_shortcut_tips.Left = this.Width - 235;
                btSend.Left = this.Width - 89;
                btn_switch_short_key.Left = this.Width - 27;
                panel_recieve_files.Visible = false;
                // Clearing check_meeting_users_flag pairs with setting it, and stamping
                // check_meeting_users_time, when the strip opens.
                check_meeting_users_flag = 0;
            }
            else
            {
                Data.ChatWindowShowMsgHistory = 1;
                extend_window_staus = 1;

                tabControl_main.Width = this.Width - 16 - 240;
                panel_send_msg_input.Width = this.Width - 16 - 240;
                btn_refresh.Left = this.Width - 56 - 240;
                btn_show_msg_log_more.Left = this.Width - 33 - 240;
                btn_show_msg_log.Left = this.Width - 84 - 240;
                label_shortcut_tips.Left = this.Width - 235 - 240;
                btSend.Left = this.Width - 89 - 240;
                btn_switch_short_key.Left = this.Width - 27 - 240;
                panel_recieve_files.Visible = true;
                panel_recieve_files.Left = this.Width - 243;
                panel_recieve_files.Top = 62;
                check_meeting_users_flag = 1;
                // The flag and the moment it was raised are stored together, in the same step that
                // requests the user list below.
                check_meeting_users_time = DateTime.Now;
                // Both side browsers reload on every opening: one with the meeting's members and
                // one with the history for msg_sort 多人会议 and this meeting id.
                this.webBrowser_user_list.Navigate("http://" + Data.MISIP + "/mis/pc_desk/csharp_meeting_user_list.asp?meeting_id=" + txt_meeting_id.Text.ToString() + "&tokenusername=" + Data.UserName + "&TokenKey=" + Data.TokenKey(""));
                this.webBrowser_msg_history.Navigate("http://" + Data.MISIP + "/mis/pc_desk/csharp_msgcontrol.asp?pc=yes&lookfor=yes&msg_sort=多人会议&contact_user=" + txt_meeting_id.Text.ToString() + "&username=" + Data.UserName + "&tokenusername=" + Data.UserName + "&TokenKey=" + Data.TokenKey(""));
            }
        }
        /// <summary>
        /// 强制读取新消息
        /// </summary>
        private void btn_refresh_Click(object sender, EventArgs e)
        {
            // Only raises force_read_msg_flag; this handler makes no request itself.
            force_read_msg_flag = 1;
        }

        /// <summary>
        /// 上传图片
        /// </summary>
        private void btn_upload_pictrue_Click(object sender, EventArgs e)
        {
            panel_font.Visible = false;
            // Switching to the chat page first makes sure the inserted images land in the visible
            // editor.
            btn_chat_Click(sender, e);
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Multiselect = true;
            dialog.Title = "请选择图片文件";
            dialog.Filter = "图片文件(*.gif;*.jpg;*.jpeg;*.png;*.bmp)|*.gif;*.jpg;*.jpeg;*.png;*.bmp|GIF(*.gif)|*.gif|JPEG(*.jpg)|*.jpg|PNG(*.png)|*.png|位图(*.bmp)|*.bmp";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string[] localFilePath = dialog.FileNames; //可以同时选择多个文件
                string filepath;
                string serverfilepath;
                // i counts every selected path, so several files uploaded within the same second
                // still get distinct server names.
                int i = 0; 

                foreach (string fileLocalPath in localFilePath) //遍历选中的文件名，并添加到列表中去
                {
                    i++;
                    FileInfo fileInfo = new FileInfo(fileLocalPath);
                    if ((fileInfo.Attributes & FileAttributes.Directory) == 0)
                    {
                        filepath = fileInfo.FullName;
                        if (System.IO.File.Exists(filepath))
                        {
                            // The server name is "captrue", the timestamp to the second, the
                            // counter and the last four characters from Data.Right. For "x.png" as
                            // the third selected file, the suffix is "3.png".
                            serverfilepath = "captrue" + DateTime.Now.ToString("yyyyMMddHHmmss") + i.ToString() + Data.Right(filepath, 4);
                            // The upload path \webfile\<user>\temp\<name> and the img src
                            // /files/webfile/<user>/temp/<name> must stay in step, or the inserted
                            // image won't resolve.
                            this.Upload_Request("http://" + Data.MISIP + "/mis/app_callback/receive_file.aspx", filepath, Data.UrlEncode(@"\webfile\" + Data.UserName + @"\temp\" + serverfilepath), progressBar_send_server_file, "0","picture");
                            // HTML is inserted by appending a script element that calls
                            // insertHtml, so the editor page must define that function.
                            HtmlElement script = webBrowser_send_msg.Document.CreateElement("script");
                            script.SetAttribute("type", "text/javascript");
                            script.SetAttribute("text", "insertHtml('<img src=\"/files/webfile/" + Data.UserName + "/temp/" + serverfilepath + "\" style=\"max-width:400px;cursor:pointer;border:1px #DEDEDE solid;border-radius:3px;\" border=\"0\">');");
                            webBrowser_send_msg.Document.Body.AppendChild(script);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds the ImagePopup on first access and subscribes _faceForm_AddFace only then. Later
        /// clicks reuse the same popup without adding handlers again.
        /// </summary>
        public ImagePopup FaceForm
        {
            get
            {
                if (_faceForm == null)
                {
                    _faceForm = new ImagePopup();
                    _faceForm.ImagePath = @"Face\";
                    _faceForm.CustomImagePath = @"Face\Custom\";
                    _faceForm.CanManage = true;
                    _faceForm.ShowDemo = true;
                    _faceForm.Init(24, 24, 8, 8, 12, 8);
                    _faceForm.Selected += new SelectFaceHnadler(_faceForm_AddFace);
                }

                return _faceForm;
            }
        }
        /// <summary>
        /// Custom faces are uploaded and referenced from the user's temp folder. Built-in faces are
        /// referenced under /MIS/simple_editor/emot/ by their path relative to the Face folder.
        /// </summary>
        private void _faceForm_AddFace(object sender, SelectFaceArgs e)
        {
            //插入图片到消息输入框中
            string filename = "";
            int serverflag = 0;

            imgName = e.Img.FullName;
            // Example: "...\Face\Custom\a.gif" sets serverflag to 1 and uploads the file.
            // "<StartupPath>\Face\smile\1.gif" yields filename "smile\1.gif" with no upload.
            if (imgName.IndexOf("Custom\\") > -1)
            {
                // A missing custom file leaves filename empty, so the check below inserts nothing.
                if (System.IO.File.Exists(imgName))
                {
                    serverflag = 1;
                    filename = "captrue" + DateTime.Now.ToString("yyyyMMddHHmmss") + Data.Right(imgName, 4);
                    Upload_Request("http://" + Data.MISIP + "/mis/app_callback/receive_file.aspx", imgName, Data.UrlEncode(@"\webfile\" + Data.UserName + @"\temp\" + filename), progressBar_send_server_file, "0", "picture");
                }
            }
            else
            {
                filename = imgName.Replace(System.Windows.Forms.Application.StartupPath + "\\Face\\", "");
            }
            // Failures while scripting the editor document are reported as a warning instead of
            // escaping the event handler.
            try
            {
                if (filename != "")
                {
                    HtmlElement script = webBrowser_send_msg.Document.CreateElement("script");
                    script.SetAttribute("type", "text/javascript");
                    if (serverflag == 0)
                    {
                        script.SetAttribute("text", "insertHtml('<img src=\"/MIS/simple_editor/emot/" + filename + "\" align=\"absmiddle\" border=\"0\" style=\"border:none;\">');");
                    }
                    else
                    {
                        script.SetAttribute("text", "insertHtml('<img src=\"/files/webfile/" + Data.UserName + "/temp/" + filename + "\" style=\"max-width:400px;border:1px #DEDEDE solid;border-radius:3px;\" border=\"0\" style=\"border:none;\">');");
                    }
                    webBrowser_send_msg.Document.Body.AppendChild(script);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("图片插入失败：" + err.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// 表情包
        /// </summary>
        private void btn_face_pictrue_Click(object sender, EventArgs e)
        {
            panel_font.Visible = false;
            // Places the popup relative to the form's screen position, using btn_font's left edge
            // and the bottom of the message view.
            FaceForm.Left = this.Left + btn_font.Left;
            FaceForm.Top = this.Top + webBrowser_show_msg.Bottom - 187;
            FaceForm.Show();
        }
        /// <summary>
        /// 截图
        /// </summary>
        private void btn_cut_picture_Click(object sender, EventArgs e)
        {
            // Unless Data.CutPictureFlag is "1", the form is moved to Top -1200 during the capture
            // so it stays out of the picture. It is moved back afterwards, except when the capture
            // dialog returns Retry.
            panel_font.Visible = false;
            int tmptop = this.Top;
            if (Data.CutPictureFlag != "1")
            {
                this.Top = -1200;
            }
            // The modal capture dialog is disposed right away; its result is read back from the
            // png file checked below.
            FrmCapture fc = new FrmCapture();
            DialogResult dr = fc.ShowDialog();
            fc.Dispose();
            if (Data.CutPictureFlag != "1" && dr != DialogResult.Retry)
            {
                this.Top = tmptop;
            }
            // Nothing is inserted if the capture produced no file, for example when it was
            // cancelled.
            string picfile = Application.StartupPath + "\\jalnevik.png";
            if (System.IO.File.Exists(picfile))
            {
                //上传文件到服务器
                string serverfilename = "captrue" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
                // The name uses only the timestamp to the second, with no counter, because a
                // single file is sent.
                this.Upload_Request("http://" + Data.MISIP + "/mis/app_callback/receive_file.aspx", picfile, Data.UrlEncode(@"\webfile\" + Data.UserName +@"\temp\"+serverfilename), progressBar_send_server_file, "0","picture");
                HtmlElement script = webBrowser_send_msg.Document.CreateElement("script");
                script.SetAttribute("type", "text/javascript");
                script.SetAttribute("text", "insertHtml('<img src=\"/files/webfile/" + Data.UserName + "/temp/" + serverfilename + "\" style=\"max-width:400px;cursor:pointer;border:1px #DEDEDE solid;border-radius:3px;\" border=\"0\">');");
                webBrowser_send_msg.Document.Body.AppendChild(script);
                // The file is deleted after upload, so a later click without a new capture doesn't
                // send the same image again.
                System.IO.File.Delete(picfile);
            }
        }

        #endregion

        #region 消息中心操作
        private void btn_shrink_msg_bottom_Click(object sender, EventArgs e)
        {
            // Collapsing from the history strip uses the same toggle as opening it.
            btn_show_msg_log_Click(sender, e);
        }
        /// <summary>
        /// 刷新消息记录
        /// </summary>
        private void btn_refresh_msg_log_Click(object sender, EventArgs e)
        {
            // Reloads the full history without a search term.
            this.webBrowser_msg_history.Navigate("http://" + Data.MISIP + "/mis/pc_desk/csharp_msgcontrol.asp?pc=yes&lookfor=yes&msg_sort=多人会议&contact_user=" + txt_meeting_id.Text.ToString() + "&username=" + Data.UserName + "&tokenusername=" + Data.UserName + "&TokenKey=" + Data.TokenKey(""));
        }
        private void btn_search_msg_Click(object sender, EventArgs e)
        {
            // An empty search does nothing. Otherwise the term is URL-encoded into sql_content on
            // the history query.
            if (txt_search_msg.Text.ToString() != "")
            {
                this.webBrowser_msg_history.Navigate("http://" + Data.MISIP + "/mis/pc_desk/csharp_msgcontrol.asp?pc=yes&lookfor=yes&msg_sort=多人会议&contact_user=" + txt_meeting_id.Text.ToString() + "&username=" + Data.UserName + "&tokenusername=" + Data.UserName + "&TokenKey=" + Data.TokenKey("") + "&sql_content=" + Data.UrlEncode(txt_search_msg.Text.ToString()));
            }
        }
        #endregion
        //使用回车发送消息
        private void webBrowser_send_msg_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // The handler is reattached after every load of the editor page, because each load
            // creates a new msg_input element.
            HtmlElement txt_msg = webBrowser_send_msg.Document.GetElementById("msg_input");
            txt_msg.KeyDown += new HtmlElementEventHandler(txt_msg_KeyDown);
        }
        private void txt_msg_KeyDown(object sender, HtmlElementEventArgs e)
        {
            // Data.ChatSubmitKeyFlag picks the send key, and key code 13 is Enter. With "0", Enter
            // sends and Shift+Enter does not; with "1", only Ctrl+Enter sends.
            if (e.KeyPressedCode == 13 && e.ShiftKeyPressed == false && Data.ChatSubmitKeyFlag == "0")
            {
                btSend_Click(sender, e);
            }
            if (e.KeyPressedCode == 13 && e.CtrlKeyPressed == true && Data.ChatSubmitKeyFlag == "1")
            {
                btSend_Click(sender, e);
            }
        }
        //取消网页Script错误
        private void webBrowser_show_msg_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Routes the page's script errors to Window_Error, which marks them handled so no
            // error dialog appears.
            webBrowser_show_msg.Document.Window.Error += new HtmlElementErrorEventHandler(Window_Error);
            //响应客户端事件
            HtmlElement cmdElement = webBrowser_show_msg.Document.GetElementById("cmdTag");
            //用try..catch..语句捕获js中的异常，避免报错，不过不一定每台PC都支持
            try
            {
                // The click hook is wrapped in a try, so a page that lacks cmdTag loads without an
                // error; commands from such a page are simply never received.
                cmdElement.Click += new HtmlElementEventHandler(cmd_Click);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// True only for a rooted, non-UNC path to an existing directory. Any exception from path
        /// or Uri parsing yields false. Example: "\\host\share" is UNC and returns false; "docs" is
        /// not rooted and returns false.
        /// </summary>
        private static bool IsLocalFolder(string path)
        {
            try
            {
                return Path.IsPathRooted(path) && !new Uri(Path.GetFullPath(path)).IsUnc && Directory.Exists(path);
            }
            catch (Exception)
            {
                return false;
            }
        }
        void Window_Error(object sender, HtmlElementErrorEventArgs e)
        {
            e.Handled = true;//如果是true这里的代码可以不写。只要catch error行为发生,其他浏览器中不会弹出Error对话框，让浏览器以为错误已经被我们处理了
        }
        /// <summary>
        /// Maps a user name to its display name using the parallel '@'-separated lists in
        /// txt_sendto_username and txt_sendto_name. Example: names "a@b" and labels "Ann@Bob" make
        /// GetName("b") return "Bob". An unknown name gives "".
        /// </summary>
        private string GetName(string username)
        {
            string tmpstr = "";
            // Concatenating "CS" makes both null and "" compare equal to "CS", so both skip the
            // lookup.
            if (username + "CS" != "CS")
            {
                string[] arrname1 = txt_sendto_username.Text.ToString().Split('@');
                string[] arrname2 = txt_sendto_name.Text.ToString().Split('@');

                for (int rowi = 0; rowi < arrname1.Length; rowi++)
                {
                    if (arrname1[rowi] == username)
                    {
                        tmpstr = arrname2[rowi];
                        break;
                    }
                }
            }
            return tmpstr;
        }
        //响应用户点击信息
        /// <summary>
        /// 响应js脚本中的按钮点击事件，获取参数，实现指定功能
        /// </summary>
        private void cmd_Click(object sender, HtmlElementEventArgs e)
        {
            string cmdTag = webBrowser_show_msg.Document.GetElementById("cmdTag").GetAttribute("value");
            string cmdGetTag = webBrowser_show_msg.Document.GetElementById("cmdGetTag").GetAttribute("value");
            if (cmdGetTag.ToString() == "1" && cmdTag.ToString() != "")
            {
                // cmdGetTag is reset to "0" before dispatch, so the same command isn't handled
                // twice if the click fires again.
                webBrowser_show_msg.Document.GetElementById("cmdGetTag").SetAttribute("value", "0");
                string[] arr = cmdTag.Split('|');
                string cmdsort = arr[0];
                string strcmd1 = arr[1];
                string strcmd2 = arr[2];
                string strcmd3 = arr[3];
                string strcmd4 = arr[4];
                // The openfolder branch is a separate if. After it, the chain below still runs,
                // but no other sort matches.
                if (cmdsort == "openfolder" && strcmd1 != "")//打开文件夹
                {
                    //解码，获取路径
                    string strfileorp = HttpUtility.UrlDecode(strcmd1, Encoding.UTF8);
                    if (IsLocalFolder(strfileorp) == false)
                    {
                        MessageBox.Show("文件夹“" + strfileorp + "”不存在，原因：\n1、如果您是发信人，本按钮不支持发信人点击；\n2、如果您是收信人，那么您已经删除该文件夹。", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else
                    {
                        try
                        {
                            System.Diagnostics.Process.Start("explorer.exe", strfileorp);
                        }
                        catch (Exception err)
                        {
                            MessageBox.Show("无法打开文件夹窗口，错误：" + err.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                if (cmdsort == "showhistorymore")
                {
                    // Called with null arguments, so that handler must not rely on sender or e.
                    btn_show_all_msg_log_Click(null, null);
                }
                else if (cmdsort == "showinfo")//打开人员查询
                {
                    FormPersonInf fm = new FormPersonInf();
                    fm.webBrowser_Person_Info.Navigate("http://" + Data.MISIP + "/mis/address_book/show_person_inf_mini.asp?username=" + strcmd1 + "&tokenusername=" + Data.UserName + "&tokenkey=" + Data.TokenKey(""));
                    // The modal person-info window is centred on the primary screen's working
                    // area.
                    fm.Location = new Point((System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - fm.Width) / 2, (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - fm.Height) / 2);
                    fm.ShowDialog();
                }
                else if (cmdsort == "delmsg") //删除特定消息
                {
                    // delmsg passes p1 as act_flag and p2 as msgid. Only exceptions from the
                    // request are reported to the user.
                    string weburl = "";
                    string httpreault = "";
                    weburl = "http://" + Data.MISIP + "/mis/pc_desk/del_msg.aspx?act_flag=" + strcmd1 + "&msgid=" + strcmd2 + "&meeting_id=" + txt_meeting_id.Text.ToString() + "&tokenusername=" + Data.UserName + "&hardware=" + Data.CPUSerialNumber;
                    try
                    {
                        httpreault = Data.HttpGet(weburl, "");
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show("删除错误：" + err.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (cmdsort == "atmsg") //@指定用户 
                {
                    HtmlElement script = webBrowser_send_msg.Document.CreateElement("script");
                    script.SetAttribute("type", "text/javascript");
                    // The display name comes from GetName and is passed through ToScriptHtmlText
                    // before it goes into the quoted script text. An unknown user inserts a bare
                    // "@".
                    script.SetAttribute("text", "insertHtml('<span style=\"color:#0080ff;\">@" + ToScriptHtmlText(GetName(strcmd1)) + "</span> ');");
                    webBrowser_send_msg.Document.Body.AppendChild(script);
                }
                else if (cmdsort == "sendmsg")
                {
                    // sendmsg only records the target user and raises Data.NewMsg_Chat_Alert; no
                    // window is opened here.
                    Data.NewMsg_Chat_Alert = "1";
                    Data.SendMsgToUser = strcmd1;
                }
                else if (cmdsort == "sendemail") //发邮件
                {
                    // Keeps one mail window per recipient by naming it "sendemail2" + p1. An
                    // existing window is made visible and activated instead of creating a
                    // duplicate.
                    bool openform = false;
                    foreach (Form fm in Application.OpenForms)
                    {
                        if (fm.Name == "sendemail2" + strcmd1)
                        {
                            fm.Visible = true;
                            fm.Activate();
                            openform = true;
                            break;
                        }
                    }
                    if (openform == false)
                    {
                        FormCompanyInfo mail_form = new FormCompanyInfo();
                        mail_form.Name = "sendemail2" + strcmd1;
                        mail_form.Text = "发送新邮件";
                        mail_form.webBrowser1.ScrollBarsEnabled = true;
                        mail_form.webBrowser1.Navigate("http://" + Data.MISIP + "/mis/pc_desk/csharp_writemail.asp?editor_h=300&receiveuser=" + strcmd1 + "&username=" + Data.UserName + "&tokenusername=" + Data.UserName + "&TokenKey=" + Data.TokenKey(""));
                        mail_form.Show();
                    }
                }
                else if (cmdsort == "showhistorymeeting" && strcmd1 != "")
                {
                    // p1 is the oldest loaded message id. Once the ids span 50 or more, loading
                    // stops and a link that sends showhistorymore is shown. Example: max 120 and
                    // min 100 fetch ten records (min 90) and a button (89); the next rounds reach
                    // 78 and then 67. At that point 120 - 67 = 53, so the next click shows the
                    // link.
                    if (show_max_table_id - show_min_table_id >= 50)
                    {
                        string strhistmore = "";
                        strhistmore = "<table style=\"margin-top:6px;clear:both;\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" align=\"center\" width=\"99%\" onclick=\"cmd('showhistorymore|||||');\"><tr height=\"20\"><td align=\"center\"><div style=\"width:65%;font-size:12px;background-color:#DEDEDE;padding:3px;border-radius:6px;color:blue;cursor:pointer;\" align=\"center\"><span style=\"color:black;\">更多消息请在消息历史中查阅，</span>打开消息记录</div></td></tr></table>";
                        webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml = strhistmore + webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml;
                    }
                    else
                    {
                        string weburl = "";
                        string httpreault = "";
                        // The response is URL-decoded as UTF-8 and converted by Data.Ntext2Html
                        // before parsing. If the request throws, httpreault stays empty and the
                        // no-more alert is shown.
                        weburl = "http://" + Data.MISIP + "/mis/pc_desk/get_10read_meeting_content.aspx?maxid=" + strcmd1 + "&meeting_id=" + txt_meeting_id.Text.ToString() + "&tokenusername=" + Data.UserName + "&hardware=" + Data.CPUSerialNumber;
                        httpreault = "";
                        try
                        {
                            httpreault = Data.HttpGet(weburl, httpreault);
                            httpreault = HttpUtility.UrlDecode(httpreault, Encoding.UTF8);
                            //控制转化
                            httpreault = Data.Ntext2Html(httpreault);

                        }
                        catch (Exception err)
                        {
                            MessageBox.Show("错误：" + err.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        // Records are separated by "$|$" and the fields by "$:$" as time, content
                        // and message id; the head splits on "$-$" into user, chat name and card
                        // id. Each record is prepended above the list with the next lower
                        // show_min_table_id.
                        if (httpreault.IndexOf("$|$") > -1)
                        {
                            string[] msgarr = httpreault.Split(new string[] { "$|$" }, StringSplitOptions.None);
                            string align = "left";
                            string username;
                            string chatname;
                            string sendtime;
                            string card_id;
                            string last_msg_id = "";
                            int readsum = 0;
                            foreach (string msg in msgarr)
                            {
                                if (msg.IndexOf("$:$") > -1)
                                {
                                    readsum++;
                                    string[] arr1 = msg.Split(new string[] { "$:$" }, StringSplitOptions.None);
                                    string[] arr2 = arr1[0].Split(new string[] { "$-$" }, StringSplitOptions.None);
                                    align = "left";
                                    username = arr2[0];
                                    chatname = arr2[1];
                                    card_id = arr2[2];
                                    // The current user's own messages are right-aligned.
                                    if (arr2[0] == Data.UserName) { align = "right"; }
                                    show_min_table_id--;
                                    webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml = Data.get_format_msg(username, chatname, Convert.ToDateTime(arr1[1]), card_id, arr1[2], align, show_min_table_id, arr1[3], "meeting") + webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml;
                                    // After the loop this holds the id of the last record parsed,
                                    // which the "more" button sends back as the next p1.
                                    last_msg_id = arr1[3];
                                }
                            }
                            // Exactly ten records means more may exist, so a "more" button with a
                            // fresh lower id is prepended. Clicking it hides the button and sends
                            // showhistorymeeting again. Fewer than ten records shows the no-more
                            // alert instead.
                            if (last_msg_id != "" && readsum == 10)
                            {
                                string strhistmore = "";
                                show_min_table_id--;
                                strhistmore = "<table id=\"" + show_min_table_id + "\" style=\"margin-top:6px;clear:both;\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" align=\"center\" width=\"99%\" onclick=\"this.style.display='none';cmd('showhistorymeeting|" + last_msg_id + "||||');\"><tr height=\"20\"><td align=\"center\"><div style=\"width:65%;font-size:12px;background-color:#DEDEDE;padding:3px;border-radius:6px;color:blue;cursor:pointer;\" align=\"center\">查看更多历史对话信息</div></td></tr></table>";
                                try
                                {
                                    webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml = strhistmore + webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml;
                                }
                                catch (Exception)
                                {
                                }
                            }
                            else
                            {
                                try
                                {
                                    webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml = Data.get_alert_msg("无更多历史对话信息", 0, 0) + webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml;
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        else
                        {
                            try
                            {
                                // A response with no record separator at all also ends paging with
                                // the no-more alert.
                                webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml = Data.get_alert_msg("无更多历史对话信息", 0, 0) + webBrowser_show_msg.Document.GetElementById("msg_list").InnerHtml;
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                else
                {

                }
            }
        }
    }
}
