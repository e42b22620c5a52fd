/*
 * Runs the group meeting chat window and its group-file upload queue. The constructor builds the
 * controls. Load takes the meeting id from the form's Tag, applies the saved window size, fetches
 * the meeting record and points the embedded browsers at the message pages. The file tab uploads
 * each checked queue item as a streamed multipart POST. It then saves one summary message with
 * links to the uploaded files and passes a notify command to whoever handles MsgServerCommand.
 * Cancelling works through shared state: emptying the checked items is polled by both the send
 * loop and the upload loop, and the upload loop pumps UI messages so the cancel click can run.
 * Hidden text boxes carry the meeting id, host, state and member lists between handlers.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;
using System.Windows.Forms;

namespace SYBELOR
{
    partial class FormMeeting
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private QXinRunner QXin;
        /// <summary>
        /// Built when the form is constructed from the program folder path; no code in this file
        /// opens it.
        /// </summary>
        private OleDbConnection conn = new OleDbConnection("provider=Microsoft.Jet.OLEDB.4.0;data source=" + exePath + "\\jalnevik.mdb");  //用于配置文件读取等
        private ImagePopup _faceForm = null;
        private string imgName;
        /// <summary>
        /// Raised by one for each saved file message and passed to get_format_msg, so the local
        /// copy is numbered after the highest message already shown.
        /// </summary>
        private int show_max_table_id = 0;/*用于记录对话历史条数*/
        private int show_min_table_id = 0;
        private int extend_window_staus = 0;//是否展开右侧成员及消息记录
        private int size_change_flag = 0;//窗体加载完成后才记录窗体大小
        private int Window_min_flag = 0;
        private int OpenEmailSendFlag = 0;
        private int msg_input_flag = 0;
        private int get_10read_msg_flag = 0;
        public int force_read_msg_flag = 1;//打开窗体时读取未读消息
        private int TimerNewMsgDisposingFlag = 0;
        private DateTime TimerNewMsgDisposingTime = DateTime.Now;
        private DateTime last_get_newmsg = DateTime.Now;
        private string WindowFlashFlag = "0";
        private int check_meeting_users_flag = 0;
        private DateTime check_meeting_users_time = DateTime.Now;
        private string meeting_online_users = "0";
        private string meeting_total_users = "0";

        /// <summary>
        /// Receives the raw pipe-delimited command text from send_to_msg_server; with no subscriber
        /// the command goes nowhere.
        /// </summary>
        public event Form2Handle MsgServerCommand;

        /// <summary>
        /// Win32 call that flashes the window's caption and taskbar button once; bInvert true
        /// switches the active look, false restores it.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool FlashWindow(IntPtr hWnd, bool bInvert);

        /// <summary>
        /// InitializeComponent runs first so every control exists before the runner is stored or
        /// any handler can fire.
        /// </summary>
        public FormMeeting(QXinRunner QXin)
        {
            InitializeComponent();
            this.QXin = QXin;
        }

        //把消息服务器指令交给主窗体发送
        private void send_to_msg_server(string str)
        {
            // Without this check, raising an event that has no handlers would throw
            // NullReferenceException.
            if (MsgServerCommand != null)
            {
                MsgServerCommand(str);
            }
        }

        private void FormMeeting_Load(object sender, EventArgs e)
        {
            // Tag must be a non-null string, or ToString throws. For example, "Meeting|25" gives
            // meeting id "25". Replace removes every "Meeting|" in the text, not only a leading
            // one.
            txt_meeting_id.Text = this.Tag.ToString().Replace("Meeting|", "");
            // The flag is set before Width and Height are assigned, so the resize that these two
            // lines cause already happens with the flag at 1.
            size_change_flag = 1;
            this.Width = Data.ChatWindowWidth;
            this.Height = Data.ChatWindowHeight;
            // Runs the HTTP request synchronously on the UI thread, so the window waits for the
            // reply. The state argument is unused, which is why null is passed.
            get_meeting_username(null);
            // Navigate returns at once; the pages load later and raise DocumentCompleted, so
            // script injection into these browsers must wait for that event.
            webBrowser_show_msg.Navigate("http://" + Data.MISIP + "/mis/pc_desk/csharp_show_msg.asp?msg_sort=meeting&tokenusername=" + Data.UserName + "&TokenKey=" + Data.TokenKey(""));
            webBrowser_send_msg.Navigate("http://" + Data.MISIP + "/mis/pc_desk/csharp_send_msg.asp?tokenusername=" + Data.UserName + "&TokenKey=" + Data.TokenKey(""));
            // Opens the history panel at start-up by calling the button handler directly with null
            // sender and args.
            if (Data.ChatWindowShowMsgHistory == 1)
            {
                btn_show_msg_log_Click(null, null);
            }
        }

        /// <summary>
        /// 读取群会议资料：主持人|状态|成员账号(@分隔)|成员姓名(@分隔)|
        /// </summary>
        private void get_meeting_username(object state)
        {
            string RecvData = "";
            try
            {
                // The reply is URL-decoded as UTF-8 before parsing. Any exception from the fetch
                // or the decode shows a message box and returns, leaving the hidden fields and the
                // enabled state of the controls as they were.
                RecvData = Data.HttpGet("http://" + Data.MISIP + "/mis/pc_desk/get_meeting_username.aspx?meeting_id=" + txt_meeting_id.Text.ToString() + "&tokenusername=" + Data.UserName + "&hardware=" + Data.CPUSerialNumber, "");
                RecvData = HttpUtility.UrlDecode(RecvData, Encoding.UTF8);
            }
            catch (Exception err)
            {
                MessageBox.Show("错误：" + err.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // For example, "host|1|u1@u2|N1@N2|" splits into five parts, the last one empty.
            // Arr[0] is the host, arr[1] the state, and arr[2] and arr[3] the '@'-separated member
            // accounts and names.
            string[] arr = RecvData.Split('|');
            // A short or empty reply is ignored without a message, so the previous values stay in
            // place.
            if (arr.Length < 4)
            {
                return;
            }
            txt_meeting_mainer.Text = arr[0];
            txt_meeting_state.Text = arr[1];
            txt_sendto_username.Text = arr[2];
            txt_sendto_name.Text = arr[3];
            //停用的群会议不能发言
            bool enable_flag = arr[1] != "4";
            // Both directions are assigned, so a later refresh that moves the meeting out of state
            // "4" switches these ten controls back on.
            foreach (Control c in new Control[] { btSend, btn_switch_short_key, btn_face_pictrue, btn_upload_pictrue, btn_upload_file, btn_cut_picture, btn_cut_pictrue_more, btn_send_server_file, btn_cancel_server_file, btn_add_offline_file })
            {
                c.Enabled = enable_flag;
            }
            webBrowser_send_msg.Visible = enable_flag;
        }

        /// <summary>
        /// Requires a loaded document: before the first DocumentCompleted, Document or Body is null
        /// and this call throws.
        /// </summary>
        private void execute_webBrowser_show_msg_JS(string js)
        {
            HtmlElement script = webBrowser_show_msg.Document.CreateElement("script");
            script.SetAttribute("type", "text/javascript");
            script.SetAttribute("text", js);
            webBrowser_show_msg.Document.Body.AppendChild(script);
        }

        /// <summary>
        /// btn_upload_file is also wired to this handler. The guard means clicking while the file
        /// tab is already showing does not reload the file list.
        /// </summary>
        private void btn_server_Click(object sender, EventArgs e)
        {
            if (tabControl_main.SelectedTab != tabControl_main.TabPages[1])
            {
                tabControl_main.SelectedTab = tabControl_main.TabPages[1];
                btn_chat.BaseColor = Color.Gainsboro;
                btn_server.BaseColor = Color.White;
                btn_send_email.BaseColor = Color.Gainsboro;
                btn_chat.NormlBack = null;
                btn_server.NormlBack = Properties.Resources.frameBorderEffect_state85_36;
                btn_send_email.NormlBack = null;
                // Asks for meeting messages containing "发送文件：", the same prefix that the file-send
                // handler puts on its summary message, so uploaded files appear in this list.
                webBrowser_meeting_file_list.Navigate("http://" + Data.MISIP + "/mis/pc_desk/csharp_msgcontrol.asp?pc=yes&lookfor=yes&msg_sort=多人会议&contact_user=" + txt_meeting_id.Text.ToString() + "&sql_content=发送文件：&username=" + Data.UserName + "&TokenKey=" + Data.TokenKey(""));
            }
        }

        /// <summary>
        /// 发送群文件：上传到服务器后作为群消息保存并通知群成员
        /// </summary>
        private void btn_send_server_file_Click(object sender, EventArgs e)
        {
            // With nothing checked, nothing changes on screen.
            if (LV_offline_send_file.CheckedItems.Count == 0)
            {
                return;
            }
            // Cancel stays enabled on purpose: Upload_Request pumps messages, so its click can
            // clear the queue in the middle of a transfer.
            btn_add_offline_file.Enabled = false;
            btn_send_server_file.Enabled = false;
            progressBar_send_server_file.Visible = true;
            lblState.Visible = true;
            string success_broad_str = ""; int file_num = 0;
            foreach (ListViewItem item in LV_offline_send_file.CheckedItems)
            {
                //取消发送已清空队列
                if (LV_offline_send_file.CheckedItems.Count == 0)
                {
                    break;
                }
                // Spaces are removed and '+' becomes full-width '＋'; for example, "my file+v2.doc"
                // becomes "myfile＋v2.doc". The same name is used for the server path and the link
                // text, so the two stay matched.
                string s = item.Text.ToString().Replace(" ", "").Replace("+", "＋");
                // SubItems[2] is the third column, the status column.
                item.SubItems[2].Text = "发送中";
                label_send_server_file.Text = "当前发送文件：" + item.Text.ToString();
                // TipsFlag "1" turns on the progress label and cancel polling inside
                // Upload_Request. item.Tag must hold the full local path of the file.
                if (Upload_Request("http://" + Data.MISIP + "/mis/app_callback/receive_file.aspx", item.Tag.ToString(), Data.UrlEncode("\\webfile\\" + Data.UserName + "\\temp\\" + s), progressBar_send_server_file, "1", "meeting") == 1)
                {
                    // Only successful uploads are counted, so the numbers in the message have no
                    // gaps. For example, two successes give
                    // "<br>1、<a…>a.txt</a><br>2、<a…>b.txt</a>".
                    file_num++;
                    success_broad_str += "<br>" + file_num.ToString() + "、<a href=\"http://" + Data.MISIP + "/files/webfile/" + Data.UserName + "/temp/" + s + "\" target=\"_blank\">" + s + "</a>";
                }
                // Set after every attempt, whatever Upload_Request returned; only the link list
                // shows which files succeeded.
                item.SubItems[2].Text = "已发送";
            }
            if (success_broad_str != "")
            {
                // Wrapping the list in '@' lets the current user be matched as a whole account.
                // For example, user "me" and list "u1@me@u2" become "@u1@me@u2@", then "@u1@u2@",
                // then "u1@u2". If the sender is the only member the result is empty.
                string sendName = ("@" + txt_sendto_username.Text.ToString() + "@").Replace("@" + Data.UserName + "@", "@").Trim('@');
                string sendContent = "发送文件：" + success_broad_str;
                // unique_code is the user name plus a millisecond timestamp. The meeting caption,
                // sender name and content are URL-encoded as GB2312, while sendname is passed as
                // it is.
                string PostData = "tokenusername=" + Data.UserName + "&hardware=" + Data.CPUSerialNumber +
                                  "&unique_code=code_" + Data.UserName + DateTime.Now.ToString("yyyyMMddHHmmssfff") +
                                  "&meeting_id=" + txt_meeting_id.Text.ToString() +
                                  "&meeting_name=" + HttpUtility.UrlEncode(Text.ToString(), Encoding.GetEncoding("GB2312")) +
                                  "&user_name=" + HttpUtility.UrlEncode(Data.MyName, Encoding.GetEncoding("GB2312")) +
                                  "&sendname=" + sendName +
                                  "&send_msg_content=" + HttpUtility.UrlEncode(Data.Html2Ntext(sendContent), Encoding.GetEncoding("GB2312")) +
                                  "&send_msg_content_clear_html=" + HttpUtility.UrlEncode("发送文件", Encoding.GetEncoding("GB2312"));
                // Success means the reply contains the marker text anywhere in it.
                if (Data.PostSaveData("http://" + Data.MISIP + "/mis/pc_desk/save_chat_meeting.aspx", PostData).IndexOf("send_sucess") > -1)
                {
                    show_max_table_id++;
                    // The formatted local copy, aligned "right", is stored in a hidden text box
                    // instead of being written straight into the message browser.
                    txt_send_file_msg.Text = Data.get_format_msg(Data.UserName, Data.MyName, DateTime.Now, Data.MyCardID, sendContent, "right", show_max_table_id, "0", "meeting");
                    // A notification is sent only when other members exist and the instant-alert
                    // setting is "0". The command has the form
                    // "sendmeeting|user|meeting|members||".
                    if (sendName != "" && Data.NewMsgCloseJITAlert == "0")
                    {
                        send_to_msg_server("sendmeeting|" + Data.UserName + "|" + txt_meeting_id.Text.ToString() + "|" + sendName + "||");
                    }
                }
                else
                {
                    // Reached when at least one upload succeeded but saving the message failed:
                    // the files stay on the server and no message refers to them.
                    MessageBox.Show("文件已上传，但群消息保存失败。", "系统提醒", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Removing index 0 again and again is needed because each removal shifts the checked
            // collection; it also clears any items left after a cancel.
            while (LV_offline_send_file.CheckedItems.Count != 0)
            {
                LV_offline_send_file.Items.Remove(LV_offline_send_file.CheckedItems[0]);
            }
            label_send_server_file.Text = "文件发送列表";
            progressBar_send_server_file.Visible = false;
            lblState.Visible = false;
            btn_add_offline_file.Enabled = true;
            btn_send_server_file.Enabled = true;
        }

        /// <summary>
        /// 添加文件到发送队列，不允许的类型提示出来（与交谈窗体相同）
        /// </summary>
        private void btn_add_offline_file_Click(object sender, EventArgs e)
        {
            // Files that add_offline_file rejects are collected by extension and reported together
            // after the loop.
            OpenFileDialog sfd = new OpenFileDialog();
            sfd.Multiselect = true;
            sfd.Title = "请选择文件";
            sfd.Filter = "所有文件(*.*)|*.*";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                string temp_s = "";
                foreach (string file in sfd.FileNames)
                {
                    if (!add_offline_file(file))
                    {
                        string temp_ff = "、" + Data.Right(Path.GetFileName(file), 4).ToLower();
                        if (Data.Left(Data.Right(temp_ff, 3), 1) == ".")
                        {
                            temp_ff = "、" + Data.Right(Path.GetFileName(file), 3).ToLower();
                        }
                        // Removing any earlier copy before appending keeps each extension once, at
                        // its latest position. For example, ".exe", then ".bat", then ".exe" gives
                        // "、.bat、.exe".
                        temp_s = temp_s.Replace(temp_ff, "") + temp_ff;
                    }
                }
                if (temp_s != "")
                {
                    // Taking all but the first character drops the leading "、" separator.
                    MessageBox.Show("禁止发送此类型文件：" + Data.Right(temp_s, temp_s.Length - 1) + "\r\n如果需要发送以上类型文件，请联系管理员添加。", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// 取消发送：移除队列中选中的文件，正在进行的发送随之停止
        /// </summary>
        private void btn_cancel_server_file_Click(object sender, EventArgs e)
        {
            // Both upload loops poll the checked count, so emptying it stops the current transfer
            // and the send loop.
            while (LV_offline_send_file.CheckedItems.Count != 0)
            {
                LV_offline_send_file.Items.Remove(LV_offline_send_file.CheckedItems[0]);
            }
        }

        /// <summary>
        /// 上传文件到服务器，成功返回1，反之返回0（与交谈窗体相同）
        /// </summary>
        private int Upload_Request(string address, string fileNamePath, string saveName, CCWin.SkinControl.SkinProgressBar progressBar, string TipsFlag, string file_sort)
        {
            // Returns 1 only when the full body was sent and the first line of the reply contains
            // "Success". A cancel, a failed reply or any exception gives 0.
            int Result = 0;
            try
            {
                using (FileStream fs = new FileStream(fileNamePath, FileMode.Open, FileAccess.Read))
                {
                    // Built from the current tick count, so each call uses a different separator.
                    string boundary = "----------" + DateTime.Now.Ticks.ToString("x");
                    byte[] boundarybytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
                    // The filename field packs the save name, user, CPU serial, file_sort and
                    // meeting id, joined by '|' and followed by "|||".
                    byte[] postHeaderBytes = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\"" +
                        saveName + "|" + Data.UserName + "|" + Data.CPUSerialNumber + "|" + file_sort + "|" + txt_meeting_id.Text.ToString() + "|||" +
                        "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(address));
                    request.Method = "POST";
                    // With write buffering off, the body goes to the socket as it is written,
                    // which requires ContentLength to be set beforehand.
                    request.AllowWriteStreamBuffering = false;
                    // 300000 ms is five minutes.
                    request.Timeout = 300000;
                    request.ContentType = "multipart/form-data; boundary=" + boundary;
                    // The declared length must equal exactly the bytes written: header, file and
                    // trailing boundary.
                    long bodylength = fs.Length + postHeaderBytes.Length + boundarybytes.Length;
                    request.ContentLength = bodylength;
                    progressBar.Maximum = 100;
                    progressBar.Value = 0;
                    byte[] buffer = new byte[4096];
                    long lTotalLength = 0;
                    DateTime dt = DateTime.Now;
                    Stream postStream = request.GetRequestStream();
                    postStream.Write(postHeaderBytes, 0, postHeaderBytes.Length);
                    int size = fs.Read(buffer, 0, buffer.Length);
                    while (size > 0)
                    {
                        postStream.Write(buffer, 0, size);
                        lTotalLength += size;
                        // The percentage is taken against the whole body but counts only file
                        // bytes. For example, a 10000-byte file with a 200-byte header and a
                        // 40-byte trailer gives a body of 10240; after 4096 bytes the bar shows
                        // 40, and it ends at 97. Long arithmetic prevents overflow on large files.
                        progressBar.Value = (int)(lTotalLength * 100 / bodylength);
                        if (TipsFlag == "1")
                        {
                            // 1048576 bytes is one MB.
                            lblState.Text = "已完成：" + (lTotalLength * 100.0 / bodylength).ToString("F2") + "%，用时：" + (DateTime.Now - dt).TotalSeconds.ToString("F2") + "秒(" + (lTotalLength / 1048576.0).ToString("F2") + "M/" + (fs.Length / 1048576.0).ToString("F2") + "M)";
                        }
                        // Lets clicks, including cancel, run between chunks; any handler can
                        // re-enter the form while the upload is in progress.
                        Application.DoEvents();
                        //取消发送已清空队列
                        if (TipsFlag == "1" && LV_offline_send_file.CheckedItems.Count == 0)
                        {
                            // Returns 0 without reading a reply; the using block still closes the
                            // file stream.
                            request.Abort();
                            return Result;
                        }
                        size = fs.Read(buffer, 0, buffer.Length);
                    }
                    postStream.Write(boundarybytes, 0, boundarybytes.Length);
                    // The request stream must be closed before GetResponse, or the request is not
                    // complete.
                    postStream.Close();
                    string last;
                    using (StreamReader sr = new StreamReader(request.GetResponse().GetResponseStream()))
                    {
                        // An empty reply gives null, which becomes "" and is reported as a
                        // failure.
                        last = sr.ReadLine() ?? "";
                    }
                    if (last.IndexOf("Success") > -1)
                    {
                        Result = 1;
                    }
                    else
                    {
                        MessageBox.Show("上传失败：" + HttpUtility.UrlDecode(last, Encoding.UTF8));
                    }
                }
            }
            catch (Exception EX)
            {
                // Covers failures to open the file, network errors and the five-minute timeout;
                // each shows the exception message.
                Result = 0;
                MessageBox.Show("上传失败：" + EX.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return Result;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the timer, so disposing it stops the one-second ticks.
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
            this.Menu_more = new CCWin.SkinControl.SkinContextMenuStrip();
            this.更换群图标ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.查看修改群资料ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.转让本群ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.停用本群ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.启用本群ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.解散本群ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.退出本群ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBox_user_head = new System.Windows.Forms.PictureBox();
            this.btn_chat = new CCWin.SkinControl.SkinButton();
            this.btn_server = new CCWin.SkinControl.SkinButton();
            this.btn_send_email = new CCWin.SkinControl.SkinButton();
            this.btn_show_all_msg_log = new CCWin.SkinControl.SkinButton();
            this.btn_new_meeting = new CCWin.SkinControl.SkinButton();
            this.btn_more_tool = new CCWin.SkinControl.SkinButton();
            this.tabControl_main = new CCWin.SkinControl.SkinTabControl();
            this.tabPage_chat = new System.Windows.Forms.TabPage();
            this.webBrowser_show_msg = new System.Windows.Forms.WebBrowser();
            this.tabPage_file = new System.Windows.Forms.TabPage();
            this.panel_offline_send_file = new System.Windows.Forms.Panel();
            this.btn_add_offline_file = new CCWin.SkinControl.SkinButton();
            this.btn_send_server_file = new CCWin.SkinControl.SkinButton();
            this.btn_cancel_server_file = new CCWin.SkinControl.SkinButton();
            this.label_send_server_file = new CCWin.SkinControl.SkinLabel();
            this.LV_offline_send_file = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.progressBar_send_server_file = new CCWin.SkinControl.SkinProgressBar();
            this.lblState = new CCWin.SkinControl.SkinLabel();
            this.Label_meeting_file_list = new CCWin.SkinControl.SkinLabel();
            this.btn_show_more_file = new CCWin.SkinControl.SkinButton();
            this.Panel_meeting_file_list = new System.Windows.Forms.Panel();
            this.webBrowser_meeting_file_list = new System.Windows.Forms.WebBrowser();
            this.tabPage_email = new System.Windows.Forms.TabPage();
            this.webBrowser_send_email = new System.Windows.Forms.WebBrowser();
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
            this.btn_upload_pictrue = new CCWin.SkinControl.SkinButton();
            this.btn_upload_file = new CCWin.SkinControl.SkinButton();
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
            this.linkLabel_meeting_user = new System.Windows.Forms.LinkLabel();
            this.btn_invite = new CCWin.SkinControl.SkinButton();
            this.btn_refresh_user_list = new CCWin.SkinControl.SkinButton();
            this.webBrowser_user_list = new System.Windows.Forms.WebBrowser();
            this.txt_search_msg = new System.Windows.Forms.TextBox();
            this.btn_search_msg = new CCWin.SkinControl.SkinButton();
            this.btn_refresh_msg_log = new CCWin.SkinControl.SkinButton();
            this.btn_shrink_msg_bottom = new CCWin.SkinControl.SkinButton();
            this.webBrowser_msg_history = new System.Windows.Forms.WebBrowser();
            this.txt_meeting_id = new System.Windows.Forms.TextBox();
            this.txt_meeting_mainer = new System.Windows.Forms.TextBox();
            this.txt_meeting_state = new System.Windows.Forms.TextBox();
            this.txt_sendto_username = new System.Windows.Forms.TextBox();
            this.txt_sendto_name = new System.Windows.Forms.TextBox();
            this.txt_send_file_msg = new System.Windows.Forms.TextBox();
            this.rtbRecv = new System.Windows.Forms.RichTextBox();
            this.rtbSend = new System.Windows.Forms.RichTextBox();
            this.Menu_more.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_user_head)).BeginInit();
            this.tabControl_main.SuspendLayout();
            this.tabPage_chat.SuspendLayout();
            this.tabPage_file.SuspendLayout();
            this.panel_offline_send_file.SuspendLayout();
            this.Panel_meeting_file_list.SuspendLayout();
            this.tabPage_email.SuspendLayout();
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
            // Menu_more
            // 
            this.Menu_more.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.更换群图标ToolStripMenuItem,
            this.查看修改群资料ToolStripMenuItem,
            this.转让本群ToolStripMenuItem,
            this.停用本群ToolStripMenuItem,
            this.启用本群ToolStripMenuItem,
            this.解散本群ToolStripMenuItem,
            this.退出本群ToolStripMenuItem});
            this.Menu_more.Name = "Menu_more";
            // 
            // 更换群图标ToolStripMenuItem
            // 
            this.更换群图标ToolStripMenuItem.Name = "更换群图标ToolStripMenuItem";
            this.更换群图标ToolStripMenuItem.Text = "更换群图标";
            this.更换群图标ToolStripMenuItem.Click += new System.EventHandler(this.更换群图标ToolStripMenuItem_Click);
            // 
            // 查看修改群资料ToolStripMenuItem
            // 
            this.查看修改群资料ToolStripMenuItem.Name = "查看修改群资料ToolStripMenuItem";
            this.查看修改群资料ToolStripMenuItem.Text = "查看修改群资料";
            this.查看修改群资料ToolStripMenuItem.Click += new System.EventHandler(this.查看修改群资料ToolStripMenuItem_Click);
            // 
            // 转让本群ToolStripMenuItem
            // 
            this.转让本群ToolStripMenuItem.Name = "转让本群ToolStripMenuItem";
            this.转让本群ToolStripMenuItem.Text = "转让本群";
            this.转让本群ToolStripMenuItem.Click += new System.EventHandler(this.转让本群ToolStripMenuItem_Click);
            // 
            // 停用本群ToolStripMenuItem
            // 
            this.停用本群ToolStripMenuItem.Name = "停用本群ToolStripMenuItem";
            this.停用本群ToolStripMenuItem.Text = "停用本群";
            this.停用本群ToolStripMenuItem.Click += new System.EventHandler(this.停用本群ToolStripMenuItem_Click);
            // 
            // 启用本群ToolStripMenuItem
            // 
            this.启用本群ToolStripMenuItem.Name = "启用本群ToolStripMenuItem";
            this.启用本群ToolStripMenuItem.Text = "启用本群";
            this.启用本群ToolStripMenuItem.Click += new System.EventHandler(this.启用本群ToolStripMenuItem_Click);
            // 
            // 解散本群ToolStripMenuItem
            // 
            this.解散本群ToolStripMenuItem.Name = "解散本群ToolStripMenuItem";
            this.解散本群ToolStripMenuItem.Text = "解散本群";
            this.解散本群ToolStripMenuItem.Click += new System.EventHandler(this.解散本群ToolStripMenuItem_Click);
            // 
            // 退出本群ToolStripMenuItem
            // 
            this.退出本群ToolStripMenuItem.Name = "退出本群ToolStripMenuItem";
            this.退出本群ToolStripMenuItem.Text = "退出本群";
            this.退出本群ToolStripMenuItem.Click += new System.EventHandler(this.退出本群ToolStripMenuItem_Click);
            // 
            // pictureBox_user_head
            // 
            this.pictureBox_user_head.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox_user_head.Location = new System.Drawing.Point(8, 30);
            this.pictureBox_user_head.Name = "pictureBox_user_head";
            this.pictureBox_user_head.Size = new System.Drawing.Size(28, 28);
            this.pictureBox_user_head.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_user_head.TabStop = false;
            this.pictureBox_user_head.Click += new System.EventHandler(this.pictureBox_user_head_Click);
            // 
            // btn_chat
            // 
            this.btn_chat.BaseColor = System.Drawing.Color.White;
            this.btn_chat.Location = new System.Drawing.Point(44, 33);
            this.btn_chat.Name = "btn_chat";
            this.btn_chat.NormlBack = global::SYBELOR.Properties.Resources.frameBorderEffect_state85_36;
            this.btn_chat.Size = new System.Drawing.Size(60, 26);
            this.btn_chat.Text = "交谈";
            this.btn_chat.Click += new System.EventHandler(this.btn_chat_Click);
            // 
            // btn_server
            // 
            this.btn_server.BaseColor = System.Drawing.Color.Gainsboro;
            this.btn_server.Location = new System.Drawing.Point(106, 33);
            this.btn_server.Name = "btn_server";
            this.btn_server.Size = new System.Drawing.Size(60, 26);
            this.btn_server.Text = "群文件";
            this.btn_server.Click += new System.EventHandler(this.btn_server_Click);
            // 
            // btn_send_email
            // 
            this.btn_send_email.BaseColor = System.Drawing.Color.Gainsboro;
            this.btn_send_email.Location = new System.Drawing.Point(168, 33);
            this.btn_send_email.Name = "btn_send_email";
            this.btn_send_email.Size = new System.Drawing.Size(60, 26);
            this.btn_send_email.Text = "发邮件";
            this.btn_send_email.Click += new System.EventHandler(this.btn_send_email_Click);
            // 
            // btn_show_all_msg_log
            // 
            this.btn_show_all_msg_log.Location = new System.Drawing.Point(230, 33);
            this.btn_show_all_msg_log.Name = "btn_show_all_msg_log";
            this.btn_show_all_msg_log.Size = new System.Drawing.Size(70, 26);
            this.btn_show_all_msg_log.Text = "交流记录";
            this.btn_show_all_msg_log.Click += new System.EventHandler(this.btn_show_all_msg_log_Click);
            // 
            // btn_new_meeting
            // 
            this.btn_new_meeting.Location = new System.Drawing.Point(302, 33);
            this.btn_new_meeting.Name = "btn_new_meeting";
            this.btn_new_meeting.Size = new System.Drawing.Size(70, 26);
            this.btn_new_meeting.Text = "新建群";
            this.btn_new_meeting.Click += new System.EventHandler(this.btn_new_meeting_Click);
            // 
            // btn_more_tool
            // 
            this.btn_more_tool.Location = new System.Drawing.Point(374, 33);
            this.btn_more_tool.Name = "btn_more_tool";
            this.btn_more_tool.Size = new System.Drawing.Size(70, 26);
            this.btn_more_tool.Text = "群工具";
            this.btn_more_tool.Click += new System.EventHandler(this.btn_more_tool_Click);
            // 
            // tabControl_main
            // 
            this.tabControl_main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl_main.Controls.Add(this.tabPage_chat);
            this.tabControl_main.Controls.Add(this.tabPage_file);
            this.tabControl_main.Controls.Add(this.tabPage_email);
            this.tabControl_main.Location = new System.Drawing.Point(8, 62);
            this.tabControl_main.Name = "tabControl_main";
            this.tabControl_main.SelectedIndex = 0;
            this.tabControl_main.Size = new System.Drawing.Size(684, 330);
            // 
            // tabPage_chat
            // 
            this.tabPage_chat.Controls.Add(this.webBrowser_show_msg);
            this.tabPage_chat.Name = "tabPage_chat";
            this.tabPage_chat.Size = new System.Drawing.Size(676, 304);
            this.tabPage_chat.Text = "交谈";
            // 
            // webBrowser_show_msg
            // 
            this.webBrowser_show_msg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser_show_msg.Name = "webBrowser_show_msg";
            this.webBrowser_show_msg.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_show_msg_DocumentCompleted);
            this.webBrowser_show_msg.NewWindow += new System.ComponentModel.CancelEventHandler(this.webBrowser_show_msg_NewWindow);
            // 
            // tabPage_file
            // 
            this.tabPage_file.Controls.Add(this.panel_offline_send_file);
            this.tabPage_file.Name = "tabPage_file";
            this.tabPage_file.Size = new System.Drawing.Size(676, 304);
            this.tabPage_file.Text = "群文件";
            // 
            // panel_offline_send_file
            // 
            this.panel_offline_send_file.Controls.Add(this.btn_add_offline_file);
            this.panel_offline_send_file.Controls.Add(this.btn_send_server_file);
            this.panel_offline_send_file.Controls.Add(this.btn_cancel_server_file);
            this.panel_offline_send_file.Controls.Add(this.label_send_server_file);
            this.panel_offline_send_file.Controls.Add(this.LV_offline_send_file);
            this.panel_offline_send_file.Controls.Add(this.progressBar_send_server_file);
            this.panel_offline_send_file.Controls.Add(this.lblState);
            this.panel_offline_send_file.Controls.Add(this.Label_meeting_file_list);
            this.panel_offline_send_file.Controls.Add(this.btn_show_more_file);
            this.panel_offline_send_file.Controls.Add(this.Panel_meeting_file_list);
            this.panel_offline_send_file.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_offline_send_file.Name = "panel_offline_send_file";
            this.panel_offline_send_file.Size = new System.Drawing.Size(676, 304);
            // 
            // btn_add_offline_file
            // 
            this.btn_add_offline_file.Location = new System.Drawing.Point(4, 4);
            this.btn_add_offline_file.Name = "btn_add_offline_file";
            this.btn_add_offline_file.Size = new System.Drawing.Size(80, 24);
            this.btn_add_offline_file.Text = "添加文件";
            this.btn_add_offline_file.Click += new System.EventHandler(this.btn_add_offline_file_Click);
            // 
            // btn_send_server_file
            // 
            this.btn_send_server_file.Location = new System.Drawing.Point(88, 4);
            this.btn_send_server_file.Name = "btn_send_server_file";
            this.btn_send_server_file.Size = new System.Drawing.Size(80, 24);
            this.btn_send_server_file.Text = "发送文件";
            this.btn_send_server_file.Click += new System.EventHandler(this.btn_send_server_file_Click);
            // 
            // btn_cancel_server_file
            // 
            this.btn_cancel_server_file.Location = new System.Drawing.Point(172, 4);
            this.btn_cancel_server_file.Name = "btn_cancel_server_file";
            this.btn_cancel_server_file.Size = new System.Drawing.Size(80, 24);
            this.btn_cancel_server_file.Text = "取消发送";
            this.btn_cancel_server_file.Click += new System.EventHandler(this.btn_cancel_server_file_Click);
            // 
            // label_send_server_file
            // 
            this.label_send_server_file.AutoSize = true;
            this.label_send_server_file.Location = new System.Drawing.Point(258, 10);
            this.label_send_server_file.Name = "label_send_server_file";
            this.label_send_server_file.Text = "文件发送列表";
            // 
            // LV_offline_send_file
            // 
            this.LV_offline_send_file.AllowDrop = true;
            this.LV_offline_send_file.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LV_offline_send_file.CheckBoxes = true;
            this.LV_offline_send_file.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.LV_offline_send_file.FullRowSelect = true;
            this.LV_offline_send_file.Location = new System.Drawing.Point(4, 32);
            this.LV_offline_send_file.Name = "LV_offline_send_file";
            this.LV_offline_send_file.Size = new System.Drawing.Size(668, 84);
            this.LV_offline_send_file.UseCompatibleStateImageBehavior = false;
            this.LV_offline_send_file.View = System.Windows.Forms.View.Details;
            this.LV_offline_send_file.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormMeeting_DragDrop);
            this.LV_offline_send_file.DragEnter += new System.Windows.Forms.DragEventHandler(this.FormMeeting_DragEnter);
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
            this.progressBar_send_server_file.Visible = false;
            // 
            // lblState
            // 
            this.lblState.AutoSize = true;
            this.lblState.Location = new System.Drawing.Point(210, 122);
            this.lblState.Name = "lblState";
            this.lblState.Visible = false;
            // 
            // Label_meeting_file_list
            // 
            this.Label_meeting_file_list.AutoSize = true;
            this.Label_meeting_file_list.Location = new System.Drawing.Point(4, 143);
            this.Label_meeting_file_list.Name = "Label_meeting_file_list";
            this.Label_meeting_file_list.Text = "群文件";
            // 
            // btn_show_more_file
            // 
            this.btn_show_more_file.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_show_more_file.Image = global::SYBELOR.Properties.Resources.Minus_up;
            this.btn_show_more_file.Location = new System.Drawing.Point(650, 140);
            this.btn_show_more_file.Name = "btn_show_more_file";
            this.btn_show_more_file.Size = new System.Drawing.Size(20, 20);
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
            this.Panel_meeting_file_list.Size = new System.Drawing.Size(668, 138);
            // 
            // webBrowser_meeting_file_list
            // 
            this.webBrowser_meeting_file_list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser_meeting_file_list.Name = "webBrowser_meeting_file_list";
            // 
            // tabPage_email
            // 
            this.tabPage_email.Controls.Add(this.webBrowser_send_email);
            this.tabPage_email.Name = "tabPage_email";
            this.tabPage_email.Size = new System.Drawing.Size(676, 304);
            this.tabPage_email.Text = "发邮件";
            // 
            // webBrowser_send_email
            // 
            this.webBrowser_send_email.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser_send_email.Name = "webBrowser_send_email";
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
            this.combo_font_size.Text = "字号";
            this.combo_font_size.SelectedIndexChanged += new System.EventHandler(this.combo_font_size_SelectedIndexChanged);
            // 
            // btn_font_bold
            // 
            this.btn_font_bold.Location = new System.Drawing.Point(150, 2);
            this.btn_font_bold.Name = "btn_font_bold";
            this.btn_font_bold.Size = new System.Drawing.Size(24, 24);
            this.btn_font_bold.Text = "B";
            this.btn_font_bold.Click += new System.EventHandler(this.btn_font_bold_Click);
            // 
            // btn_font_italic
            // 
            this.btn_font_italic.Location = new System.Drawing.Point(176, 3);
            this.btn_font_italic.Name = "btn_font_italic";
            this.btn_font_italic.Size = new System.Drawing.Size(24, 24);
            this.btn_font_italic.Text = "I";
            this.btn_font_italic.Click += new System.EventHandler(this.btn_font_italic_Click);
            // 
            // btn_font_underline
            // 
            this.btn_font_underline.Location = new System.Drawing.Point(202, 3);
            this.btn_font_underline.Name = "btn_font_underline";
            this.btn_font_underline.Size = new System.Drawing.Size(24, 24);
            this.btn_font_underline.Text = "U";
            this.btn_font_underline.Click += new System.EventHandler(this.btn_font_underline_Click);
            // 
            // btn_font_fgcolor
            // 
            this.btn_font_fgcolor.Location = new System.Drawing.Point(228, 3);
            this.btn_font_fgcolor.Name = "btn_font_fgcolor";
            this.btn_font_fgcolor.Size = new System.Drawing.Size(24, 24);
            this.btn_font_fgcolor.Text = "色";
            this.btn_font_fgcolor.Click += new System.EventHandler(this.btn_font_fgcolor_Click);
            // 
            // btn_font_fbcolor
            // 
            this.btn_font_fbcolor.Location = new System.Drawing.Point(254, 3);
            this.btn_font_fbcolor.Name = "btn_font_fbcolor";
            this.btn_font_fbcolor.Size = new System.Drawing.Size(24, 24);
            this.btn_font_fbcolor.Text = "底";
            this.btn_font_fbcolor.Click += new System.EventHandler(this.btn_font_fbcolor_Click);
            // 
            // btn_clear_html
            // 
            this.btn_clear_html.Location = new System.Drawing.Point(280, 3);
            this.btn_clear_html.Name = "btn_clear_html";
            this.btn_clear_html.Size = new System.Drawing.Size(28, 24);
            this.btn_clear_html.Text = "清除";
            this.btn_clear_html.Click += new System.EventHandler(this.btn_clear_html_Click);
            // 
            // btn_font
            // 
            this.btn_font.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_font.Location = new System.Drawing.Point(8, 396);
            this.btn_font.Name = "btn_font";
            this.btn_font.Size = new System.Drawing.Size(40, 24);
            this.btn_font.Text = "字体";
            this.btn_font.Click += new System.EventHandler(this.btn_font_Click);
            // 
            // btn_face_pictrue
            // 
            this.btn_face_pictrue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_face_pictrue.Location = new System.Drawing.Point(50, 396);
            this.btn_face_pictrue.Name = "btn_face_pictrue";
            this.btn_face_pictrue.Size = new System.Drawing.Size(40, 24);
            this.btn_face_pictrue.Text = "表情";
            this.btn_face_pictrue.Click += new System.EventHandler(this.btn_face_pictrue_Click);
            // 
            // btn_cut_picture
            // 
            this.btn_cut_picture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_cut_picture.Location = new System.Drawing.Point(92, 396);
            this.btn_cut_picture.Name = "btn_cut_picture";
            this.btn_cut_picture.Size = new System.Drawing.Size(40, 24);
            this.btn_cut_picture.Text = "截图";
            this.btn_cut_picture.Click += new System.EventHandler(this.btn_cut_picture_Click);
            // 
            // btn_cut_pictrue_more
            // 
            this.btn_cut_pictrue_more.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_cut_pictrue_more.Location = new System.Drawing.Point(132, 396);
            this.btn_cut_pictrue_more.Name = "btn_cut_pictrue_more";
            this.btn_cut_pictrue_more.Size = new System.Drawing.Size(16, 24);
            this.btn_cut_pictrue_more.Text = "▼";
            // 
            // btn_upload_pictrue
            // 
            this.btn_upload_pictrue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_upload_pictrue.Location = new System.Drawing.Point(150, 396);
            this.btn_upload_pictrue.Name = "btn_upload_pictrue";
            this.btn_upload_pictrue.Size = new System.Drawing.Size(40, 24);
            this.btn_upload_pictrue.Text = "图片";
            this.btn_upload_pictrue.Click += new System.EventHandler(this.btn_upload_pictrue_Click);
            // 
            // btn_upload_file
            // 
            this.btn_upload_file.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_upload_file.Location = new System.Drawing.Point(192, 396);
            this.btn_upload_file.Name = "btn_upload_file";
            this.btn_upload_file.Size = new System.Drawing.Size(40, 24);
            this.btn_upload_file.Text = "文件";
            this.btn_upload_file.Click += new System.EventHandler(this.btn_server_Click);
            // 
            // btn_show_msg_log
            // 
            this.btn_show_msg_log.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_show_msg_log.Location = new System.Drawing.Point(616, 396);
            this.btn_show_msg_log.Name = "btn_show_msg_log";
            this.btn_show_msg_log.Size = new System.Drawing.Size(28, 24);
            this.btn_show_msg_log.Text = "记录";
            this.btn_show_msg_log.Click += new System.EventHandler(this.btn_show_msg_log_Click);
            // 
            // btn_refresh
            // 
            this.btn_refresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_refresh.Location = new System.Drawing.Point(644, 396);
            this.btn_refresh.Name = "btn_refresh";
            this.btn_refresh.Size = new System.Drawing.Size(22, 24);
            this.btn_refresh.Text = "刷";
            this.btn_refresh.Click += new System.EventHandler(this.btn_refresh_Click);
            // 
            // btn_show_msg_log_more
            // 
            this.btn_show_msg_log_more.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_show_msg_log_more.Location = new System.Drawing.Point(667, 396);
            this.btn_show_msg_log_more.Name = "btn_show_msg_log_more";
            this.btn_show_msg_log_more.Size = new System.Drawing.Size(22, 24);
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
            // 
            // webBrowser_send_msg
            // 
            this.webBrowser_send_msg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser_send_msg.Name = "webBrowser_send_msg";
            this.webBrowser_send_msg.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_send_msg_DocumentCompleted);
            // 
            // btn_exit
            // 
            this.btn_exit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_exit.Location = new System.Drawing.Point(8, 528);
            this.btn_exit.Name = "btn_exit";
            this.btn_exit.Size = new System.Drawing.Size(62, 26);
            this.btn_exit.Text = "关闭";
            this.btn_exit.Click += new System.EventHandler(this.btn_exit_Click);
            // 
            // label_shortcut_tips
            // 
            this.label_shortcut_tips.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label_shortcut_tips.Location = new System.Drawing.Point(465, 534);
            this.label_shortcut_tips.Name = "label_shortcut_tips";
            this.label_shortcut_tips.Size = new System.Drawing.Size(140, 16);
            this.label_shortcut_tips.Text = "按Enter键发送消息";
            this.label_shortcut_tips.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btSend
            // 
            this.btSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btSend.Location = new System.Drawing.Point(611, 528);
            this.btSend.Name = "btSend";
            this.btSend.Size = new System.Drawing.Size(62, 26);
            this.btSend.Text = "发送";
            this.btSend.Click += new System.EventHandler(this.btSend_Click);
            // 
            // btn_switch_short_key
            // 
            this.btn_switch_short_key.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_switch_short_key.Location = new System.Drawing.Point(673, 528);
            this.btn_switch_short_key.Name = "btn_switch_short_key";
            this.btn_switch_short_key.Size = new System.Drawing.Size(18, 26);
            this.btn_switch_short_key.Text = "▼";
            // 
            // panel_recieve_files
            // 
            this.panel_recieve_files.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_recieve_files.Controls.Add(this.linkLabel_meeting_user);
            this.panel_recieve_files.Controls.Add(this.btn_invite);
            this.panel_recieve_files.Controls.Add(this.btn_refresh_user_list);
            this.panel_recieve_files.Controls.Add(this.webBrowser_user_list);
            this.panel_recieve_files.Controls.Add(this.txt_search_msg);
            this.panel_recieve_files.Controls.Add(this.btn_search_msg);
            this.panel_recieve_files.Controls.Add(this.btn_refresh_msg_log);
            this.panel_recieve_files.Controls.Add(this.btn_shrink_msg_bottom);
            this.panel_recieve_files.Controls.Add(this.webBrowser_msg_history);
            this.panel_recieve_files.Location = new System.Drawing.Point(457, 62);
            this.panel_recieve_files.Name = "panel_recieve_files";
            this.panel_recieve_files.Size = new System.Drawing.Size(235, 492);
            this.panel_recieve_files.Visible = false;
            // 
            // linkLabel_meeting_user
            // 
            this.linkLabel_meeting_user.Location = new System.Drawing.Point(2, 6);
            this.linkLabel_meeting_user.Name = "linkLabel_meeting_user";
            this.linkLabel_meeting_user.Size = new System.Drawing.Size(150, 16);
            this.linkLabel_meeting_user.TabStop = true;
            this.linkLabel_meeting_user.Text = "群会议成员";
            // 
            // btn_invite
            // 
            this.btn_invite.Location = new System.Drawing.Point(156, 2);
            this.btn_invite.Name = "btn_invite";
            this.btn_invite.Size = new System.Drawing.Size(38, 24);
            this.btn_invite.Text = "邀请";
            this.btn_invite.Click += new System.EventHandler(this.btn_invite_Click);
            // 
            // btn_refresh_user_list
            // 
            this.btn_refresh_user_list.Location = new System.Drawing.Point(196, 2);
            this.btn_refresh_user_list.Name = "btn_refresh_user_list";
            this.btn_refresh_user_list.Size = new System.Drawing.Size(38, 24);
            this.btn_refresh_user_list.Text = "刷新";
            this.btn_refresh_user_list.Click += new System.EventHandler(this.btn_refresh_user_list_Click);
            // 
            // webBrowser_user_list
            // 
            this.webBrowser_user_list.Location = new System.Drawing.Point(0, 26);
            this.webBrowser_user_list.Name = "webBrowser_user_list";
            this.webBrowser_user_list.Size = new System.Drawing.Size(235, 180);
            this.webBrowser_user_list.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_user_list_DocumentCompleted);
            // 
            // txt_search_msg
            // 
            this.txt_search_msg.Location = new System.Drawing.Point(2, 212);
            this.txt_search_msg.Name = "txt_search_msg";
            this.txt_search_msg.Size = new System.Drawing.Size(116, 21);
            // 
            // btn_search_msg
            // 
            this.btn_search_msg.Location = new System.Drawing.Point(120, 211);
            this.btn_search_msg.Name = "btn_search_msg";
            this.btn_search_msg.Size = new System.Drawing.Size(38, 23);
            this.btn_search_msg.Text = "搜索";
            this.btn_search_msg.Click += new System.EventHandler(this.btn_search_msg_Click);
            // 
            // btn_refresh_msg_log
            // 
            this.btn_refresh_msg_log.Location = new System.Drawing.Point(160, 211);
            this.btn_refresh_msg_log.Name = "btn_refresh_msg_log";
            this.btn_refresh_msg_log.Size = new System.Drawing.Size(38, 23);
            this.btn_refresh_msg_log.Text = "刷新";
            this.btn_refresh_msg_log.Click += new System.EventHandler(this.btn_refresh_msg_log_Click);
            // 
            // btn_shrink_msg_bottom
            // 
            this.btn_shrink_msg_bottom.Location = new System.Drawing.Point(200, 211);
            this.btn_shrink_msg_bottom.Name = "btn_shrink_msg_bottom";
            this.btn_shrink_msg_bottom.Size = new System.Drawing.Size(34, 23);
            this.btn_shrink_msg_bottom.Text = "收起";
            this.btn_shrink_msg_bottom.Click += new System.EventHandler(this.btn_shrink_msg_bottom_Click);
            // 
            // webBrowser_msg_history
            // 
            this.webBrowser_msg_history.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webBrowser_msg_history.Location = new System.Drawing.Point(0, 238);
            this.webBrowser_msg_history.Name = "webBrowser_msg_history";
            this.webBrowser_msg_history.Size = new System.Drawing.Size(235, 254);
            this.webBrowser_msg_history.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_msg_history_DocumentCompleted);
            // 
            // txt_meeting_id
            // 
            this.txt_meeting_id.Name = "txt_meeting_id";
            this.txt_meeting_id.Visible = false;
            // 
            // txt_meeting_mainer
            // 
            this.txt_meeting_mainer.Name = "txt_meeting_mainer";
            this.txt_meeting_mainer.Visible = false;
            // 
            // txt_meeting_state
            // 
            this.txt_meeting_state.Name = "txt_meeting_state";
            this.txt_meeting_state.Visible = false;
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
            // txt_send_file_msg
            // 
            this.txt_send_file_msg.Name = "txt_send_file_msg";
            this.txt_send_file_msg.Visible = false;
            // 
            // rtbRecv
            // 
            this.rtbRecv.Name = "rtbRecv";
            this.rtbRecv.Visible = false;
            // 
            // rtbSend
            // 
            this.rtbSend.Name = "rtbSend";
            this.rtbSend.Visible = false;
            // 
            // FormMeeting
            // 
            this.AllowDrop = true;
            this.CanResize = true;
            this.ClientSize = new System.Drawing.Size(700, 560);
            this.Controls.Add(this.panel_recieve_files);
            this.Controls.Add(this.panel_font);
            this.Controls.Add(this.btn_show_msg_log);
            this.Controls.Add(this.btn_refresh);
            this.Controls.Add(this.btn_show_msg_log_more);
            this.Controls.Add(this.pictureBox_user_head);
            this.Controls.Add(this.btn_chat);
            this.Controls.Add(this.btn_server);
            this.Controls.Add(this.btn_send_email);
            this.Controls.Add(this.btn_show_all_msg_log);
            this.Controls.Add(this.btn_new_meeting);
            this.Controls.Add(this.btn_more_tool);
            this.Controls.Add(this.tabControl_main);
            this.Controls.Add(this.btn_font);
            this.Controls.Add(this.btn_face_pictrue);
            this.Controls.Add(this.btn_cut_picture);
            this.Controls.Add(this.btn_cut_pictrue_more);
            this.Controls.Add(this.btn_upload_pictrue);
            this.Controls.Add(this.btn_upload_file);
            this.Controls.Add(this.panel_send_msg_input);
            this.Controls.Add(this.btn_exit);
            this.Controls.Add(this.label_shortcut_tips);
            this.Controls.Add(this.btSend);
            this.Controls.Add(this.btn_switch_short_key);
            this.Controls.Add(this.txt_meeting_id);
            this.Controls.Add(this.txt_meeting_mainer);
            this.Controls.Add(this.txt_meeting_state);
            this.Controls.Add(this.txt_sendto_username);
            this.Controls.Add(this.txt_sendto_name);
            this.Controls.Add(this.txt_send_file_msg);
            this.Controls.Add(this.rtbRecv);
            this.Controls.Add(this.rtbSend);
            this.Icon = global::SYBELOR.Properties.Resources.cs_ico;
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.Name = "FormMeeting";
            this.ShowInTaskbar = true;
            this.Text = "群会议";
            this.Load += new System.EventHandler(this.FormMeeting_Load);
            this.SizeChanged += new System.EventHandler(this.FormMeeting_SizeChanged);
            this.Click += new System.EventHandler(this.FormMeeting_Click);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormMeeting_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FormMeeting_DragEnter);
            this.Menu_more.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_user_head)).EndInit();
            this.tabControl_main.ResumeLayout(false);
            this.tabPage_chat.ResumeLayout(false);
            this.tabPage_file.ResumeLayout(false);
            this.panel_offline_send_file.ResumeLayout(false);
            this.panel_offline_send_file.PerformLayout();
            this.Panel_meeting_file_list.ResumeLayout(false);
            this.tabPage_email.ResumeLayout(false);
            this.panel_font.ResumeLayout(false);
            this.panel_send_msg_input.ResumeLayout(false);
            this.panel_recieve_files.ResumeLayout(false);
            this.panel_recieve_files.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Enabled at design time with a 1000 ms interval, so it starts ticking as soon as the form
        /// is built, before Load runs.
        /// </summary>
        private System.Windows.Forms.Timer timer_new_msg_disposing;
        private CCWin.SkinControl.SkinContextMenuStrip Menu_more;
        private System.Windows.Forms.ToolStripMenuItem 更换群图标ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 查看修改群资料ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 转让本群ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 停用本群ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 启用本群ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 解散本群ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 退出本群ToolStripMenuItem;
        private System.Windows.Forms.PictureBox pictureBox_user_head;
        private CCWin.SkinControl.SkinButton btn_chat;
        private CCWin.SkinControl.SkinButton btn_server;
        private CCWin.SkinControl.SkinButton btn_send_email;
        private CCWin.SkinControl.SkinButton btn_show_all_msg_log;
        private CCWin.SkinControl.SkinButton btn_new_meeting;
        private CCWin.SkinControl.SkinButton btn_more_tool;
        private CCWin.SkinControl.SkinTabControl tabControl_main;
        private System.Windows.Forms.TabPage tabPage_chat;
        private System.Windows.Forms.WebBrowser webBrowser_show_msg;
        private System.Windows.Forms.TabPage tabPage_file;
        private System.Windows.Forms.Panel panel_offline_send_file;
        private CCWin.SkinControl.SkinButton btn_add_offline_file;
        private CCWin.SkinControl.SkinButton btn_send_server_file;
        private CCWin.SkinControl.SkinButton btn_cancel_server_file;
        private CCWin.SkinControl.SkinLabel label_send_server_file;
        /// <summary>
        /// Check boxes choose which files are sent or cancelled. The columns are name, size and
        /// status, with status at SubItems[2].
        /// </summary>
        private System.Windows.Forms.ListView LV_offline_send_file;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private CCWin.SkinControl.SkinProgressBar progressBar_send_server_file;
        private CCWin.SkinControl.SkinLabel lblState;
        private CCWin.SkinControl.SkinLabel Label_meeting_file_list;
        private CCWin.SkinControl.SkinButton btn_show_more_file;
        private System.Windows.Forms.Panel Panel_meeting_file_list;
        private System.Windows.Forms.WebBrowser webBrowser_meeting_file_list;
        private System.Windows.Forms.TabPage tabPage_email;
        private System.Windows.Forms.WebBrowser webBrowser_send_email;
        private System.Windows.Forms.Panel panel_font;
        private System.Windows.Forms.ComboBox combo_font_family;
        private System.Windows.Forms.ComboBox combo_font_size;
        private CCWin.SkinControl.SkinButton btn_font_bold;
        private CCWin.SkinControl.SkinButton btn_font_italic;
        private CCWin.SkinControl.SkinButton btn_font_underline;
        private CCWin.SkinControl.SkinButton btn_font_fgcolor;
        private CCWin.SkinControl.SkinButton btn_font_fbcolor;
        private CCWin.SkinControl.SkinButton btn_clear_html;
        private CCWin.SkinControl.SkinButton btn_font;
        private CCWin.SkinControl.SkinButton btn_face_pictrue;
        private CCWin.SkinControl.SkinButton btn_cut_picture;
        private CCWin.SkinControl.SkinButton btn_cut_pictrue_more;
        private CCWin.SkinControl.SkinButton btn_upload_pictrue;
        /// <summary>
        /// Wired to btn_server_Click, so this button opens the group-file tab instead of uploading
        /// anything directly.
        /// </summary>
        private CCWin.SkinControl.SkinButton btn_upload_file;
        private CCWin.SkinControl.SkinButton btn_show_msg_log;
        private CCWin.SkinControl.SkinButton btn_refresh;
        private CCWin.SkinControl.SkinButton btn_show_msg_log_more;
        private System.Windows.Forms.Panel panel_send_msg_input;
        private System.Windows.Forms.WebBrowser webBrowser_send_msg;
        private CCWin.SkinControl.SkinButton btn_exit;
        private CCWin.SkinControl.SkinLabel label_shortcut_tips;
        private CCWin.SkinControl.SkinButton btSend;
        private CCWin.SkinControl.SkinButton btn_switch_short_key;
        private System.Windows.Forms.Panel panel_recieve_files;
        private System.Windows.Forms.LinkLabel linkLabel_meeting_user;
        private CCWin.SkinControl.SkinButton btn_invite;
        private CCWin.SkinControl.SkinButton btn_refresh_user_list;
        private System.Windows.Forms.WebBrowser webBrowser_user_list;
        private System.Windows.Forms.TextBox txt_search_msg;
        private CCWin.SkinControl.SkinButton btn_search_msg;
        private CCWin.SkinControl.SkinButton btn_refresh_msg_log;
        private CCWin.SkinControl.SkinButton btn_shrink_msg_bottom;
        private System.Windows.Forms.WebBrowser webBrowser_msg_history;
        /// <summary>
        /// The hidden boxes from here to txt_send_file_msg carry state between handlers. The id
        /// comes from Tag, and the host, state and member lists come from get_meeting_username.
        /// </summary>
        private System.Windows.Forms.TextBox txt_meeting_id;
        private System.Windows.Forms.TextBox txt_meeting_mainer;
        private System.Windows.Forms.TextBox txt_meeting_state;
        private System.Windows.Forms.TextBox txt_sendto_username;
        private System.Windows.Forms.TextBox txt_sendto_name;
        private System.Windows.Forms.TextBox txt_send_file_msg;
        private System.Windows.Forms.RichTextBox rtbRecv;
        private System.Windows.Forms.RichTextBox rtbSend;
    }
}
