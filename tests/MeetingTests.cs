/*
 * Exercises FormMeeting against a new server fixture per test, which gives each test its own
 * stored meeting data. Open sets the logged-in user in Data and, once per test, starts a 50 ms
 * timer that answers message boxes, the invite form and file dialogs. It also hooks every
 * WebBrowser field with BrowserPage, shows the form and records its MsgServerCommand lines. The
 * form's own refresh timer is switched off, so tests drive it by calling Tick. Most tests act as
 * one user, close the window, then open it as another user to see what the server stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SYBELOR;
using Xunit;

/// <summary>
/// The meeting window (FormMeeting), each test against a fresh stand-in server (they stop, quit and dismiss meeting 1).
/// Mono's WebBrowser has no engine, so each browser gets a small page in its place (BrowserPage): it keeps what the code
/// writes into msg_list, hands over what the user typed in msg_input, and records every Navigate.
/// </summary>
public class MeetingTests : IDisposable
{
    const BindingFlags BF = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    /// <summary>
    /// Created together with each test instance, so every test starts from its own server state and
    /// data folder.
    /// </summary>
    readonly MisServerFixture server = new MisServerFixture();
    readonly List<string> lines = new List<string>();   // lines for the message server, handed to the main window
    readonly List<string> boxes = new List<string>();   // message boxes and dialogs shown, answered with `answer`
    /// <summary>
    /// Tests switch this between calls to answer a confirmation with Cancel and then with OK.
    /// </summary>
    DialogResult answer = DialogResult.OK;
    string picked;   // what the file dialog is answered with
    /// <summary>
    /// Created on the first Open of a test and reused by later Opens in the same test.
    /// </summary>
    Timer answerer;

    public MeetingTests()
    {
        Data.MISIP = server.MISIP;
        Data.NewMsgCloseJITAlert = "0";
        Data.P2PUserListArray = "";
        Data.NewMeetingReceiveID = ",";
    }

    public void Dispose()
    {
        // The answering timer stops first so it cannot touch forms while they are disposed; the
        // server goes last.
        if (answerer != null) answerer.Dispose();
        foreach (FormMeeting fm in Application.OpenForms.OfType<FormMeeting>().ToList()) fm.Dispose();
        server.Dispose();
    }

    static object Get(object o, string field) { return o.GetType().GetField(field, BF).GetValue(o); }
    /// <summary>
    /// Calls a handler with two null arguments, sender and event args.
    /// </summary>
    static void Call(object o, string method) { o.GetType().GetMethod(method, BF).Invoke(o, new object[2]); }
    static BrowserPage Doc(FormMeeting fm, string browser) { return BrowserPage.Of((WebBrowser)Get(fm, browser)); }
    static Control C(FormMeeting fm, string control) { return (Control)Get(fm, control); }

    /// <summary>Opens meeting 1 as the main window does, for the user logged in; Tick runs its timer once.</summary>
    FormMeeting Open(string user, QXinRunner qxin = null)
    {
        Data.UserName = user;
        Data.MyName = user == "lisi" ? "李四" : user == "wangwu" ? "王五" : "张三";
        if (answerer == null)
        {
            answerer = new Timer { Interval = 50 };
            answerer.Tick += delegate
            {
                // A null Tag marks a dialog not yet answered. Each one is tagged, so later ticks
                // skip it while its modal loop closes.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible && x.Tag == null && (x.GetType().Name == "MessageBoxForm" || x is FormMeetingInviteUser)).ToList())
                {
                    f.Tag = "answered";
                    // For the invite form its title is recorded; for a message box, Mono's
                    // msgbox_text field is recorded.
                    boxes.Add(f is FormMeetingInviteUser ? f.Text : (string)Get(f, "msgbox_text"));
                    // Setting DialogResult ends the modal dialog with the current answer.
                    f.DialogResult = answer;
                }
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible && x.Tag == null && x.GetType().Name == "DialogForm").ToList())
                {
                    f.Tag = "answered";
                    FileDialog d = (FileDialog)Get(f, "owner");
                    // Typing the data folder and pressing Open first moves the dialog into it; the
                    // picked names are then typed and opened. If picked is null, the second round
                    // types null.
                    foreach (string typed in new[] { server.DataDir, picked })   // into the folder, then the files
                    {
                        ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BF).GetValue(d)).Text = typed;
                        typeof(FileDialog).GetMethod("OnClickOpenSaveButton", BF).Invoke(d, new object[2]);
                    }
                }
            };
            answerer.Start();
        }
        FormMeeting fm = new FormMeeting(qxin) { Text = "工作群", Tag = "Meeting|1" };
        ((Timer)Get(fm, "timer_new_msg_disposing")).Enabled = false;
        // Every browser is hooked before Show, so no navigation escapes recording.
        foreach (FieldInfo f in typeof(FormMeeting).GetFields(BF).Where(x => x.FieldType == typeof(WebBrowser))) BrowserPage.Hook((WebBrowser)f.GetValue(fm));
        fm.Show();
        // Lines are collected from here on; the test compares them with the expected
        // message-server commands.
        fm.MsgServerCommand += s => lines.Add(s);
        return fm;
    }

    static void Tick(FormMeeting fm) { Call(fm, "timer_new_msg_disposing_Tick"); }

    static void Send(FormMeeting fm, string html)
    {
        // The text is written into the msg_input element, which the send handler reads.
        Doc(fm, "webBrowser_send_msg")["msg_input"].Html = html;
        // Mono's HtmlElement.Focus is not implemented: it throws after the message is saved and the input cleared
        try { Call(fm, "btSend_Click"); }
        catch (TargetInvocationException e) when (e.InnerException is NotImplementedException) { }
    }

    [Fact]
    public void Send_saves_the_message_and_tells_LAN_members_over_QXin_and_the_rest_via_the_message_server()
    {
        // The static runner settings are saved and are restored after the using block.
        int port = MisServerFixture.FreePort(), oldPort = QXinRunner.Port;
        string oldIP = QXinRunner.BindIP, oldBroadcast = QXinRunner.BroadcastIPs;
        QXinRunner.BindIP = QXinRunner.BroadcastIPs = "127.0.0.1";
        QXinRunner.Port = port;
        using (UdpClient lan = new UdpClient(new IPEndPoint(IPAddress.Parse("127.0.0.2"), port)))
        using (QXinRunner qxin = new QXinRunner((ip, m) => { }, list => { }, "李四", "127.0.0.1||lisi|技术部"))
        {
            Data.P2PUserListArray = ";张三,pc-zs,127.0.0.2";
            FormMeeting fm = Open("lisi", qxin);
            Send(fm, "大家好，<b>今天</b>下午开会");
            Data.P2PUserListArray = "";

            lan.Client.ReceiveTimeout = 5000;
            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
            Assert.Contains("sendnewmeeting|lisi|1|||", Encoding.UTF8.GetString(lan.Receive(ref from)));
            // Only wangwu, who is not on the LAN list, is reached through the message server.
            Assert.Equal(new[] { "sendmeeting|lisi|1|wangwu||" }, lines);
            Assert.Equal("", Doc(fm, "webBrowser_send_msg")["msg_input"].Html);
            // The sender's own message is shown right-aligned.
            Assert.Contains("<td align=\"right\"", Doc(fm, "webBrowser_show_msg")["msg_list"].Html);
            fm.Close();

            fm = Open("zhangsan");
            // One tick reads the stored messages, including the one just sent by the other user.
            Tick(fm);
            string shown = Doc(fm, "webBrowser_show_msg")["msg_list"].Html;
            Assert.Contains(">李四</span>", shown);
            Assert.Contains("大家好，<b>今天</b>下午开会", shown);
            fm.Close();
        }
        QXinRunner.BindIP = oldIP; QXinRunner.Port = oldPort; QXinRunner.BroadcastIPs = oldBroadcast;
    }

    [Fact]
    public void A_dropped_file_is_uploaded_and_sent_to_the_meeting_as_a_link()
    {
        string file = Path.Combine(server.DataDir, "纪要.txt");
        File.WriteAllText(file, "会议纪要");
        // Set so that a drop uploads and sends without asking; it is reset right after.
        Data.ChatWindowAutoSendFile = "1";
        FormMeeting fm = Open("lisi");
        fm.GetType().GetMethod("FormMeeting_DragDrop", BF).Invoke(fm, new object[] { fm, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.All, DragDropEffects.All) });
        Data.ChatWindowAutoSendFile = "0";
        Assert.Equal("会议纪要", File.ReadAllText(Path.Combine(server.DataDir, "files", "webfile", "lisi", "temp", "纪要.txt")));
        // The link goes to both other members, joined with @.
        Assert.Equal(new[] { "sendmeeting|lisi|1|zhangsan@wangwu||" }, lines);
        fm.Close();

        fm = Open("wangwu");
        Tick(fm);
        Assert.Contains("/files/webfile/lisi/temp/纪要.txt\" target=\"_blank\">纪要.txt</a>", Doc(fm, "webBrowser_show_msg")["msg_list"].Html);
        fm.Close();
    }

    [Fact]
    public void Added_files_are_queued_a_refused_type_is_named_and_cancel_stops_the_send_and_empties_the_queue()
    {
        string[] files = new[] { "录像.zip", "名单.doc", "工具.exe" }.Select(x => Path.Combine(server.DataDir, x)).ToArray();
        // 20 << 20 is 20,971,520 bytes, large enough for the upload to be still running when the
        // cancel arrives.
        using (FileStream fs = File.Create(files[0])) fs.SetLength(20 << 20);
        File.WriteAllText(files[1], "名单");
        File.WriteAllText(files[2], "");
        // Quoted, space-separated names, as the file dialog takes several files at once.
        picked = "\"" + string.Join("\" \"", files) + "\"";
        FormMeeting fm = Open("lisi");
        Call(fm, "btn_add_offline_file_Click");
        ListView queue = (ListView)Get(fm, "LV_offline_send_file");
        Assert.Equal(new[] { "录像.zip", "名单.doc" }, queue.Items.Cast<ListViewItem>().Select(x => x.Text));
        Assert.Equal(new[] { "禁止发送此类型文件：.exe\r\n如果需要发送以上类型文件，请联系管理员添加。" }, boxes);
        Timer cancel = new Timer { Interval = 1 };
        // An interval of 1 ms lets the cancel run as soon as the upload pumps messages; the timer
        // disposes itself so it fires only once.
        cancel.Tick += delegate { cancel.Dispose(); Call(fm, "btn_cancel_server_file_Click"); };
        cancel.Start();
        Call(fm, "btn_send_server_file_Click");   // the upload lets the click in
        Assert.Empty(queue.Items);
        Assert.Empty(lines);
        // Cancelling removes lisi's upload folder entirely, and no command is sent.
        Assert.False(Directory.Exists(Path.Combine(server.DataDir, "files", "webfile", "lisi")));
        fm.Close();
    }

    [Fact]
    public void Pictures_chosen_together_are_each_uploaded_and_inserted_into_the_message()
    {
        string dir = Path.Combine(server.DataDir, "pics");   // not the folder the dialog lists: Mono draws thumbnails there
        Directory.CreateDirectory(dir);
        string[] files = new[] { "甲.png", "乙.jpg" }.Select(x => Path.Combine(dir, x)).ToArray();
        foreach (string f in files) File.WriteAllText(f, Path.GetFileName(f));
        picked = "\"" + string.Join("\" \"", files) + "\"";
        FormMeeting fm = Open("lisi");
        Call(fm, "btn_upload_pictrue_Click");
        // The scripts run on the send page's body; each picture inserts one img tag.
        List<string> run = ((BrowserPage)Get(Doc(fm, "webBrowser_send_msg"), "body")).Scripts;
        Assert.Equal(2, run.Count);
        for (int i = 0; i < 2; i++)
        {
            // The stored name is "captrue", digits, the picture's position and its extension; for
            // the second picture it ends in "2.jpg". The file's content is checked against the
            // picture's own name.
            string name = Regex.Match(run[i], @"insertHtml\('<img src=""/files/webfile/lisi/temp/(captrue\d+" + (i + 1) + Path.GetExtension(files[i]) + ")\"").Groups[1].Value;
            Assert.Equal(Path.GetFileName(files[i]), File.ReadAllText(Path.Combine(server.DataDir, "files", "webfile", "lisi", "temp", name)));
        }
        fm.Close();
    }

    [Fact]
    public void Records_are_read_ten_unread_at_a_time_then_as_the_last_ten_and_older_on_demand()
    {
        FormMeeting fm = Open("zhangsan");
        // Eleven messages, one more than a single read brings in.
        for (int i = 1; i <= 11; i++) Send(fm, "第" + i + "条");
        fm.Close();

        fm = Open("wangwu");
        Tick(fm);   // ten unread and the "1" record: more are waiting, so the next tick reads again
        // The flag is 1 while more unread messages wait.
        Assert.Equal(1, fm.force_read_msg_flag);
        Tick(fm);
        string shown = Doc(fm, "webBrowser_show_msg")["msg_list"].Html;
        Assert.True(shown.IndexOf(">第1条<") < shown.IndexOf(">第10条<") && shown.IndexOf(">第10条<") < shown.IndexOf(">第11条<"));
        // Everything was read, so no older-history link is offered.
        Assert.Contains("无历史对话信息", shown);
        fm.Close();

        fm = Open("wangwu");
        Tick(fm);
        BrowserPage page = Doc(fm, "webBrowser_show_msg");
        shown = page["msg_list"].Html;
        Assert.DoesNotContain(">第1条<", shown);
        // The id for older records is taken from the history link in the page.
        string older = Regex.Match(shown, @"cmd\('showhistorymeeting\|(\d+)\|").Groups[1].Value;
        Assert.True(shown.IndexOf("查看更多历史对话信息") < shown.IndexOf(">第2条<"));
        // The page passes commands through the cmdTag value and flags them with cmdGetTag "1";
        // cmd_Click reads both.
        page["cmdTag"].Attr["value"] = "showhistorymeeting|" + older + "||||";
        page["cmdGetTag"].Attr["value"] = "1";
        Call(fm, "cmd_Click");
        shown = page["msg_list"].Html;
        // The end-of-history notice comes first, then the oldest message ahead of the next one.
        Assert.True(shown.IndexOf("无更多历史对话信息") < shown.IndexOf(">第1条<") && shown.IndexOf(">第1条<") < shown.IndexOf(">第2条<"));
        fm.Close();
    }

    [Fact]
    public void Member_list_history_search_and_invite_open_their_pages()
    {
        FormMeeting fm = Open("lisi");
        // lisi is not the host, so a refusal box is expected.
        Call(fm, "btn_invite_Click");
        Assert.Equal(new[] { "您不是本群会议主持人，不能直接邀请他人加入本群，请联系主持人邀请他人加入。" }, boxes);
        fm.Close();

        fm = Open("zhangsan");
        Call(fm, "btn_show_msg_log_Click");
        C(fm, "txt_search_msg").Text = "开会";
        Call(fm, "btn_search_msg_Click");
        System.Threading.Thread.Sleep(1100);   // the counts are read from the member page a second after it opens
        Tick(fm);
        List<string> history = BrowserPage.Urls((WebBrowser)Get(fm, "webBrowser_msg_history"));
        Assert.Contains("/csharp_msgcontrol.asp?pc=yes&lookfor=yes&msg_sort=多人会议&contact_user=1&", history[0]);
        Assert.EndsWith("&sql_content=%e5%bc%80%e4%bc%9a", history[1]);   // 开会, encoded
        // The member page read after the wait reports three members.
        Assert.Equal("3", Get(fm, "meeting_total_users"));
        Call(fm, "btn_invite_Click");   // the page reports success: the member list is read again
        Assert.Equal("邀请成员加入本群", boxes.Last());
        // The member list page is loaded once at open and again after the invite succeeds.
        Assert.Equal(2, BrowserPage.Urls((WebBrowser)Get(fm, "webBrowser_user_list")).Count(x => x.Contains("/csharp_meeting_user_list.asp?meeting_id=1&")));
        fm.Close();
    }

    [Fact]
    public void Stop_closes_the_window_and_makes_the_meeting_read_only_start_opens_it_again()
    {
        FormMeeting fm = Open("zhangsan");
        // Cancel the first confirmation: the window must stay open.
        answer = DialogResult.Cancel;
        Call(fm, "停用本群ToolStripMenuItem_Click");
        answer = DialogResult.OK;
        Assert.False(fm.IsDisposed);
        Call(fm, "停用本群ToolStripMenuItem_Click");
        Assert.Equal(new[] { "您确定要停止使用本群会议吗？", "您确定要停止使用本群会议吗？", "操作成功。" }, boxes);
        Assert.True(fm.IsDisposed);

        fm = Open("lisi");
        // State "4" is the stopped state: the window opens read-only with sending disabled.
        Assert.Equal("4", C(fm, "txt_meeting_state").Text);
        Assert.False(C(fm, "btSend").Enabled);
        Send(fm, "还能发吗");
        Assert.StartsWith("信息保存失败", boxes.Last());
        fm.Close();

        fm = Open("zhangsan");
        Call(fm, "启用本群ToolStripMenuItem_Click");
        Assert.Equal("操作成功。", boxes.Last());
        Assert.False(fm.IsDisposed);
        Assert.Equal("0", C(fm, "txt_meeting_state").Text);
        Assert.True(C(fm, "btSend").Enabled && C(fm, "webBrowser_send_msg").Visible);
        fm.Close();
    }

    [Fact]
    public void Quit_and_dismiss_close_the_window_only_on_success()
    {
        FormMeeting fm = Open("lisi");
        // An unused port makes the quit request fail, so an error box appears and the window
        // stays.
        Data.MISIP = "127.0.0.1:" + MisServerFixture.FreePort();
        Call(fm, "退出本群ToolStripMenuItem_Click");
        Data.MISIP = server.MISIP;
        Assert.StartsWith("操作错误：", boxes.Last());
        Assert.False(fm.IsDisposed);
        Call(fm, "解散本群ToolStripMenuItem_Click");   // only the host may dismiss: the server answers save_error
        Assert.Equal("操作错误：保存失败。", boxes.Last());
        Assert.False(fm.IsDisposed);
        Call(fm, "退出本群ToolStripMenuItem_Click");
        Assert.Equal("操作成功。", boxes.Last());
        Assert.True(fm.IsDisposed);

        fm = Open("zhangsan");
        // Only the remaining two members are shown now.
        Assert.Equal("zhangsan@wangwu", C(fm, "txt_sendto_username").Text);   // lisi has left
        Call(fm, "解散本群ToolStripMenuItem_Click");
        Assert.Equal("操作成功。", boxes.Last());
        Assert.True(fm.IsDisposed);
        // After dismissal, the server returns no member names for meeting 1.
        Assert.Equal("", Data.HttpGet("http://" + server.MISIP + "/mis/pc_desk/get_meeting_username.aspx?meeting_id=1", ""));
    }
}
