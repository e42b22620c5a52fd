using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using SYBELOR;
using Xunit;

/// <summary>
/// The data URLs and the message-server lines the client uses, against the stand-in (stubs/MisServer):
/// requests built and answers read with Data's helpers the way the program's windows build and read them.
/// </summary>
[Collection("server")]
public class ServerTests
{
    private const string Sha1Of123456 = "7c4a8d09ca3762af61e59520943dc26494f8941b";
    private static readonly Encoding GB = Encoding.GetEncoding("GB2312");
    // System.Web's HttpUtility, which the program calls (the test project has no reference to System.Web)
    private static readonly Type HttpUtility = Type.GetType("System.Web.HttpUtility, System.Web, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", true);
    private static readonly Func<string, Encoding, string> UrlEncode = Method("UrlEncode"), UrlDecode = Method("UrlDecode");
    private readonly MisServerFixture server;

    public ServerTests(MisServerFixture server)
    {
        this.server = server;
        Data.MISIP = server.MISIP;
    }

    private static Func<string, Encoding, string> Method(string name)
    {
        return (Func<string, Encoding, string>)Delegate.CreateDelegate(typeof(Func<string, Encoding, string>), HttpUtility.GetMethod(name, new[] { typeof(string), typeof(Encoding) }));
    }

    private static string Url(string page, string query)
    {
        return "http://" + Data.MISIP + "/mis/" + page + "?" + query;
    }

    private static string[] Login(string user, string password)
    {
        return Data.HttpGet(Url("pc_desk/csharp_user_login.aspx", "username=" + Data.UrlEncode(user) + "&password=" + password + "&hardware=t"), "").Trim().Split('|');
    }

    // as FormCommunicate and FormMeeting read records: UrlDecode, Ntext2Html, "$|$" records of "$:$" fields
    private static string[][] Records(string url)
    {
        string data = Data.Ntext2Html(UrlDecode(Data.HttpGet(url, ""), Encoding.UTF8));
        return data.Split(new[] { "$|$" }, StringSplitOptions.None).Where(r => r.IndexOf("$:$") > -1)
            .Select(r => r.Split(new[] { "$:$" }, StringSplitOptions.None)).ToArray();
    }

    private static string[] NewMsgNum(string user)
    {
        return UrlDecode(Data.HttpGet(Url("pc_desk/get_new_msg_num.aspx", "tokenusername=" + user + "&hardware=t"), ""), Encoding.UTF8).Split('|');
    }

    private static string UnreadChat(string me, string from)
    {
        return Url("pc_desk/get_unread_msg_content.aspx", "sendname=" + from + "&tokenusername=" + me + "&hardware=t");
    }

    private static string UnreadMeeting(string me)
    {
        return Url("pc_desk/get_unread_meeting_content.aspx", "meeting_id=1&tokenusername=" + me + "&hardware=t");
    }

    private static string MeetingAction(string me, string act)
    {
        return Data.HttpGet(Url("pc_desk/save_meeting_action.aspx", "tokenusername=" + me + "&hardware=t&act_flag=" + act + "&act_username=" + me + "&meeting_id=1"), "");
    }

    [Fact]
    public void Login_answer_gives_FrmLogin_its_seven_fields_and_keeps_the_trial_in_force()
    {
        string[] info = Login("zhangsan", Sha1Of123456);
        Assert.Equal("login_ok", info[0]);
        Assert.True(info.Length >= 7);
        Assert.Equal(new[] { "张三", "办公室", "1001" }, info.Skip(1).Take(3).ToArray());
        Assert.NotEqual("licensed", info[5]);
        DateTime first;
        Assert.True(DateTime.TryParse(info[6], out first));
        Assert.Equal(DateTime.Today, first.Date);
        Assert.Equal(info[6], Login("zhangsan", Sha1Of123456)[6]);

        Assert.NotEqual("login_ok", Login("zhangsan", Data.SHA1_Hash("654321"))[0]);
        Assert.NotEqual("login_ok", Login("zhangsan", "123456")[0]);
        Assert.NotEqual("login_ok", Login("nobody", Sha1Of123456)[0]);
    }

    [Fact]
    public void User_info_answer_gives_FormMain_the_name_department_and_login_address()
    {
        Login("lisi", Sha1Of123456);
        string[] ss2 = UrlDecode(Data.HttpGet(Url("pc_desk/get_username_sendmsginf.aspx", "username=lisi"), ""), Encoding.UTF8).Split('|');
        Assert.True(ss2.Length > 5);
        Assert.Equal("sendmsg", ss2[0]);
        Assert.Equal("李四", ss2[1]);
        Assert.Equal("技术部", ss2[3]);
        Assert.Equal("127.0.0.1", ss2[4]);

        Assert.DoesNotContain("|", Data.HttpGet(Url("pc_desk/get_username_sendmsginf.aspx", "username=nobody"), ""));
    }

    [Fact]
    public void Chat_message_posted_in_GB2312_is_read_once_by_the_other_user_with_its_Chinese_text()
    {
        Records(UnreadChat("lisi", "zhangsan"));
        string content = "你好，李四！<b>测试</b> it's a & b ＋ 100%";
        // the post body FormCommunicate.send_msg builds
        string post = "tokenusername=zhangsan&hardware=t&sendname=lisi&user_name=" + UrlEncode("张三", GB) + "&chat_user_name=" + UrlEncode("李四", GB)
            + "&send_msg_content=" + UrlEncode(Data.Html2Ntext(content), GB) + "&send_msg_content_clear_html=" + UrlEncode("你好，李四！", GB);
        Assert.Contains("send_sucess", Data.PostSaveData("http://" + Data.MISIP + "/mis/pc_desk/save_chat_msg.aspx", post));

        Assert.Contains("zhangsan", NewMsgNum("lisi")[0].Split(','));
        string[][] unread = Records(UnreadChat("lisi", "zhangsan"));
        Assert.Single(unread);
        Assert.Equal("zhangsan", unread[0][0]);
        Assert.True(Math.Abs((DateTime.Now - Convert.ToDateTime(unread[0][1])).TotalMinutes) < 1);
        Assert.Equal(content, Data.Ntext2Html(unread[0][2]));
        Assert.Empty(Records(UnreadChat("lisi", "zhangsan")));
        Assert.DoesNotContain("zhangsan", NewMsgNum("lisi")[0].Split(','));

        string[][] history = Records(Url("pc_desk/get_10read_msg_content.aspx", "maxid=&sendname=lisi&tokenusername=zhangsan&hardware=t"));
        Assert.Equal(unread[0][3], history.Last()[3]);

        Assert.DoesNotContain("send_sucess", Data.PostSaveData("http://" + Data.MISIP + "/mis/pc_desk/save_chat_msg.aspx", post.Replace("sendname=lisi", "sendname=nobody")));
    }

    [Fact]
    public void Meeting_message_reaches_each_other_member_once_and_a_stopped_meeting_takes_none()
    {
        foreach (string u in new[] { "zhangsan", "lisi", "wangwu" }) Records(UnreadMeeting(u));
        string content = "大家好，下午三点开会 & 'A'";
        // the post body FormMeeting builds
        string post = "tokenusername=zhangsan&hardware=t&unique_code=code_zhangsan" + DateTime.Now.Ticks + "&meeting_id=1&meeting_name=" + UrlEncode("工作群", GB)
            + "&user_name=" + UrlEncode("张三", GB) + "&sendname=lisi@wangwu&send_msg_content=" + UrlEncode(Data.Html2Ntext(content), GB)
            + "&send_msg_content_clear_html=" + UrlEncode("大家好", GB);
        string save = "http://" + Data.MISIP + "/mis/pc_desk/save_chat_meeting.aspx";
        Assert.Contains("send_sucess", Data.PostSaveData(save, post));

        Assert.Contains("1", NewMsgNum("wangwu")[1].Split(','));
        foreach (string u in new[] { "lisi", "wangwu" })
        {
            string[][] unread = Records(UnreadMeeting(u));
            Assert.Single(unread);
            Assert.Equal(new[] { "zhangsan", "张三", "1001" }, unread[0][0].Split(new[] { "$-$" }, StringSplitOptions.None));
            Assert.Equal(content, Data.Ntext2Html(unread[0][2]));
            Assert.Empty(Records(UnreadMeeting(u)));
        }
        Assert.Empty(Records(UnreadMeeting("zhangsan")));

        Assert.Equal("save_error", MeetingAction("lisi", "stop_meeting"));
        string info = Url("pc_desk/get_meeting_username.aspx", "meeting_id=1&tokenusername=lisi&hardware=t");
        try
        {
            Assert.NotEqual("save_error", MeetingAction("zhangsan", "stop_meeting"));
            Assert.Equal("4", UrlDecode(Data.HttpGet(info, ""), Encoding.UTF8).Split('|')[1]);
            Assert.DoesNotContain("send_sucess", Data.PostSaveData(save, post));
        }
        finally
        {
            MeetingAction("zhangsan", "enable_meeting");
        }
        string[] arr = UrlDecode(Data.HttpGet(info, ""), Encoding.UTF8).Split('|');
        Assert.Equal(new[] { "zhangsan", "0", "zhangsan@lisi@wangwu", "张三@李四@王五" }, arr.Take(4).ToArray());
    }

    // the multipart body FormCommunicate's and FormMeeting's Upload_Request (and FormHeadPictrue) send; returns the answer's first line
    private static string Upload(string savePath, string sort, string to, byte[] file)
    {
        string boundary = "----------" + DateTime.Now.Ticks.ToString("x");
        byte[] head = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\"" + Data.UrlEncode(savePath)
            + "|zhangsan|t|" + sort + "|" + to + "|||\"\r\nContent-Type: application/octet-stream\r\n\r\n");
        byte[] tail = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://" + Data.MISIP + "/mis/app_callback/receive_file.aspx");
        request.Method = "POST";
        request.ContentType = "multipart/form-data; boundary=" + boundary;
        using (Stream s = request.GetRequestStream())
        {
            s.Write(head, 0, head.Length);
            s.Write(file, 0, file.Length);
            s.Write(tail, 0, tail.Length);
        }
        using (StreamReader sr = new StreamReader(request.GetResponse().GetResponseStream()))
        {
            return sr.ReadLine();
        }
    }

    [Fact]
    public void Uploaded_file_is_served_back_at_the_link_the_client_writes_and_becomes_the_receivers_message()
    {
        Records(UnreadChat("lisi", "zhangsan"));
        string name = "会议纪要＋1.txt";
        byte[] file = Encoding.UTF8.GetBytes("第一行\r\n--not a boundary\r\n\r\nend");
        Assert.Contains("Success", Upload("\\webfile\\zhangsan\\temp\\" + name, "msg", "lisi", file));

        string link = "http://" + Data.MISIP + "/files/webfile/zhangsan/temp/" + name;
        Assert.Equal(file, new WebClient().DownloadData(link));
        string[][] unread = Records(UnreadChat("lisi", "zhangsan"));
        Assert.Single(unread);
        Assert.Contains("<a href=\"" + link + "\"", Data.Ntext2Html(unread[0][2]));
    }

    [Fact]
    public void Uploaded_head_picture_loads_at_the_address_the_main_window_shows()
    {
        string address = "http://" + Data.MISIP + "/Files/user_pic/wangwu.jpg";
        using (Image old = Image.FromStream(new MemoryStream(new WebClient().DownloadData(address))))
        {
            Assert.True(old.Width > 0);
        }
        using (Bitmap bmp = new Bitmap(100, 100))
        using (MemoryStream ms = new MemoryStream())
        {
            bmp.Save(ms, ImageFormat.Jpeg);
            Assert.Contains("Success", Upload("\\user_pic\\wangwu.jpg", "head", "", ms.ToArray()));
        }
        using (Image head = Image.FromStream(new MemoryStream(new WebClient().DownloadData(address))))
        {
            Assert.Equal(new Size(100, 100), head.Size);
        }
    }

    private sealed class Line : IDisposable
    {
        private readonly TcpClient tcp;
        private readonly StreamReader reader;

        public Line(int port, string name, string user)
        {
            tcp = new TcpClient("127.0.0.1", port);
            tcp.GetStream().ReadTimeout = 5000;
            reader = new StreamReader(tcp.GetStream(), Encoding.UTF8);
            Send("online|" + name + "|" + user + "|" + DateTime.Now.ToString("yyyyMMddhhmmss") + "||");
            Assert.StartsWith("online|" + name + "|" + user + "|", Read());
        }

        // as FormMain.SendString writes a line
        public void Send(string s)
        {
            byte[] b = Encoding.UTF8.GetBytes(s + "\r\n");
            tcp.GetStream().Write(b, 0, b.Length);
        }

        public string Read()
        {
            return reader.ReadLine().TrimEnd('\r');
        }

        public void Dispose()
        {
            tcp.Close();
        }
    }

    [Fact]
    public void Message_server_relays_sendmsg_and_sendmeeting_lines_to_the_named_users_only()
    {
        using (Line zhangsan = new Line(server.MsgPort, "张三", "zhangsan"))
        using (Line lisi = new Line(server.MsgPort, "李四", "lisi"))
        using (Line wangwu = new Line(server.MsgPort, "王五", "wangwu"))
        {
            zhangsan.Send("sendmsg|zhangsan|lisi|||");
            Assert.Equal("sendmsg|zhangsan|lisi|||", lisi.Read());
            zhangsan.Send("sendmeeting|zhangsan|1|lisi@wangwu||");
            Assert.Equal("sendmeeting|zhangsan|1|lisi@wangwu||", lisi.Read());
            Assert.Equal("sendmeeting|zhangsan|1|lisi@wangwu||", wangwu.Read());
            zhangsan.Send("online|张三|zhangsan|20200101000000||");
            Assert.Equal("online|张三|zhangsan|20200101000000||", zhangsan.Read());
        }
    }
}
