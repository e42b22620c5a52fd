/*
 * Holds static state shared by all forms: server addresses, the logged-in user, settings with
 * their defaults, and runtime flags. It also provides helpers for left/right slicing, HTTP GET and
 * POST with UTF-8 replies, SHA1 login tokens, and entity escaping. Two builders produce the HTML
 * tables that the chat windows insert into their message page. CPUSerialNumber is computed once,
 * during type initialization.
 */
using System;
using System.IO;
using System.Management;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

namespace SYBELOR
{
    /// <summary>
    /// 全局数据：登录用户、系统设置、消息标志及公用函数
    /// 设置多为 "0"/"1" 字符串；用户名列表以 "," 开头和结尾，如 ",a,b,"
    /// </summary>
    public static class Data
    {
        #region 服务器与登录用户（登录时填写）
        public static string MISIP = "";                  //办公网站服务器地址（含端口）
        public static string MsgServerIP = "";            //消息服务器地址
        public static string MsgServerPort = "";          //消息服务器端口
        public static string UserName = "";               //登录账号
        public static string UserPassWord = "";           //登录密码（命令行登录时已是SHA1值）
        public static string MyName = "";                 //真实姓名
        public static string MyCardID = "";               //人员编号
        public static string UserDept = "";               //所在部门
        public static string auto_login_username = "";    //命令行传入的账号
        public static string auto_login_password = "";    //命令行传入的密码（SHA1值）
        public static string auto_login_password_encode = "";
        public static int no_password_go_remote_desk = 0;
        public static int free_user_flag = 0;             //1：免费体验用户
        public static DateTime today_first_login_time = DateTime.Now; //今日首次登录时间
        /// <summary>
        /// This is evaluated during type initialization, so the first access to any Data member
        /// also runs the WMI query and the fallbacks in GetCPUSerialNumber.
        /// </summary>
        public static string CPUSerialNumber = GetCPUSerialNumber();  //本机硬件编号
        public static string UploadFileExt = "jpg,jpeg,gif,png,bmp,txt,doc,docx,xls,xlsx,ppt,pptx,pdf,rar,zip,7z"; //允许上传的文件类型
        public static string ResearchStyle = "0";         //1：显示开发模式菜单
        public static int lodop_service_flag = 0;         //1：检测Lodop打印服务
        public static string lodop_service_site = "";     //Lodop服务程序路径
        #endregion

        #region 系统设置（jalnevik.mdb 的 all_around_value 中保存）
        public static int ChatWindowWidth = 700;          //对话窗口宽度（100023 text_1）
        public static int ChatWindowHeight = 560;         //对话窗口高度（100023 text_2）
        public static string Window_Background_Image = ""; //窗口背景（100031 text_1）："" 默认，"system|资源名"，或图片文件路径
        public static string ChatSubmitKeyFlag = "0";     //0：Enter发送，1：Ctrl+Enter发送
        public static string ChatWindowAutoSavePath = Path.Combine(Application.StartupPath, "RecvFiles"); //接收文件保存目录
        public static string ChatWindowAutoSendFile = "0"; //1：拖入文件后自动发送
        public static int ChatWindowShowMsgHistory = 0;   //1：显示消息记录栏
        public static string CutPictureFlag = "0";        //1：截图时不隐藏本窗口
        public static string AcceptIPMsg = "1";           //1：接收飞鸽传书用户的消息
        public static string BrowerOpenFlag = "1";        //1：用系统默认浏览器打开网页
        public static string MyBrowserSite = "";          //指定浏览器程序路径
        public static int ExitConfirm = 0;                //1：关闭主窗口时隐藏到托盘
        public static string NewMsgAutoAlertFlag = "0";   //1：定时检查新消息
        public static int NewMsgAutoAlertIntervalTime = 5; //检查新消息间隔（分钟）
        public static string NewMsgAutoAlertSound = "1";  //1：新消息声音提示
        public static string NewMsgAutoAlertWindow = "0"; //1：新消息自动弹出对话窗口
        public static string NewMsgAutoAlertWindowShake = "0"; //1：禁止窗口抖动
        public static string NewMsgCloseJITAlert = "0";   //1：关闭即时消息服务器连接
        public static string MISNoActAutoLockFlag = "0";  //1：无操作自动锁定
        public static string MISNoActAutoLockStyle = "app"; //app：锁定程序，pc：隐藏程序
        public static int MISNoActAutoLockTime = 30;      //无操作锁定时间（分钟）
        public static string TimingAlertSound = "1";      //1：闹钟提醒时播放声音
        public static string TimingAlertSoundFilePath = ""; //闹钟声音文件
        public static string TimingAlertWindowAutoClose = "1"; //1：提示窗口自动关闭
        /// <summary>
        /// The value is in tenths of a second: the default 30 means three seconds.
        /// </summary>
        public static int TimingAlertWindowAutoCloseTime = 30; //提示窗口自动关闭时间（0.1秒）
        public static string TimingHourMusicFilePath = ""; //报时声音文件
        public static int TimingReportStartTime = 8;      //报时开始（时）
        public static int TimingReportEndTime = 18;       //报时结束（时）
        public static string TimingCloseMyPC = "0";       //1：定时关机
        public static string TimingCloseMyPCTime = "";   //定时关机时间，如 "18:00"
        #endregion

        #region 运行状态
        public static string LockAPPFlag = "0";           //1：程序已锁定
        public static string LockAPPUnlockPassword = "";  //解锁时输入的密码
        public static string MISNoActAutoLocked = "0";    //1：已因无操作锁定
        public static DateTime UserStateMonitorLastDoTime = DateTime.Now; //最后一次键盘鼠标操作时间
        public static string SendMsgToUser = "";          //要打开对话窗口的用户
        public static string SendMeetingToID = "";        //要打开群会话窗口的群号
        /// <summary>
        /// Starting with a lone "," keeps these lists in the ",a,b," form. In that form, searching
        /// for ","+name+"," matches whole names only: ",ab," does not contain ",b,".
        /// </summary>
        public static string NewMsgReceiveUserName = ","; //有新消息的用户
        public static string NewMeetingReceiveID = ",";   //有新消息的群
        public static string NewMsgShakeUserName = ",";   //发来抖动的用户
        public static string NewMsgFlashUserName = ",";   //需闪烁提示的用户
        public static string NewMsg_Chat = "";            //新消息提示文字
        public static string NewMsg_meeting = "";
        public static string NewMsg_Email = "";
        public static string NewMsg_Notice = "";
        public static string NewMsg_Chat_Alert = "0";     //1：打开新消息对话窗口
        public static string NewMsg_meeting_Alert = "0";
        public static string timer_Get_New_Msg_Flag = "0";
        public static DateTime timer_Get_New_Msg_Time = DateTime.MinValue; //上次取新消息数量时间
        public static DateTime LastReportOnlineTime = DateTime.MinValue;   //上次发送心跳时间
        public static DateTime LastRecieveOnlineTime = DateTime.MinValue;  //上次收到服务器消息时间
        public static DateTime LastCreateConnectTime = DateTime.MinValue;  //上次连接消息服务器时间
        public static int FormMainRefreshFlag = 0;
        public static int update_window_tab_flag = 0;
        public static int no_ping_action_flag = 0;        //1：不能ping，视服务器为在线
        /// <summary>
        /// update_IP in FormCommunicate splits this on ';' and then ',', and reads name, PC name
        /// and IP at indexes 0, 1 and 2.
        /// </summary>
        public static string P2PUserListArray = "";       //局域网用户：";姓名,机器名,..."
        public static string WebDownlaodURL = "";         //要下载的网址
        public static string RequestRemoteDesk = "";      //远程桌面请求
        public static string AcceptRemoteDesk = "";
        public static string RequestAcceptRemoteDeskStr = "";
        public static int RequestRemoteDeskStat = 0;
        public static int AlreadyControlDeskFlag = 0;
        public static DateTime VNCOnlineTime = DateTime.MinValue;
        #endregion

        /// <summary>
        /// 取字符串右边 length 个字符，不足时返回整串
        /// </summary>
        public static string Right(string str, int length)
        {
            // Example: Right("abcdef", 2) is Substring(4) = "ef", and Right("ab", 5) returns "ab".
            // A null str throws once length is positive.
            if (length <= 0) return "";
            if (length >= str.Length) return str;
            return str.Substring(str.Length - length);
        }

        /// <summary>
        /// 取字符串左边 length 个字符，不足时返回整串
        /// </summary>
        public static string Left(string str, int length)
        {
            // Example: Left("abcdef", 2) gives "ab". send_msg uses this to cap the plain-text
            // preview at 30 characters.
            if (length <= 0) return "";
            if (length >= str.Length) return str;
            return str.Substring(0, length);
        }

        /// <summary>
        /// GET 方式读取网页，data 不为空时作为查询串附加；返回 UTF-8 文本
        /// </summary>
        public static string HttpGet(string url, string data)
        {
            // The separator is '&' if the URL already has a query, otherwise '?'. For example,
            // "a.asp?x=1" with data "y=2" becomes "a.asp?x=1&y=2". data must already be
            // URL-encoded.
            if (data != "") url = url + (url.IndexOf("?") > -1 ? "&" : "?") + data;
            // Error statuses and network failures surface as a WebException from GetResponse, so
            // callers must catch it.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// POST 提交已编码的表单数据（a=1&amp;b=2），返回 UTF-8 文本
        /// </summary>
        public static string PostSaveData(string url, string content)
        {
            // ContentLength is the UTF-8 byte count, not the character count, so multi-byte text
            // is sized correctly. Values must be encoded beforehand; send_msg encodes them as
            // GB2312.
            byte[] bytes = Encoding.UTF8.GetBytes(content);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.ContentLength = bytes.Length;
            using (Stream stream = request.GetRequestStream())
            {
                // The request stream is closed before GetResponse is called, which completes the
                // body before the reply is read.
                stream.Write(bytes, 0, bytes.Length);
            }
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// 与 tokenusername 一起发送的令牌：SHA1(账号 + SHA1(密码) + str)
        /// </summary>
        public static string TokenKey(string str)
        {
            string password = UserPassWord;
            // After a command-line login, UserPassWord already holds the SHA1 value, so it is
            // hashed here only for an interactive login. Either way the result is SHA1(UserName +
            // SHA1(plain password) + str). FormCommunicate passes "" as str.
            if (auto_login_username == "" || auto_login_password == "") password = SHA1_Hash(password);
            return SHA1_Hash(UserName + password + str);
        }

        /// <summary>
        /// SHA1 摘要（UTF-8），40位小写十六进制
        /// </summary>
        public static string SHA1_Hash(string str)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                // Each of the 20 digest bytes becomes two lowercase hex digits through "x2",
                // giving 40 characters.
                byte[] hash = sha1.ComputeHash(Encoding.UTF8.GetBytes(str));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash) sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        /// <summary>
        /// 存入数据库前转换：&amp; 与单引号转为实体，Ntext2Html 还原
        /// </summary>
        public static string Html2Ntext(string str)
        {
            // '&' is replaced first so that the '&' in the new "&#39;" is not escaped a second
            // time.
            return str.Replace("&", "&amp;").Replace("'", "&#39;");
        }

        /// <summary>
        /// Html2Ntext 的逆转换
        /// </summary>
        public static string Ntext2Html(string str)
        {
            // The reverse order matters. An escaped literal "&amp;#39;" contains no "&#39;", so
            // the first Replace leaves it, and it then becomes "&#39;" rather than "'".
            return str.Replace("&#39;", "'").Replace("&amp;", "&");
        }

        /// <summary>
        /// 去掉所有HTML标签及换行（网页源码中的换行不是文字）
        /// </summary>
        public static string ClearHtml(string str)
        {
            // Removes everything from '<' to the next '>' along with CR and LF. Entities such as
            // &nbsp; stay, and btSend_Click strips those itself.
            return Regex.Replace(str, "<[^>]*>|[\r\n]", "");
        }

        /// <summary>
        /// UTF-8 网址编码
        /// </summary>
        public static string UrlEncode(string str)
        {
            return HttpUtility.UrlEncode(str, Encoding.UTF8);
        }

        /// <summary>
        /// 对话窗口中的一条消息：姓名、时间一行，内容一行；表格编号 table_N
        /// </summary>
        /// <param name="username">发送人账号（点击姓名查看资料，群会话中另可@）</param>
        /// <param name="name">发送人姓名</param>
        /// <param name="time">发送时间</param>
        /// <param name="card_id">发送人编号或部门，鼠标停留时显示</param>
        /// <param name="content">消息内容（HTML）</param>
        /// <param name="align">left：对方，right：自己</param>
        /// <param name="table_id">表格编号</param>
        /// <param name="msg_id">消息编号，"0" 为本地消息</param>
        /// <param name="sort">msg：一对一对话，meeting：群会话</param>
        public static string get_format_msg(string username, string name, DateTime time, string card_id, string content, string align, int table_id, string msg_id, string sort)
        {
            // Own messages (align "right") get green text and a green bubble. All others get blue.
            string color = align == "right" ? "#008040" : "#0000ff";
            string back = align == "right" ? "#DFF5DF" : "#E8F0FF";
            string title = "<span title=\"" + card_id + "\" style=\"cursor:pointer;\"";
            // The name is clickable only when username is known. The click calls the page's cmd()
            // with a five-field "showinfo|user||||" string.
            if (username != "") title += " onclick=\"cmd('showinfo|" + username + "||||');\"";
            title += ">" + name + "</span> " + time.ToString("yyyy-MM-dd HH:mm:ss");
            // The @ link is added only for other people's messages in a group chat, that is, sort
            // "meeting", align not "right" and a non-empty username.
            if (sort == "meeting" && align != "right" && username != "")
            {
                title += " <span style=\"cursor:pointer;\" onclick=\"cmd('atmsg|" + username + "||||');\">@</span>";
            }
            // The id "table_N" lets page scripts such as del_table(N) find the block. msgid
            // carries the server id, and it is "0" for messages added locally.
            return "<table id=\"table_" + table_id + "\" msgid=\"" + msg_id + "\" style=\"margin-top:6px;clear:both;\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" align=\"center\" width=\"99%\">"
                + "<tr><td align=\"" + align + "\" style=\"font-size:12px;color:" + color + ";\">" + title + "</td></tr>"
                + "<tr><td align=\"" + align + "\"><div style=\"display:inline-block;max-width:80%;text-align:left;font-size:13px;padding:5px 8px;border-radius:6px;word-break:break-all;background-color:" + back + ";\">" + content + "</div></td></tr></table>";
        }

        /// <summary>
        /// 对话窗口中的系统提示行，样式同“查看更多历史对话信息”
        /// </summary>
        /// <param name="text">提示内容（HTML）</param>
        /// <param name="table_id">表格编号，0 为不编号</param>
        /// <param name="red_flag">1：红色文字</param>
        public static string get_alert_msg(string text, int table_id = 0, int red_flag = 0)
        {
            // With table_id 0 the table gets no id attribute at all. red_flag 1 changes the text
            // from grey to red.
            return "<table" + (table_id != 0 ? " id=\"table_" + table_id + "\"" : "") + " style=\"margin-top:6px;clear:both;\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" align=\"center\" width=\"99%\">"
                + "<tr height=\"20\"><td align=\"center\"><div style=\"width:65%;font-size:12px;background-color:#DEDEDE;padding:3px;border-radius:6px;color:" + (red_flag == 1 ? "red" : "#666666") + ";\" align=\"center\">" + text + "</div></td></tr></table>";
        }

        /// <summary>
        /// 本机硬件编号：Windows 取 CPU 的 ProcessorId，取不到时（如 Mono 下）用 machine-id，再不行用机器名
        /// </summary>
        private static string GetCPUSerialNumber()
        {
            // Tries three sources in order and returns the first one found. First comes the
            // ProcessorId of the first processor that reports one through WMI, then the text of
            // the first machine-id file that exists, then the machine name. Errors from WMI or
            // from reading the files are swallowed so the next source is tried.
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("select ProcessorId from Win32_Processor"))
                {
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        // Returns at the first processor with an id, so a machine with several
                        // CPUs still yields one value.
                        if (mo["ProcessorId"] != null) return mo["ProcessorId"].ToString().Trim();
                    }
                }
            }
            catch (Exception)
            {
            }
            foreach (string file in new string[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
            {
                try
                {
                    if (File.Exists(file)) return File.ReadAllText(file).Trim();
                }
                catch (Exception)
                {
                }
            }
            return Environment.MachineName;
        }
    }
}
