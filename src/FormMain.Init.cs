using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Media;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using UserStateMonitor;

namespace SYBELOR
{
    partial class FormMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private QXinRunner QXin;
        private OleDbConnection conn = new OleDbConnection("provider=Microsoft.Jet.OLEDB.4.0;data source=" + Application.StartupPath + "\\jalnevik.mdb");  //用于配置文件读取等
        private Stack<QXinUserUI> StaWaitUsers = new Stack<QXinUserUI>();   //对话窗口未打开时收到消息的用户，托盘双击时打开
        private SoundPlayer SoundMsg = new SoundPlayer(Path.Combine(Application.StartupPath, "msg.wav"));   //新消息提示音
        private SoundPlayer play = new SoundPlayer(Path.Combine(Application.StartupPath, "clock.wav"));     //整点报时声音
        private frmBalloonTip frmMsg = null;
        private frmNote frmNote = null;
        private Thread ThreSend;

        //消息服务器连接
        private TcpClient client;
        private NetworkStream networkStream;
        private ManualResetEvent allDone = new ManualResetEvent(false);
        /// <summary>
        /// This decoder is shared by the single read loop; resetting or replacing it mid-stream
        /// would lose a half-received character.
        /// </summary>
        private Decoder recvDecoder = Encoding.UTF8.GetDecoder();
        private string recvString = "";
        private delegate void SetListBoxCallback(string str);
        private SetListBoxCallback setListBoxCallback;

        private int verify_cpu_sn = 0;            //1：账号已在别处登录
        private int free_user_title_flag = 0;
        private int RequestRemoteDesk_flag = 0;
        private int AcceptRemoteDesk_flag = 0;
        private int kill_vnc_close_flag = 0;
        private int window_focused_flag = 0;
        private int window_focused_check_flag = 0;
        private int LodopCheckErrorTimes = 0;
        private int new_msg_flag = 0;
        private string new_email_num = "0";
        private string new_notice_num = "0";
        private string MIS_server_status = "offline";
        private string DeskICOStatus = "0";       //桌面显示：0 网页，1 在线人员网页，2 局域网用户，3 开发模式
        private string sURL = "";
        private string PCIP = "";
        private string WMPFile = "";
        private DateTime LastWindowActiveTime = DateTime.Now;
        private DateTime LastLodopCheckTime = DateTime.Now;
        private DateTime LastOnlineuserUpdateTime = DateTime.Now;
        private DateTime LastMouseDoubleClickTime = DateTime.Now;
        private bool shark = false;               //托盘图标闪烁
        private bool NewMsgshark = false;         //新消息标签闪烁
        private bool docked = false;              //已停靠在屏幕边缘
        private Size sLastSize;
        private bool monitor_off_flag = false;

        [DllImport("user32.dll")]
        private static extern IntPtr GetActiveWindow();

        public FormMain()
        {
            InitializeComponent();
            setListBoxCallback = new SetListBoxCallback(SetListBox);
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            // The handler ignores sender and e, so passing null is enough to fill in the name and
            // avatar at startup.
            btn_refresh_Click(null, null);
            textBox_ServerIp.Text = Data.MsgServerIP;
            textBox_IpAdress_Port.Text = Data.MsgServerPort;
            //局域网通讯：本程序的机器名为“IP|提示音文件|用户名|部门”
            try
            {
                string MyIP = QXinRunner.BindIP;
                foreach (IPAddress ip in Dns.GetHostAddresses(Dns.GetHostName()))
                {
                    if (MyIP == "0.0.0.0" && ip.AddressFamily == AddressFamily.InterNetwork)
                    {
                        MyIP = ip.ToString();
                    }
                }
                // The second field is left empty, so the PC name reads "IP||user|dept".
                QXin = new QXinRunner(new RecvCallBack(RecvMsg), new UpdateListCallBack(UpdateUserList), Data.MyName, MyIP + "||" + Data.UserName + "|" + Data.UserDept);
            }
            catch (Exception ex)
            {
                ListBoxAdd("局域网通讯启动失败：" + ex.Message);
            }
            Hotkey.Regist(this.Handle, HotkeyModifiers.MOD_CONTROL | HotkeyModifiers.MOD_ALT, Keys.Z, new Hotkey.HotKeyCallBackHanlder(closeOrOpen));
            UserActivityMonitor.Start();
            timer_Send_Get_New_Msg.Start();
            timer_alert_clock.Start();
            button_Start_Listen_Click(sender, e);
        }

        //局域网用户列表变化：更新用户树，保留已有用户的对话窗口
        private void UpdateUserList(List<QXinUser> Users)
        {
            // The QXin callback can arrive on a worker thread. BeginInvoke queues the update on
            // the UI thread and returns without waiting.
            if (this.InvokeRequired || tvUsersList.InvokeRequired)
            {
                this.BeginInvoke(new UpdateListCallBack(UpdateUserList), Users);
                return;
            }
            TreeNode root = tvUsersList.Nodes[0];
            string p2pUsers = "";
            // Walking backwards keeps RemoveAt from shifting nodes that have not been checked yet.
            // Users are matched by IPAddress only.
            for (int i = root.Nodes.Count - 1; i >= 0; i--)
            {
                if (!Users.Exists(u => u.IPAddress == ((QXinUserUI)root.Nodes[i].Tag).IPAddress))
                {
                    root.Nodes.RemoveAt(i);
                }
            }
            foreach (QXinUser u in Users)
            {
                TreeNode node = null;
                foreach (TreeNode n in root.Nodes)
                {
                    if (((QXinUserUI)n.Tag).IPAddress == u.IPAddress) node = n;
                }
                if (node == null)
                {
                    node = root.Nodes.Add(u.Name);
                    // An existing QXinUserUI is reused so state attached to it survives; a plain
                    // QXinUser is wrapped in a new one.
                    node.Tag = u as QXinUserUI ?? new QXinUserUI(u.Name, u.PCName, u.IPAddress);
                    node.ImageIndex = 2;
                    node.SelectedImageIndex = 2;
                }
                ((QXinUserUI)node.Tag).Name = u.Name;
                ((QXinUserUI)node.Tag).PCName = u.PCName;
                node.Text = u.Name;
                p2pUsers = p2pUsers + ";" + u.Name + "," + u.PCName + "," + u.IPAddress;
            }
            Data.P2PUserListArray = p2pUsers;
            root.Expand();
        }

        /// <summary>
        /// Returns null when no node has this IP. Every child node must carry a QXinUserUI tag, or
        /// the cast throws.
        /// </summary>
        private QXinUserUI TreeViewFind(string ip)
        {
            foreach (TreeNode node in tvUsersList.Nodes[0].Nodes)
            {
                if (((QXinUserUI)node.Tag).IPAddress == ip)
                {
                    return (QXinUserUI)node.Tag;
                }
            }
            return null;
        }

        //热键及无操作锁定：关闭或打开显示器
        private void closeOrOpen()
        {
            if (monitor_off_flag)
            {
                MonitorControl.TurnOn();
            }
            else
            {
                MonitorControl.TurnOff();
            }
            // The flag tracks only this program's own toggles; a monitor woken by other means
            // still counts as off here.
            monitor_off_flag = !monitor_off_flag;
        }

        //向消息服务器发送一行指令
        private void SendString(string str)
        {
            // If the connection was never made or has dropped, the write fails and the error is
            // only logged. The line is not queued for resending.
            try
            {
                // The server reads commands line by line, so each one ends with CRLF.
                byte[] bytes = Encoding.UTF8.GetBytes(str + "\r\n");
                client.GetStream().Write(bytes, 0, bytes.Length);
            }
            catch (Exception ex)
            {
                ListBoxAdd("发送失败：" + ex.Message);
            }
        }

        //读取消息服务器转来的指令：online|...、sendmsg|发送人|接收人|||、sendmeeting|发送人|群号|接收人||
        private void ReadCallback(IAsyncResult ar)
        {
            ReadObject readObject = (ReadObject)ar.AsyncState;
            try
            {
                int count = readObject.netStream.EndRead(ar);
                // A zero-byte read means the server closed the connection. A stream that is no
                // longer the current networkStream belongs to an earlier connection, so its read
                // loop ends here instead of feeding stale data into recvString.
                if (count == 0 || readObject.netStream != networkStream)
                {
                    readObject.netStream.Close();
                    return;
                }
                char[] chars = new char[count];
                // recvDecoder keeps its state between reads, so a UTF-8 character split across two
                // reads is finished on the next call instead of becoming garbage.
                recvString += new string(chars, 0, recvDecoder.GetChars(readObject.bytes, 0, count, chars, 0));
                // Only complete lines are handled; any text after the last '\n' stays in
                // recvString and is joined to the next read.
                while (recvString.IndexOf('\n') > -1)
                {
                    string line = recvString.Substring(0, recvString.IndexOf('\n')).TrimEnd('\r');
                    recvString = recvString.Substring(recvString.IndexOf('\n') + 1);
                    string[] cmd = line.Split('|');
                    // Any line from the server counts as a sign of life, whatever its command.
                    Data.LastRecieveOnlineTime = DateTime.Now;
                    ListBoxAdd(line);
                    // The length check guards the index into cmd; a short or unknown line is only
                    // logged.
                    if (cmd[0] == "sendmsg" && cmd.Length > 2)
                    {
                        // Removing ",name," and then appending "name," keeps each name once and
                        // moves it to the end. For example, ",a,b," with a gives ",b,a,". The
                        // match needs the list to start with a comma.
                        Data.NewMsgReceiveUserName = Data.NewMsgReceiveUserName.Replace("," + cmd[1] + ",", ",") + cmd[1] + ",";
                        Data.SendMsgToUser = Data.SendMsgToUser + cmd[1] + ",";
                    }
                    if (cmd[0] == "sendmeeting" && cmd.Length > 2)
                    {
                        // The same dedup-and-append as above, keyed by the group id in field 2
                        // rather than the sender.
                        Data.NewMeetingReceiveID = Data.NewMeetingReceiveID.Replace("," + cmd[2] + ",", ",") + cmd[2] + ",";
                        Data.SendMeetingToID = Data.SendMeetingToID + cmd[2] + ",";
                    }
                }
                // The next read is started only after this buffer is fully parsed. After an
                // exception the catch does not restart it, so reading stops until a new connection
                // is made.
                readObject.netStream.BeginRead(readObject.bytes, 0, readObject.bytes.Length, new AsyncCallback(ReadCallback), readObject);
            }
            catch (Exception ex)
            {
                ListBoxAdd(ex.Message);
            }
        }

        private void ListBoxAdd(string str)
        {
            if (listBox_Status.InvokeRequired)
            {
                // Invoke blocks the caller, such as the read callback, until the UI thread has
                // added the line.
                listBox_Status.Invoke(setListBoxCallback, str);
            }
            else
            {
                SetListBox(str);
            }
        }

        private void SetListBox(string str)
        {
            listBox_Status.Items.Add(str);
            // Selecting the last item scrolls the list to the newest entry.
            listBox_Status.SelectedIndex = listBox_Status.Items.Count - 1;
        }

        //后台读取新消息，服务器返回：有新消息的用户(,分隔)|有新消息的群(,分隔)|新邮件数|新通知数|
        private void SendMethod()
        {
            Data.timer_Get_New_Msg_Time = DateTime.Now;
            window_focused_check_flag = 1;
            sURL = "http://" + Data.MISIP + "/mis/pc_desk/get_new_msg_num.aspx?tokenusername=" + Data.UserName + "&hardware=" + Data.CPUSerialNumber;
            string sResult = "";
            try
            {
                sResult = HttpUtility.UrlDecode(Data.HttpGet(sURL, ""), Encoding.UTF8);
            }
            catch (Exception)
            {
                // A failed request is dropped silently, and the counters keep their previous
                // values until the next poll.
                return;
            }
            string[] ss = sResult.Split('|');
            // A reply with fewer than four fields is ignored as a whole, so it cannot half-update
            // the counters.
            if (ss.Length < 4)
            {
                return;
            }
            foreach (string sUser in ss[0].Split(','))
            {
                // Empty entries come from a trailing or empty field and are skipped. The same
                // dedup-and-append is used as for server lines.
                if (sUser != "") Data.NewMsgReceiveUserName = Data.NewMsgReceiveUserName.Replace("," + sUser + ",", ",") + sUser + ",";
            }
            foreach (string sMeetingID in ss[1].Split(','))
            {
                if (sMeetingID != "") Data.NewMeetingReceiveID = Data.NewMeetingReceiveID.Replace("," + sMeetingID + ",", ",") + sMeetingID + ",";
            }
            new_email_num = ss[2];
            new_notice_num = ss[3];
            Data.NewMsg_Chat = ss[0] == "" ? "" : "您有新的即时消息";
            Data.NewMsg_meeting = ss[1] == "" ? "" : "您有新的群会议消息";
            Data.NewMsg_Email = new_email_num == "0" ? "" : "您有" + new_email_num + "封新邮件";
            Data.NewMsg_Notice = new_notice_num == "0" ? "" : "您有" + new_notice_num + "条新通知";
            // The flag is 1 when any of the four prompts is non-empty. For example, "0" mails and
            // "0" notices with no chat or group ids give 0.
            new_msg_flag = (Data.NewMsg_Chat + Data.NewMsg_meeting + Data.NewMsg_Email + Data.NewMsg_Notice) == "" ? 0 : 1;
            // Invoke waits until the buttons are updated. The blink timers start only when there
            // is something new, and nothing here stops them.
            this.Invoke(new MethodInvoker(delegate
            {
                btn_new_email.Text = new_email_num;
                btn_new_email.ForeColor = new_email_num == "0" ? Color.Black : Color.Red;
                btn_newmsg.Text = new_notice_num;
                btn_newmsg.ForeColor = new_notice_num == "0" ? Color.Black : Color.Red;
                if (new_msg_flag == 1)
                {
                    Notifytimer.Start();
                    NewMsgTimer.Start();
                }
            }));
        }

        //刷新界面：姓名、头像及当前标签页
        private void btn_refresh_Click(object sender, EventArgs e)
        {
            label_user_name.Text = Data.MyName;
            pictureBox_user_head.ImageLocation = "http://" + Data.MISIP + "/Files/user_pic/" + Data.UserName + ".jpg";
            // The flag is raised for the window-tab refresh, which runs elsewhere.
            Data.update_window_tab_flag = 1;
        }

        //我的资料
        private void pictureBox_user_head_Click(object sender, EventArgs e)
        {
            FormPersonInf form_Header = new FormPersonInf();
            form_Header.webBrowser_Person_Info.Navigate("http://" + Data.MISIP + "/mis/address_book/show_person_inf_mini.asp?username=" + Data.UserName + "&tokenusername=" + Data.UserName + "&tokenkey=" + Data.TokenKey(""));
            form_Header.Location = new Point(this.Left + 10, this.Top + 50);
            // ShowDialog blocks this handler until the profile window closes.
            form_Header.ShowDialog();
        }

        private void 记事本NToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("notepad.exe");
            }
            catch (Exception ex)
            {
                MessageBox.Show("无法打开窗口，错误" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void 计算器CToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("calc.exe");
            }
            catch (Exception ex)
            {
                MessageBox.Show("无法打开窗口，错误" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("本地网在线人员");
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.MainMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menu_my_info = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_msg_view = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_change_pw = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemNote = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemCalcu = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_lock_me = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_log_off = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSwitchMoulde = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.单位会议通知ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.公文通知浏览ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.工作报告提交ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.我的个人文档ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.单位共享文档ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.发邮件ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.收件箱ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.申请工作流ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.工作流管理ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.新增备忘录ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.备忘录管理ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.个人通讯录ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.单位通讯录ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.外部通讯录ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.我的工作日志ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.他人工作日志ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.新增工作计划ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.工作计划管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.新增联络单ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.联络单管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.审核联络单ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_more_tool = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.记事本NToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.计算器CToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.音乐播放器MToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.快捷记事FToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDesk = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.本地网在线人员ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.进入开发模式ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBox_user_head = new System.Windows.Forms.PictureBox();
            this.label_user_name = new System.Windows.Forms.Label();
            this.btn_new_email = new System.Windows.Forms.Button();
            this.btn_newmsg = new System.Windows.Forms.Button();
            this.btn_refresh = new System.Windows.Forms.Button();
            this.btn_Swicth_Moudle = new System.Windows.Forms.Button();
            this.pictureBox_desk_more = new System.Windows.Forms.PictureBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.imageList_tab = new System.Windows.Forms.ImageList(this.components);
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tvUsersList = new System.Windows.Forms.TreeView();
            this.imageList_users = new System.Windows.Forms.ImageList(this.components);
            this.groupBox_status = new System.Windows.Forms.GroupBox();
            this.listBox_Status = new System.Windows.Forms.ListBox();
            this.textBox_ServerIp = new System.Windows.Forms.TextBox();
            this.textBox_IpAdress_Port = new System.Windows.Forms.TextBox();
            this.button_Start_Listen = new System.Windows.Forms.Button();
            this.webBrowser_desk = new System.Windows.Forms.WebBrowser();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.webBrowser_meeting_list = new System.Windows.Forms.WebBrowser();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.webBrowser_new_msg = new System.Windows.Forms.WebBrowser();
            this.btn_setup = new System.Windows.Forms.Button();
            this.btn_about = new System.Windows.Forms.Button();
            this.btn_lock = new System.Windows.Forms.Button();
            this.btn_info = new System.Windows.Forms.Button();
            this.btBroadCast = new System.Windows.Forms.Button();
            this.btn_alert_clock = new System.Windows.Forms.Button();
            this.btn_music_play = new System.Windows.Forms.Button();
            this.btn_fast_record = new System.Windows.Forms.Button();
            this.btn_note_more = new System.Windows.Forms.Button();
            this.skinButton3 = new System.Windows.Forms.Button();
            this.axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timer_Send_Get_New_Msg = new System.Windows.Forms.Timer(this.components);
            this.Notifytimer = new System.Windows.Forms.Timer(this.components);
            this.NewMsgTimer = new System.Windows.Forms.Timer(this.components);
            this.timer_alert_clock = new System.Windows.Forms.Timer(this.components);
            this.MainMenu.SuspendLayout();
            this.MenuSwitchMoulde.SuspendLayout();
            this.Menu_more_tool.SuspendLayout();
            this.MenuDesk.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_user_head)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_desk_more)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox_status.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).BeginInit();
            this.SuspendLayout();
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.MainMenu;
            this.notifyIcon.Icon = global::SYBELOR.Properties.Resources.cs_ico;
            this.notifyIcon.Text = "SYBELOR";
            this.notifyIcon.Visible = true;
            this.notifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseClick);
            this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDoubleClick);
            // 
            // MainMenu
            // 
            this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu_my_info,
            this.menu_msg_view,
            this.menu_change_pw,
            this.MenuItemNote,
            this.MenuItemCalcu,
            this.menu_lock_me,
            this.menu_log_off});
            this.MainMenu.Name = "MainMenu";
            this.MainMenu.Size = new System.Drawing.Size(161, 158);
            this.MainMenu.Opening += new System.ComponentModel.CancelEventHandler(this.MainMenu_Opening);
            // 
            // menu_my_info
            // 
            this.menu_my_info.Name = "menu_my_info";
            this.menu_my_info.Size = new System.Drawing.Size(160, 22);
            this.menu_my_info.Text = "我的资料";
            this.menu_my_info.Click += new System.EventHandler(this.menu_my_info_Click);
            // 
            // menu_msg_view
            // 
            this.menu_msg_view.Name = "menu_msg_view";
            this.menu_msg_view.Size = new System.Drawing.Size(160, 22);
            this.menu_msg_view.Text = "通话管理";
            this.menu_msg_view.Click += new System.EventHandler(this.menu_msg_view_Click);
            // 
            // menu_change_pw
            // 
            this.menu_change_pw.Name = "menu_change_pw";
            this.menu_change_pw.Size = new System.Drawing.Size(160, 22);
            this.menu_change_pw.Text = "修改密码";
            this.menu_change_pw.Click += new System.EventHandler(this.menu_change_pw_Click);
            // 
            // MenuItemNote
            // 
            this.MenuItemNote.Name = "MenuItemNote";
            this.MenuItemNote.Size = new System.Drawing.Size(160, 22);
            this.MenuItemNote.Text = "记事本";
            this.MenuItemNote.Click += new System.EventHandler(this.MenuItemNote_Click);
            // 
            // MenuItemCalcu
            // 
            this.MenuItemCalcu.Name = "MenuItemCalcu";
            this.MenuItemCalcu.Size = new System.Drawing.Size(160, 22);
            this.MenuItemCalcu.Text = "计算器";
            this.MenuItemCalcu.Click += new System.EventHandler(this.MenuItemCalcu_Click);
            // 
            // menu_lock_me
            // 
            this.menu_lock_me.Name = "menu_lock_me";
            this.menu_lock_me.Size = new System.Drawing.Size(160, 22);
            this.menu_lock_me.Text = "锁定";
            this.menu_lock_me.Click += new System.EventHandler(this.menu_lock_me_Click);
            // 
            // menu_log_off
            // 
            this.menu_log_off.Name = "menu_log_off";
            this.menu_log_off.Size = new System.Drawing.Size(160, 22);
            this.menu_log_off.Text = "注销/切换用户";
            this.menu_log_off.Click += new System.EventHandler(this.menu_log_off_Click);
            // 
            // MenuSwitchMoulde
            // 
            this.MenuSwitchMoulde.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.单位会议通知ToolStripMenuItem,
            this.公文通知浏览ToolStripMenuItem,
            this.工作报告提交ToolStripMenuItem,
            this.我的个人文档ToolStripMenuItem,
            this.单位共享文档ToolStripMenuItem,
            this.发邮件ToolStripMenuItem1,
            this.收件箱ToolStripMenuItem1,
            this.申请工作流ToolStripMenuItem,
            this.工作流管理ToolStripMenuItem1,
            this.新增备忘录ToolStripMenuItem,
            this.备忘录管理ToolStripMenuItem1,
            this.个人通讯录ToolStripMenuItem,
            this.单位通讯录ToolStripMenuItem,
            this.外部通讯录ToolStripMenuItem,
            this.我的工作日志ToolStripMenuItem,
            this.他人工作日志ToolStripMenuItem,
            this.新增工作计划ToolStripMenuItem,
            this.工作计划管理ToolStripMenuItem,
            this.新增联络单ToolStripMenuItem,
            this.联络单管理ToolStripMenuItem,
            this.审核联络单ToolStripMenuItem});
            this.MenuSwitchMoulde.Name = "MenuSwitchMoulde";
            this.MenuSwitchMoulde.Size = new System.Drawing.Size(149, 466);
            // 
            // 单位会议通知ToolStripMenuItem
            // 
            this.单位会议通知ToolStripMenuItem.Name = "单位会议通知ToolStripMenuItem";
            this.单位会议通知ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.单位会议通知ToolStripMenuItem.Text = "单位会议通知";
            this.单位会议通知ToolStripMenuItem.Click += new System.EventHandler(this.单位会议通知ToolStripMenuItem_Click);
            // 
            // 公文通知浏览ToolStripMenuItem
            // 
            this.公文通知浏览ToolStripMenuItem.Name = "公文通知浏览ToolStripMenuItem";
            this.公文通知浏览ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.公文通知浏览ToolStripMenuItem.Text = "公文通知浏览";
            this.公文通知浏览ToolStripMenuItem.Click += new System.EventHandler(this.公文通知浏览ToolStripMenuItem_Click);
            // 
            // 工作报告提交ToolStripMenuItem
            // 
            this.工作报告提交ToolStripMenuItem.Name = "工作报告提交ToolStripMenuItem";
            this.工作报告提交ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.工作报告提交ToolStripMenuItem.Text = "工作报告提交";
            this.工作报告提交ToolStripMenuItem.Click += new System.EventHandler(this.工作报告提交ToolStripMenuItem_Click);
            // 
            // 我的个人文档ToolStripMenuItem
            // 
            this.我的个人文档ToolStripMenuItem.Name = "我的个人文档ToolStripMenuItem";
            this.我的个人文档ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.我的个人文档ToolStripMenuItem.Text = "我的个人文档";
            this.我的个人文档ToolStripMenuItem.Click += new System.EventHandler(this.我的个人文档ToolStripMenuItem_Click);
            // 
            // 单位共享文档ToolStripMenuItem
            // 
            this.单位共享文档ToolStripMenuItem.Name = "单位共享文档ToolStripMenuItem";
            this.单位共享文档ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.单位共享文档ToolStripMenuItem.Text = "单位共享文档";
            this.单位共享文档ToolStripMenuItem.Click += new System.EventHandler(this.单位共享文档ToolStripMenuItem_Click);
            // 
            // 发邮件ToolStripMenuItem1
            // 
            this.发邮件ToolStripMenuItem1.Name = "发邮件ToolStripMenuItem1";
            this.发邮件ToolStripMenuItem1.Size = new System.Drawing.Size(148, 22);
            this.发邮件ToolStripMenuItem1.Text = "发邮件";
            this.发邮件ToolStripMenuItem1.Click += new System.EventHandler(this.发邮件ToolStripMenuItem1_Click);
            // 
            // 收件箱ToolStripMenuItem1
            // 
            this.收件箱ToolStripMenuItem1.Name = "收件箱ToolStripMenuItem1";
            this.收件箱ToolStripMenuItem1.Size = new System.Drawing.Size(148, 22);
            this.收件箱ToolStripMenuItem1.Text = "收件箱";
            this.收件箱ToolStripMenuItem1.Click += new System.EventHandler(this.收件箱ToolStripMenuItem1_Click);
            // 
            // 申请工作流ToolStripMenuItem
            // 
            this.申请工作流ToolStripMenuItem.Name = "申请工作流ToolStripMenuItem";
            this.申请工作流ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.申请工作流ToolStripMenuItem.Text = "申请工作流";
            this.申请工作流ToolStripMenuItem.Click += new System.EventHandler(this.申请工作流ToolStripMenuItem_Click);
            // 
            // 工作流管理ToolStripMenuItem1
            // 
            this.工作流管理ToolStripMenuItem1.Name = "工作流管理ToolStripMenuItem1";
            this.工作流管理ToolStripMenuItem1.Size = new System.Drawing.Size(148, 22);
            this.工作流管理ToolStripMenuItem1.Text = "工作流管理";
            this.工作流管理ToolStripMenuItem1.Click += new System.EventHandler(this.工作流管理ToolStripMenuItem1_Click);
            // 
            // 新增备忘录ToolStripMenuItem
            // 
            this.新增备忘录ToolStripMenuItem.Name = "新增备忘录ToolStripMenuItem";
            this.新增备忘录ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.新增备忘录ToolStripMenuItem.Text = "新增备忘录";
            this.新增备忘录ToolStripMenuItem.Click += new System.EventHandler(this.新增备忘录ToolStripMenuItem_Click);
            // 
            // 备忘录管理ToolStripMenuItem1
            // 
            this.备忘录管理ToolStripMenuItem1.Name = "备忘录管理ToolStripMenuItem1";
            this.备忘录管理ToolStripMenuItem1.Size = new System.Drawing.Size(148, 22);
            this.备忘录管理ToolStripMenuItem1.Text = "备忘录管理";
            this.备忘录管理ToolStripMenuItem1.Click += new System.EventHandler(this.备忘录管理ToolStripMenuItem1_Click);
            // 
            // 个人通讯录ToolStripMenuItem
            // 
            this.个人通讯录ToolStripMenuItem.Name = "个人通讯录ToolStripMenuItem";
            this.个人通讯录ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.个人通讯录ToolStripMenuItem.Text = "个人通讯录";
            this.个人通讯录ToolStripMenuItem.Click += new System.EventHandler(this.个人通讯录ToolStripMenuItem_Click);
            // 
            // 单位通讯录ToolStripMenuItem
            // 
            this.单位通讯录ToolStripMenuItem.Name = "单位通讯录ToolStripMenuItem";
            this.单位通讯录ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.单位通讯录ToolStripMenuItem.Text = "单位通讯录";
            this.单位通讯录ToolStripMenuItem.Click += new System.EventHandler(this.单位通讯录ToolStripMenuItem_Click);
            // 
            // 外部通讯录ToolStripMenuItem
            // 
            this.外部通讯录ToolStripMenuItem.Name = "外部通讯录ToolStripMenuItem";
            this.外部通讯录ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.外部通讯录ToolStripMenuItem.Text = "外部通讯录";
            this.外部通讯录ToolStripMenuItem.Click += new System.EventHandler(this.外部通讯录ToolStripMenuItem_Click);
            // 
            // 我的工作日志ToolStripMenuItem
            // 
            this.我的工作日志ToolStripMenuItem.Name = "我的工作日志ToolStripMenuItem";
            this.我的工作日志ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.我的工作日志ToolStripMenuItem.Text = "我的工作日志";
            this.我的工作日志ToolStripMenuItem.Click += new System.EventHandler(this.我的工作日志ToolStripMenuItem_Click);
            // 
            // 他人工作日志ToolStripMenuItem
            // 
            this.他人工作日志ToolStripMenuItem.Name = "他人工作日志ToolStripMenuItem";
            this.他人工作日志ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.他人工作日志ToolStripMenuItem.Text = "他人工作日志";
            this.他人工作日志ToolStripMenuItem.Click += new System.EventHandler(this.他人工作日志ToolStripMenuItem_Click);
            // 
            // 新增工作计划ToolStripMenuItem
            // 
            this.新增工作计划ToolStripMenuItem.Name = "新增工作计划ToolStripMenuItem";
            this.新增工作计划ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.新增工作计划ToolStripMenuItem.Text = "新增工作计划";
            this.新增工作计划ToolStripMenuItem.Click += new System.EventHandler(this.新增工作计划ToolStripMenuItem_Click);
            // 
            // 工作计划管理ToolStripMenuItem
            // 
            this.工作计划管理ToolStripMenuItem.Name = "工作计划管理ToolStripMenuItem";
            this.工作计划管理ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.工作计划管理ToolStripMenuItem.Text = "工作计划管理";
            this.工作计划管理ToolStripMenuItem.Click += new System.EventHandler(this.工作计划管理ToolStripMenuItem_Click);
            // 
            // 新增联络单ToolStripMenuItem
            // 
            this.新增联络单ToolStripMenuItem.Name = "新增联络单ToolStripMenuItem";
            this.新增联络单ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.新增联络单ToolStripMenuItem.Text = "新增联络单";
            this.新增联络单ToolStripMenuItem.Click += new System.EventHandler(this.新增联络单ToolStripMenuItem_Click);
            // 
            // 联络单管理ToolStripMenuItem
            // 
            this.联络单管理ToolStripMenuItem.Name = "联络单管理ToolStripMenuItem";
            this.联络单管理ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.联络单管理ToolStripMenuItem.Text = "联络单管理";
            this.联络单管理ToolStripMenuItem.Click += new System.EventHandler(this.联络单管理ToolStripMenuItem_Click);
            // 
            // 审核联络单ToolStripMenuItem
            // 
            this.审核联络单ToolStripMenuItem.Name = "审核联络单ToolStripMenuItem";
            this.审核联络单ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.审核联络单ToolStripMenuItem.Text = "审核联络单";
            this.审核联络单ToolStripMenuItem.Click += new System.EventHandler(this.审核联络单ToolStripMenuItem_Click);
            // 
            // Menu_more_tool
            // 
            this.Menu_more_tool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.记事本NToolStripMenuItem,
            this.计算器CToolStripMenuItem,
            this.音乐播放器MToolStripMenuItem,
            this.快捷记事FToolStripMenuItem});
            this.Menu_more_tool.Name = "Menu_more_tool";
            this.Menu_more_tool.Size = new System.Drawing.Size(161, 92);
            // 
            // 记事本NToolStripMenuItem
            // 
            this.记事本NToolStripMenuItem.Name = "记事本NToolStripMenuItem";
            this.记事本NToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.记事本NToolStripMenuItem.Text = "记事本(&N)";
            this.记事本NToolStripMenuItem.Click += new System.EventHandler(this.记事本NToolStripMenuItem_Click);
            // 
            // 计算器CToolStripMenuItem
            // 
            this.计算器CToolStripMenuItem.Name = "计算器CToolStripMenuItem";
            this.计算器CToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.计算器CToolStripMenuItem.Text = "计算器(&C)";
            this.计算器CToolStripMenuItem.Click += new System.EventHandler(this.计算器CToolStripMenuItem_Click);
            // 
            // 音乐播放器MToolStripMenuItem
            // 
            this.音乐播放器MToolStripMenuItem.Name = "音乐播放器MToolStripMenuItem";
            this.音乐播放器MToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.音乐播放器MToolStripMenuItem.Text = "音乐播放器(&M)";
            this.音乐播放器MToolStripMenuItem.Click += new System.EventHandler(this.音乐播放器MToolStripMenuItem_Click);
            // 
            // 快捷记事FToolStripMenuItem
            // 
            this.快捷记事FToolStripMenuItem.Name = "快捷记事FToolStripMenuItem";
            this.快捷记事FToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.快捷记事FToolStripMenuItem.Text = "快捷记事(&F)";
            this.快捷记事FToolStripMenuItem.Click += new System.EventHandler(this.快捷记事FToolStripMenuItem_Click);
            // 
            // MenuDesk
            // 
            this.MenuDesk.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.本地网在线人员ToolStripMenuItem,
            this.进入开发模式ToolStripMenuItem});
            this.MenuDesk.Name = "MenuDesk";
            this.MenuDesk.Size = new System.Drawing.Size(161, 48);
            // 
            // 本地网在线人员ToolStripMenuItem
            // 
            this.本地网在线人员ToolStripMenuItem.Name = "本地网在线人员ToolStripMenuItem";
            this.本地网在线人员ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.本地网在线人员ToolStripMenuItem.Text = "本地网在线人员";
            this.本地网在线人员ToolStripMenuItem.Click += new System.EventHandler(this.本地网在线人员ToolStripMenuItem_Click);
            // 
            // 进入开发模式ToolStripMenuItem
            // 
            this.进入开发模式ToolStripMenuItem.Name = "进入开发模式ToolStripMenuItem";
            this.进入开发模式ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.进入开发模式ToolStripMenuItem.Text = "进入开发模式";
            this.进入开发模式ToolStripMenuItem.Click += new System.EventHandler(this.进入开发模式ToolStripMenuItem_Click);
            // 
            // pictureBox_user_head
            // 
            this.pictureBox_user_head.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox_user_head.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox_user_head.Location = new System.Drawing.Point(8, 8);
            this.pictureBox_user_head.Name = "pictureBox_user_head";
            this.pictureBox_user_head.Size = new System.Drawing.Size(56, 56);
            this.pictureBox_user_head.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox_user_head.TabIndex = 0;
            this.pictureBox_user_head.TabStop = false;
            this.pictureBox_user_head.Click += new System.EventHandler(this.pictureBox_user_head_Click);
            // 
            // label_user_name
            // 
            this.label_user_name.AutoSize = true;
            this.label_user_name.BackColor = System.Drawing.Color.Transparent;
            this.label_user_name.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold);
            this.label_user_name.Location = new System.Drawing.Point(72, 12);
            this.label_user_name.Name = "label_user_name";
            this.label_user_name.Size = new System.Drawing.Size(0, 14);
            this.label_user_name.TabIndex = 1;
            // 
            // btn_new_email
            // 
            this.btn_new_email.Location = new System.Drawing.Point(72, 38);
            this.btn_new_email.Name = "btn_new_email";
            this.btn_new_email.Size = new System.Drawing.Size(44, 24);
            this.btn_new_email.TabIndex = 2;
            this.btn_new_email.Text = "0";
            this.toolTip1.SetToolTip(this.btn_new_email, "新邮件");
            // 
            // btn_newmsg
            // 
            this.btn_newmsg.Location = new System.Drawing.Point(118, 38);
            this.btn_newmsg.Name = "btn_newmsg";
            this.btn_newmsg.Size = new System.Drawing.Size(44, 24);
            this.btn_newmsg.TabIndex = 3;
            this.btn_newmsg.Text = "0";
            this.toolTip1.SetToolTip(this.btn_newmsg, "新通知");
            // 
            // btn_refresh
            // 
            this.btn_refresh.Location = new System.Drawing.Point(164, 38);
            this.btn_refresh.Name = "btn_refresh";
            this.btn_refresh.Size = new System.Drawing.Size(44, 24);
            this.btn_refresh.TabIndex = 4;
            this.btn_refresh.Text = "刷新";
            this.btn_refresh.Click += new System.EventHandler(this.btn_refresh_Click);
            // 
            // btn_Swicth_Moudle
            // 
            this.btn_Swicth_Moudle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Swicth_Moudle.Location = new System.Drawing.Point(210, 38);
            this.btn_Swicth_Moudle.Name = "btn_Swicth_Moudle";
            this.btn_Swicth_Moudle.Size = new System.Drawing.Size(50, 24);
            this.btn_Swicth_Moudle.TabIndex = 5;
            this.btn_Swicth_Moudle.Text = "办公";
            this.btn_Swicth_Moudle.Click += new System.EventHandler(this.btn_Swicth_Moudle_Click);
            // 
            // pictureBox_desk_more
            // 
            this.pictureBox_desk_more.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox_desk_more.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox_desk_more.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox_desk_more.Image = global::SYBELOR.Properties.Resources.Minus;
            this.pictureBox_desk_more.Location = new System.Drawing.Point(244, 72);
            this.pictureBox_desk_more.Name = "pictureBox_desk_more";
            this.pictureBox_desk_more.Size = new System.Drawing.Size(16, 16);
            this.pictureBox_desk_more.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox_desk_more.TabIndex = 6;
            this.pictureBox_desk_more.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox_desk_more, "桌面显示");
            this.pictureBox_desk_more.Click += new System.EventHandler(this.pictureBox_desk_more_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.ImageList = this.imageList_tab;
            this.tabControl1.Location = new System.Drawing.Point(0, 70);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(264, 431);
            this.tabControl1.TabIndex = 7;
            // 
            // imageList_tab
            // 
            this.imageList_tab.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList_tab.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList_tab.Images.Add(global::SYBELOR.Properties.Resources.cs_ico);
            this.imageList_tab.Images.Add(global::SYBELOR.Properties.Resources.company_report);
            this.imageList_tab.Images.Add(global::SYBELOR.Properties.Resources.volume_ico);
            this.imageList_tab.Images.Add(global::SYBELOR.Properties.Resources.cs_16_gray);
            this.imageList_tab.Images.Add(global::SYBELOR.Properties.Resources.cs_ico);
            this.imageList_tab.Images.Add(global::SYBELOR.Properties.Resources.cs_msg_ico);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tvUsersList);
            this.tabPage1.Controls.Add(this.groupBox_status);
            this.tabPage1.Controls.Add(this.webBrowser_desk);
            this.tabPage1.ImageIndex = 0;
            this.tabPage1.Location = new System.Drawing.Point(4, 23);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(256, 404);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "桌面";
            // 
            // tvUsersList
            // 
            this.tvUsersList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvUsersList.ImageIndex = 0;
            this.tvUsersList.ImageList = this.imageList_users;
            this.tvUsersList.Location = new System.Drawing.Point(0, 160);
            this.tvUsersList.Name = "tvUsersList";
            treeNode1.ImageIndex = 0;
            treeNode1.Name = "Node0";
            treeNode1.SelectedImageIndex = 0;
            treeNode1.Text = "本地网在线人员";
            this.tvUsersList.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.tvUsersList.SelectedImageIndex = 0;
            this.tvUsersList.Size = new System.Drawing.Size(256, 244);
            this.tvUsersList.TabIndex = 0;
            this.tvUsersList.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.tvUsersList_AfterCollapse);
            this.tvUsersList.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvUsersList_AfterExpand);
            this.tvUsersList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvUsersList_AfterSelect);
            this.tvUsersList.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvUsersList_NodeMouseDoubleClick);
            // 
            // imageList_users
            // 
            this.imageList_users.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList_users.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList_users.Images.Add(global::SYBELOR.Properties.Resources.Minus_up);
            this.imageList_users.Images.Add(global::SYBELOR.Properties.Resources.Minus);
            this.imageList_users.Images.Add(global::SYBELOR.Properties.Resources.cs_ico);
            // 
            // groupBox_status
            // 
            this.groupBox_status.Controls.Add(this.listBox_Status);
            this.groupBox_status.Controls.Add(this.textBox_ServerIp);
            this.groupBox_status.Controls.Add(this.textBox_IpAdress_Port);
            this.groupBox_status.Controls.Add(this.button_Start_Listen);
            this.groupBox_status.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_status.Location = new System.Drawing.Point(0, 160);
            this.groupBox_status.Name = "groupBox_status";
            this.groupBox_status.Size = new System.Drawing.Size(256, 244);
            this.groupBox_status.TabIndex = 1;
            this.groupBox_status.TabStop = false;
            this.groupBox_status.Text = "消息服务器";
            this.groupBox_status.Visible = false;
            // 
            // listBox_Status
            // 
            this.listBox_Status.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox_Status.HorizontalScrollbar = true;
            this.listBox_Status.ItemHeight = 12;
            this.listBox_Status.Location = new System.Drawing.Point(6, 20);
            this.listBox_Status.Name = "listBox_Status";
            this.listBox_Status.Size = new System.Drawing.Size(244, 184);
            this.listBox_Status.TabIndex = 0;
            this.listBox_Status.SelectedIndexChanged += new System.EventHandler(this.listBox_Status_SelectedIndexChanged);
            // 
            // textBox_ServerIp
            // 
            this.textBox_ServerIp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBox_ServerIp.Location = new System.Drawing.Point(6, 214);
            this.textBox_ServerIp.Name = "textBox_ServerIp";
            this.textBox_ServerIp.Size = new System.Drawing.Size(110, 21);
            this.textBox_ServerIp.TabIndex = 1;
            // 
            // textBox_IpAdress_Port
            // 
            this.textBox_IpAdress_Port.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBox_IpAdress_Port.Location = new System.Drawing.Point(120, 214);
            this.textBox_IpAdress_Port.Name = "textBox_IpAdress_Port";
            this.textBox_IpAdress_Port.Size = new System.Drawing.Size(50, 21);
            this.textBox_IpAdress_Port.TabIndex = 2;
            // 
            // button_Start_Listen
            // 
            this.button_Start_Listen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button_Start_Listen.Location = new System.Drawing.Point(176, 212);
            this.button_Start_Listen.Name = "button_Start_Listen";
            this.button_Start_Listen.Size = new System.Drawing.Size(70, 24);
            this.button_Start_Listen.TabIndex = 3;
            this.button_Start_Listen.Text = "连接";
            this.button_Start_Listen.Click += new System.EventHandler(this.button_Start_Listen_Click);
            // 
            // webBrowser_desk
            // 
            this.webBrowser_desk.Dock = System.Windows.Forms.DockStyle.Top;
            this.webBrowser_desk.Location = new System.Drawing.Point(0, 0);
            this.webBrowser_desk.Name = "webBrowser_desk";
            this.webBrowser_desk.Size = new System.Drawing.Size(256, 160);
            this.webBrowser_desk.TabIndex = 2;
            this.webBrowser_desk.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_desk_DocumentCompleted);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.webBrowser_meeting_list);
            this.tabPage2.ImageIndex = 1;
            this.tabPage2.Location = new System.Drawing.Point(4, 23);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(256, 404);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "群会议";
            // 
            // webBrowser_meeting_list
            // 
            this.webBrowser_meeting_list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser_meeting_list.Location = new System.Drawing.Point(0, 0);
            this.webBrowser_meeting_list.Name = "webBrowser_meeting_list";
            this.webBrowser_meeting_list.Size = new System.Drawing.Size(256, 404);
            this.webBrowser_meeting_list.TabIndex = 0;
            this.webBrowser_meeting_list.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_meeting_list_DocumentCompleted);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.webBrowser_new_msg);
            this.tabPage3.ImageIndex = 3;
            this.tabPage3.Location = new System.Drawing.Point(4, 23);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(256, 404);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "新消息";
            // 
            // webBrowser_new_msg
            // 
            this.webBrowser_new_msg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser_new_msg.Location = new System.Drawing.Point(0, 0);
            this.webBrowser_new_msg.Name = "webBrowser_new_msg";
            this.webBrowser_new_msg.Size = new System.Drawing.Size(256, 404);
            this.webBrowser_new_msg.TabIndex = 0;
            this.webBrowser_new_msg.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_new_msg_DocumentCompleted);
            // 
            // btn_setup
            // 
            this.btn_setup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_setup.Location = new System.Drawing.Point(4, 507);
            this.btn_setup.Name = "btn_setup";
            this.btn_setup.Size = new System.Drawing.Size(50, 24);
            this.btn_setup.TabIndex = 8;
            this.btn_setup.Text = "设置";
            this.btn_setup.Click += new System.EventHandler(this.btn_setup_Click);
            // 
            // btn_about
            // 
            this.btn_about.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_about.Location = new System.Drawing.Point(56, 507);
            this.btn_about.Name = "btn_about";
            this.btn_about.Size = new System.Drawing.Size(50, 24);
            this.btn_about.TabIndex = 9;
            this.btn_about.Text = "关于";
            this.btn_about.Click += new System.EventHandler(this.btn_about_Click);
            // 
            // btn_lock
            // 
            this.btn_lock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_lock.Location = new System.Drawing.Point(108, 507);
            this.btn_lock.Name = "btn_lock";
            this.btn_lock.Size = new System.Drawing.Size(50, 24);
            this.btn_lock.TabIndex = 10;
            this.btn_lock.Text = "锁定";
            this.btn_lock.Click += new System.EventHandler(this.btn_lock_Click);
            // 
            // btn_info
            // 
            this.btn_info.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_info.Location = new System.Drawing.Point(160, 507);
            this.btn_info.Name = "btn_info";
            this.btn_info.Size = new System.Drawing.Size(50, 24);
            this.btn_info.TabIndex = 11;
            this.btn_info.Text = "通话";
            this.btn_info.Click += new System.EventHandler(this.btn_info_Click);
            // 
            // btBroadCast
            // 
            this.btBroadCast.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btBroadCast.Location = new System.Drawing.Point(212, 507);
            this.btBroadCast.Name = "btBroadCast";
            this.btBroadCast.Size = new System.Drawing.Size(50, 24);
            this.btBroadCast.TabIndex = 12;
            this.btBroadCast.Text = "群发";
            this.btBroadCast.Click += new System.EventHandler(this.btBroadCast_Click);
            // 
            // btn_alert_clock
            // 
            this.btn_alert_clock.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_alert_clock.Location = new System.Drawing.Point(4, 533);
            this.btn_alert_clock.Name = "btn_alert_clock";
            this.btn_alert_clock.Size = new System.Drawing.Size(50, 24);
            this.btn_alert_clock.TabIndex = 13;
            this.btn_alert_clock.Text = "闹钟";
            this.btn_alert_clock.Click += new System.EventHandler(this.btn_alert_clock_Click);
            // 
            // btn_music_play
            // 
            this.btn_music_play.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_music_play.Location = new System.Drawing.Point(56, 533);
            this.btn_music_play.Name = "btn_music_play";
            this.btn_music_play.Size = new System.Drawing.Size(50, 24);
            this.btn_music_play.TabIndex = 14;
            this.btn_music_play.Text = "音乐";
            this.btn_music_play.Click += new System.EventHandler(this.btn_music_play_Click);
            // 
            // btn_fast_record
            // 
            this.btn_fast_record.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_fast_record.Location = new System.Drawing.Point(108, 533);
            this.btn_fast_record.Name = "btn_fast_record";
            this.btn_fast_record.Size = new System.Drawing.Size(50, 24);
            this.btn_fast_record.TabIndex = 15;
            this.btn_fast_record.Text = "记事";
            this.btn_fast_record.Click += new System.EventHandler(this.btn_fast_record_Click);
            // 
            // btn_note_more
            // 
            this.btn_note_more.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_note_more.Location = new System.Drawing.Point(160, 533);
            this.btn_note_more.Name = "btn_note_more";
            this.btn_note_more.Size = new System.Drawing.Size(50, 24);
            this.btn_note_more.TabIndex = 16;
            this.btn_note_more.Text = "工具";
            this.btn_note_more.Click += new System.EventHandler(this.btn_note_more_Click);
            // 
            // skinButton3
            // 
            this.skinButton3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.skinButton3.ContextMenuStrip = this.MainMenu;
            this.skinButton3.Location = new System.Drawing.Point(212, 533);
            this.skinButton3.Name = "skinButton3";
            this.skinButton3.Size = new System.Drawing.Size(50, 24);
            this.skinButton3.TabIndex = 17;
            this.skinButton3.Text = "菜单";
            this.skinButton3.Click += new System.EventHandler(this.skinButton3_Click);
            // 
            // axWindowsMediaPlayer1
            // 
            this.axWindowsMediaPlayer1.Enabled = true;
            this.axWindowsMediaPlayer1.Location = new System.Drawing.Point(0, 0);
            this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
            this.axWindowsMediaPlayer1.Size = new System.Drawing.Size(1, 1);
            this.axWindowsMediaPlayer1.TabIndex = 18;
            this.axWindowsMediaPlayer1.Visible = false;
            // 
            // timer_Send_Get_New_Msg
            // 
            this.timer_Send_Get_New_Msg.Interval = 1000;
            this.timer_Send_Get_New_Msg.Tick += new System.EventHandler(this.timer_Send_Get_New_Msg_Tick);
            // 
            // Notifytimer
            // 
            this.Notifytimer.Interval = 500;
            this.Notifytimer.Tick += new System.EventHandler(this.Notifytimer_Tick);
            // 
            // NewMsgTimer
            // 
            this.NewMsgTimer.Interval = 500;
            this.NewMsgTimer.Tick += new System.EventHandler(this.NewMsgTimer_Tick);
            // 
            // timer_alert_clock
            // 
            this.timer_alert_clock.Interval = 1000;
            this.timer_alert_clock.Tick += new System.EventHandler(this.timer_alert_clock_Tick);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(264, 561);
            this.Controls.Add(this.pictureBox_desk_more);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.pictureBox_user_head);
            this.Controls.Add(this.label_user_name);
            this.Controls.Add(this.btn_new_email);
            this.Controls.Add(this.btn_newmsg);
            this.Controls.Add(this.btn_refresh);
            this.Controls.Add(this.btn_Swicth_Moudle);
            this.Controls.Add(this.btn_setup);
            this.Controls.Add(this.btn_about);
            this.Controls.Add(this.btn_lock);
            this.Controls.Add(this.btn_info);
            this.Controls.Add(this.btBroadCast);
            this.Controls.Add(this.btn_alert_clock);
            this.Controls.Add(this.btn_music_play);
            this.Controls.Add(this.btn_fast_record);
            this.Controls.Add(this.btn_note_more);
            this.Controls.Add(this.skinButton3);
            this.Controls.Add(this.axWindowsMediaPlayer1);
            this.Icon = global::SYBELOR.Properties.Resources.cs_ico;
            this.Name = "FormMain";
            this.Text = "SYBELOR";
            this.SysBottomClick += new CCWin.CCSkinMain.SysBottomEventHandler(this.FormMain_SysBottomClick);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.SizeChanged += new System.EventHandler(this.FormMain_SizeChanged);
            this.Move += new System.EventHandler(this.FormMain_Move);
            this.MouseEnter += new System.EventHandler(this.FormMain_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.FormMain_MouseLeave);
            this.MainMenu.ResumeLayout(false);
            this.MenuSwitchMoulde.ResumeLayout(false);
            this.Menu_more_tool.ResumeLayout(false);
            this.MenuDesk.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_user_head)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_desk_more)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox_status.ResumeLayout(false);
            this.groupBox_status.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ContextMenuStrip MainMenu;
        private System.Windows.Forms.ToolStripMenuItem menu_my_info;
        private System.Windows.Forms.ToolStripMenuItem menu_msg_view;
        private System.Windows.Forms.ToolStripMenuItem menu_change_pw;
        private System.Windows.Forms.ToolStripMenuItem MenuItemNote;
        private System.Windows.Forms.ToolStripMenuItem MenuItemCalcu;
        private System.Windows.Forms.ToolStripMenuItem menu_lock_me;
        private System.Windows.Forms.ToolStripMenuItem menu_log_off;
        private System.Windows.Forms.ContextMenuStrip MenuSwitchMoulde;
        private System.Windows.Forms.ToolStripMenuItem 单位会议通知ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 公文通知浏览ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 工作报告提交ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 我的个人文档ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 单位共享文档ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 发邮件ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 收件箱ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 申请工作流ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 工作流管理ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 新增备忘录ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 备忘录管理ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 个人通讯录ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 单位通讯录ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 外部通讯录ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 我的工作日志ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 他人工作日志ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 新增工作计划ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 工作计划管理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 新增联络单ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 联络单管理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 审核联络单ToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip Menu_more_tool;
        private System.Windows.Forms.ToolStripMenuItem 记事本NToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 计算器CToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 音乐播放器MToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 快捷记事FToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip MenuDesk;
        private System.Windows.Forms.ToolStripMenuItem 本地网在线人员ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 进入开发模式ToolStripMenuItem;
        private System.Windows.Forms.PictureBox pictureBox_user_head;
        private System.Windows.Forms.Label label_user_name;
        private System.Windows.Forms.Button btn_new_email;
        private System.Windows.Forms.Button btn_newmsg;
        private System.Windows.Forms.Button btn_refresh;
        private System.Windows.Forms.Button btn_Swicth_Moudle;
        private System.Windows.Forms.PictureBox pictureBox_desk_more;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.ImageList imageList_tab;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TreeView tvUsersList;
        private System.Windows.Forms.ImageList imageList_users;
        private System.Windows.Forms.GroupBox groupBox_status;
        private System.Windows.Forms.ListBox listBox_Status;
        private System.Windows.Forms.TextBox textBox_ServerIp;
        private System.Windows.Forms.TextBox textBox_IpAdress_Port;
        private System.Windows.Forms.Button button_Start_Listen;
        private System.Windows.Forms.WebBrowser webBrowser_desk;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.WebBrowser webBrowser_meeting_list;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.WebBrowser webBrowser_new_msg;
        private System.Windows.Forms.Button btn_setup;
        private System.Windows.Forms.Button btn_about;
        private System.Windows.Forms.Button btn_lock;
        private System.Windows.Forms.Button btn_info;
        private System.Windows.Forms.Button btBroadCast;
        private System.Windows.Forms.Button btn_alert_clock;
        private System.Windows.Forms.Button btn_music_play;
        private System.Windows.Forms.Button btn_fast_record;
        private System.Windows.Forms.Button btn_note_more;
        private System.Windows.Forms.Button skinButton3;
        private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Timer timer_Send_Get_New_Msg;
        private System.Windows.Forms.Timer Notifytimer;
        private System.Windows.Forms.Timer NewMsgTimer;
        private System.Windows.Forms.Timer timer_alert_clock;
    }
}
