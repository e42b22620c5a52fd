using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SYBELOR;
using Xunit;
using Timer = System.Windows.Forms.Timer;

/// <summary>
/// The main window as the program runs it: shown, so that its Load starts the LAN runner (on 127.0.0.1) and the
/// link to the stand-in message server; a second LAN client is a QXinRunner on 127.0.0.2, a second message-server
/// link a plain TCP client speaking for lisi.
/// </summary>
[Collection("server")]
public class MainTests : IDisposable
{
    /// <summary>
    /// Lets reflection reach private and public instance members alike; Field, Click and the
    /// protected On… calls all depend on it.
    /// </summary>
    private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    private const int UTF8 = 0x00800000;
    private readonly MisServerFixture server;
    /// <summary>
    /// Forms already open when this test began; cleanup and Open skip them, so windows left by
    /// other tests are never touched or matched.
    /// </summary>
    private readonly List<Form> before;
    private readonly FormMain main;
    /// <summary>
    /// Captured by the field initializer, which runs before the constructor overwrites these
    /// statics; Dispose restores them by position: address, port, broadcast list.
    /// </summary>
    private readonly object[] saved = { QXinRunner.BindIP, QXinRunner.Port, QXinRunner.BroadcastIPs };
    /// <summary>
    /// Set only by StartPeer; it stays null in tests that never start a peer, which Dispose checks.
    /// </summary>
    private QXinRunner peer;

    public MainTests(MisServerFixture server)
    {
        this.server = server;
        Data.MISIP = server.MISIP;
        Data.MsgServerIP = "127.0.0.1";
        Data.MsgServerPort = server.MsgPort.ToString();
        Data.UserName = "zhangsan"; Data.MyName = "张三"; Data.UserDept = "办公室";
        // The password is empty, so the idle-lock test unlocks by typing this same empty text.
        Data.UserPassWord = Data.auto_login_username = Data.auto_login_password = Data.LockAPPUnlockPassword = "";
        Data.free_user_flag = 0; Data.ExitConfirm = 0; Data.MISNoActAutoLockFlag = Data.NewMsgAutoAlertSound = "0";
        Data.LockAPPFlag = Data.NewMsgCloseJITAlert = Data.NewMsgAutoAlertWindow = Data.MISNoActAutoLocked = "0";
        Data.SendMsgToUser = Data.SendMeetingToID = Data.AcceptRemoteDesk = Data.RequestRemoteDesk = Data.RequestAcceptRemoteDeskStr = "";
        // These lists are kept comma-delimited and start as ",", so a member can be found as
        // ",name," (the open-chat test looks for ",lisi,").
        Data.NewMsgReceiveUserName = Data.NewMeetingReceiveID = Data.NewMsgFlashUserName = ",";
        // Resetting LastRecieveOnlineTime matters: the constructor's final wait watches it, and a
        // value left by an earlier test would end that wait at once.
        Data.LastCreateConnectTime = Data.LastRecieveOnlineTime = DateTime.MinValue;
        QXinRunner.BindIP = "127.0.0.1";
        // A fresh free port per test keeps this runner apart from runners that earlier tests
        // created.
        QXinRunner.Port = MisServerFixture.FreePort();
        // Both loopback addresses are listed, so the main window's announcements reach a peer
        // bound on 127.0.0.2.
        QXinRunner.BroadcastIPs = "127.0.0.1,127.0.0.2";
        before = Application.OpenForms.Cast<Form>().ToList();
        main = new FormMain();
        // Showing the form raises Load, which starts the LAN runner and the message-server link; a
        // form that is never shown has neither.
        main.Show();
        // Pump gives up silently after 10 s, so a missing answer surfaces in the test's later
        // assertions.
        Pump(() => Data.LastRecieveOnlineTime != DateTime.MinValue);   // the server has answered our online| line
    }

    public void Dispose()
    {
        // Only windows opened during this test are disposed here; main is disposed last, after its
        // connections are closed.
        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != main && !before.Contains(f)).ToList()) f.Dispose();
        // The status list is counted before the client is closed. The read callback adds a line
        // when it ends, so waiting up to 3 s for the count to grow keeps that callback from
        // running on a disposed form.
        ListBox status = Find<ListBox>(main, "listBox_Status");
        int n = status.Items.Count;
        ((TcpClient)Field("client")).Close();
        Pump(() => status.Items.Count > n, 3);   // ReadCallback has ended
        ((QXinRunner)Field("QXin")).Dispose();
        if (peer != null) peer.Dispose();
        main.Dispose();
        Data.LockAPPFlag = Data.NewMsgAutoAlertWindow = Data.MISNoActAutoLockFlag = "0";
        Data.ExitConfirm = 0;
        QXinRunner.BindIP = (string)saved[0]; QXinRunner.Port = (int)saved[1]; QXinRunner.BroadcastIPs = (string)saved[2];
    }

    /// <summary>
    /// Runs the message loop (DoEvents) every 20 ms until done is true or time runs out, returning
    /// silently on timeout; callers therefore assert the condition again afterwards. With seconds =
    /// 3 that is roughly 150 rounds.
    /// </summary>
    private static void Pump(Func<bool> done, double seconds = 10)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!done() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(20); }
    }

    private static T Find<T>(Control parent, string name) where T : Control
    {
        // Searches all nested controls and takes the first match; an unknown name throws
        // IndexOutOfRangeException.
        return (T)parent.Controls.Find(name, true)[0];
    }

    // a window of this test (not one another test left open)
    private T Open<T>(string tag) where T : Form
    {
        // A null tag accepts any form of type T. Otherwise the tag is matched as a substring of
        // the form's Tag, which is prefixed with "" so a null Tag compares as empty text.
        return Application.OpenForms.OfType<T>().FirstOrDefault(f => !before.Contains(f) && (tag == null || ("" + f.Tag).IndexOf(tag) > -1));
    }

    private object Field(string name)
    {
        // An unknown name makes GetField return null, and GetValue then throws
        // NullReferenceException.
        return typeof(FormMain).GetField(name, Any).GetValue(main);
    }

    private static void Click(object form, string handler)
    {
        // Invokes the handler directly with a null sender and EventArgs.Empty, so it suits only
        // handlers that read neither argument.
        form.GetType().GetMethod(handler, Any).Invoke(form, new object[] { null, EventArgs.Empty });
    }

    // lisi's program starting on 127.0.0.2: it announces itself and FormMain's tree takes it in
    private TreeNode StartPeer(RecvCallBack recv = null)
    {
        QXinRunner.BindIP = "127.0.0.2";
        peer = new QXinRunner(recv ?? delegate { }, delegate { }, "李四", "127.0.0.2||lisi|技术部");
        QXinRunner.BindIP = "127.0.0.1";
        TreeView tree = Find<TreeView>(main, "tvUsersList");
        // The wait ends as soon as the first top-level node has any child. If 10 s pass with none,
        // FirstOrDefault yields null.
        Pump(() => tree.Nodes[0].Nodes.Count > 0);
        return tree.Nodes[0].Nodes.Cast<TreeNode>().FirstOrDefault();
    }

    private FormCommunicate DoubleClick(TreeNode node)
    {
        // Calls the protected OnNodeMouseDoubleClick so that NodeMouseDoubleClick fires as it
        // would for a real left double-click (clicks = 2). The chat is then looked up by its Tag
        // and is null if none opened.
        typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", Any).Invoke(node.TreeView, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0) });
        return Open<FormCommunicate>("Chat|lisi");
    }

    // a form opened later by the main window's timer, or null after the wait
    private T Await<T>(string tag) where T : Form
    {
        Pump(() => Open<T>(tag) != null);
        // The second lookup returns null if Pump timed out.
        return Open<T>(tag);
    }

    [Fact]
    public void A_second_LAN_client_appears_in_the_tree_and_a_double_click_opens_a_chat_with_it()
    {
        TreeNode node = StartPeer();
        Assert.Equal("李四", node.Text);
        FormCommunicate chat = DoubleClick(node);
        Assert.NotNull(chat);
        Assert.True(chat.Visible);
        // The node's Tag is the user's QXinUserUI, whose FormCommun points at the chat the
        // double-click opened.
        Assert.Same(chat, ((QXinUserUI)node.Tag).FormCommun);
        Assert.Same(chat, DoubleClick(node));   // a second double-click brings the same chat forward
    }

    [Fact]
    public void Entry_and_exit_are_told_in_the_open_chat_and_exit_takes_the_user_off_the_tree()
    {
        TreeNode node = StartPeer();
        RichTextBox recv = Find<RichTextBox>(DoubleClick(node), "rtbRecv");
        peer.SendCommonMsg(IPMsgType.IPMSG_BR_ENTRY, "127.0.0.1");
        Pump(() => recv.Text.Contains("对方已上线"));
        Assert.Contains("对方已上线", recv.Text);
        peer.SendOffLineMsg();
        // Once its node is removed from the tree, node.TreeView becomes null.
        Pump(() => recv.Text.Contains("对方已下线") && node.TreeView == null);
        Assert.Contains("对方已下线", recv.Text);
        Assert.Empty(Find<TreeView>(main, "tvUsersList").Nodes[0].Nodes);
    }

    [Fact]
    public void A_message_to_an_open_chat_is_shown_there_without_a_balloon()
    {
        RichTextBox recv = Find<RichTextBox>(DoubleClick(StartPeer()), "rtbRecv");
        peer.SendMsg("下午开会", "127.0.0.1");
        Pump(() => recv.Text.Contains("下午开会"));
        Assert.Contains("下午开会", recv.Text);
        // The sender is still recorded among the flashing users, but nothing is pushed onto the
        // tray's waiting stack, because the open chat shows the message itself.
        Assert.Contains(",lisi,", Data.NewMsgFlashUserName);
        Assert.Empty((Stack<QXinUserUI>)Field("StaWaitUsers"));
    }

    [Fact]
    public void A_message_to_a_closed_chat_waits_at_the_tray_and_a_tray_double_click_opens_the_chat_with_it()
    {
        QXinUserUI lisi = (QXinUserUI)StartPeer().Tag;
        NotifyIcon tray = (NotifyIcon)Field("notifyIcon");
        bool balloon = false;
        // Subscribed before the message is sent, so the balloon event cannot be missed.
        tray.BalloonTipShown += delegate { balloon = true; };
        peer.SendMsg("下午开会", "127.0.0.1");
        // All three must hold before the wait ends: the balloon was shown, the tray Tag names the
        // waiting user, and the Notifytimer is running.
        Pump(() => balloon && tray.Tag != null && ((Timer)Field("Notifytimer")).Enabled);
        Assert.True(balloon);
        Assert.Same(lisi, tray.Tag);
        Assert.Null(Open<FormCommunicate>("Chat|lisi"));
        // Calls the protected NotifyIcon.OnMouseDoubleClick to raise the tray's double-click
        // event.
        typeof(NotifyIcon).GetMethod("OnMouseDoubleClick", Any).Invoke(tray, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) });
        FormCommunicate chat = Open<FormCommunicate>("Chat|lisi");
        Assert.NotNull(chat);
        Assert.Contains("下午开会", Find<RichTextBox>(chat, "rtbRecv").Text);
        Assert.Empty((Stack<QXinUserUI>)Field("StaWaitUsers"));
    }

    [Fact]
    public void New_message_commands_open_the_chat_and_the_meeting_when_new_messages_pop_up()
    {
        // This setting is switched on before the commands arrive; each command below is sent as
        // message text and is expected to open its window.
        Data.NewMsgAutoAlertWindow = "1";
        StartPeer();
        peer.SendMsg("sendnewmsg|lisi||||", "127.0.0.1");
        Assert.NotNull(Await<FormCommunicate>("Chat|lisi"));
        peer.SendMsg("sendnewmeeting|lisi|1|||", "127.0.0.1");
        Assert.NotNull(Await<FormMeeting>("Meeting|1"));
    }

    [Fact]
    public void The_tray_click_pops_up_the_new_messages_steps_on_from_the_one_handled_and_lets_the_program_end()
    {
        // The auto-close setting is saved here and restored in the finally block.
        string autoClose = Data.TimingAlertWindowAutoClose;
        Data.TimingAlertWindowAutoClose = "0";
        Data.NewMsg_Chat = "您有新的即时消息"; Data.NewMsg_meeting = "您有新的群会议消息"; Data.NewMsg_Email = Data.NewMsg_Notice = "";
        // Set to MinValue so that no earlier double-click time is in effect when the single clicks
        // below are handled.
        typeof(FormMain).GetField("LastMouseDoubleClickTime", Any).SetValue(main, DateTime.MinValue);
        // Arguments reused for every tray click: a null sender and a single left click.
        object[] left = { null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) };
        MethodInfo trayClick = typeof(FormMain).GetMethod("notifyIcon_MouseClick", Any);
        try
        {
            trayClick.Invoke(main, left);
            FormNewMsg popup = Open<FormNewMsg>(null);
            LinkLabel text = Find<LinkLabel>(popup, "linkLabel_newmsg");
            Assert.Equal("您有新的即时消息", text.Text);
            // Next moves the popup on from the chat notice to the meeting notice.
            Click(popup, "btn_next_Click");
            Assert.Equal("您有新的群会议消息", text.Text);
            // the meeting opened from the popup: the chat left is shown in its place
            typeof(FormNewMsg).GetMethod("linkLabel_newmsg_LinkClicked", Any).Invoke(popup, new object[] { text, new LinkLabelLinkClickedEventArgs(text.Links[0]) });
            Assert.True(popup.Visible);
            Assert.Equal("您有新的即时消息", text.Text);
            // After the meeting is handled, the chat notice returns, and its link data tells the
            // popup which window to open.
            Assert.Equal("chat", text.Links[0].LinkData);

            // once it has begun to fade, a new tray click shows it for its 6 seconds again
            Timer fade = (Timer)typeof(FormNewMsg).GetField("timerClose", Any).GetValue(popup);
            // A single fade tick sets the interval to 200 ms; the tray click below puts it back to
            // 6000 ms.
            Click(popup, "timerClose_Tick");
            Assert.Equal(200, fade.Interval);
            trayClick.Invoke(main, left);
            Assert.Equal(6000, fade.Interval);

            // the user's close only hides it; the program's end and Windows' shutdown are not held up
            MethodInfo closing = typeof(FormNewMsg).GetMethod("FormNewMsg_FormClosing", Any);
            foreach (CloseReason reason in new[] { CloseReason.UserClosing, CloseReason.ApplicationExitCall, CloseReason.WindowsShutDown })
            {
                FormClosingEventArgs e = new FormClosingEventArgs(reason, false);
                closing.Invoke(popup, new object[] { popup, e });
                // Only UserClosing is cancelled; application exit and Windows shutdown go through.
                Assert.Equal(reason == CloseReason.UserClosing, e.Cancel);
            }
        }
        finally
        {
            Data.TimingAlertWindowAutoClose = autoClose;
            Data.NewMsg_Chat = Data.NewMsg_meeting = "";
            Data.NewMsg_meeting_Alert = "0";
        }
    }

    [Fact]
    public void Broadcast_opens_one_window_whose_files_reach_a_LAN_peer_and_opens_again_once_closed()
    {
        // Holds every IPMSG the peer's receive callback gets; TryTake below drains it without
        // blocking.
        BlockingCollection<IPMSG> got = new BlockingCollection<IPMSG>();
        StartPeer((ip, m) => got.Add(m));
        // Broadcasts now go only to the peer's address.
        QXinRunner.BroadcastIPs = "127.0.0.2";
        string dir = Path.Combine(Path.GetTempPath(), "cast-" + Guid.NewGuid().ToString("N")), file = Path.Combine(dir, "通知.txt"), inbox = Path.Combine(dir, "in");
        Directory.CreateDirectory(inbox);
        File.WriteAllText(file, "通知");
        Click(main, "btBroadCast_Click");
        // The second click must not open a second broadcast window; the assertion below counts
        // them.
        Click(main, "btBroadCast_Click");
        FormCommunicate[] casts = Application.OpenForms.OfType<FormCommunicate>().Where(f => !before.Contains(f)).ToArray();
        Assert.Single(casts);
        Assert.Equal("广播消息", casts[0].Text);
        // 发送文件's dialog: a notice it shows (a new machine has no Desktop folder) is closed, then the file is chosen and OK given
        Timer t = new Timer { Interval = 100 };
        t.Tick += delegate
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm");
            if (box != null) box.Close();
            else if (dialog != null)
            {
                t.Stop();
                // On Mono the dialog's form keeps its FileDialog in the field "owner"; the chosen
                // file is written straight into that FileDialog.
                object d = dialog.GetType().GetField("owner", Any).GetValue(dialog);
                typeof(FileDialog).GetField("fileNames", Any).SetValue(d, new[] { file });
                typeof(FileDialog).GetField("disable_form_closed_event", Any).SetValue(d, true);   // else closing it counts as cancel
                dialog.DialogResult = DialogResult.OK;
            }
        };
        t.Start();
        // Returns only once the timer has set DialogResult to OK on the dialog.
        Click(casts[0], "button_send_file_Click");
        t.Dispose();
        Click(casts[0], "btSendFile_Click");
        IPMSG offer = null;
        // the sending worker lists the files through this thread, so it is pumped meanwhile
        Pump(() => got.TryTake(out offer) && offer.IPMsgCommand == IPMsgType.IPMSG_FILEATTACHOPT);
        Assert.Equal(IPMsgType.IPMSG_FILEATTACHOPT, offer.IPMsgCommand);
        // taken on another thread: the sending window shows its progress on this one
        Thread take = new Thread(() => peer.RecvFile("127.0.0.1", new[] { new ListViewItem { Tag = offer } }, inbox, null));
        take.Start();
        Pump(() => !take.IsAlive);
        Assert.Equal("通知", File.ReadAllText(Path.Combine(inbox, "通知.txt")));
        casts[0].Close();
        Click(main, "btBroadCast_Click");
        // A different FormCommunicate must open, which shows that closing the first one freed the
        // broadcast slot.
        Assert.NotNull(Application.OpenForms.OfType<FormCommunicate>().FirstOrDefault(f => !before.Contains(f) && f != casts[0]));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void The_address_books_share_one_office_window_that_each_navigates_to_its_own_page()
    {
        // The first click opens the window; the browser is hooked only after this, so only the two
        // later navigations are recorded.
        Click(main, "个人通讯录ToolStripMenuItem_Click");
        FormCompanyInfo book = Open<FormCompanyInfo>(null);
        Assert.Equal("通讯录", book.Text);
        Assert.True(book.Visible);
        // Mono's browser has no engine: a stand-in records where the open window is sent
        BrowserPage.Hook(book.webBrowser1);
        Click(main, "单位通讯录ToolStripMenuItem_Click");
        Click(main, "个人通讯录ToolStripMenuItem_Click");
        // Both pages share this address pattern and differ only in the {0} part, filled in with
        // company and then person.
        string page = "http://" + server.MISIP + "/mis/address_book/{0}_look.asp?tokenusername=zhangsan&tokenkey=" + Data.TokenKey("");
        Assert.Equal(new[] { string.Format(page, "company"), string.Format(page, "person") }, BrowserPage.Urls(book.webBrowser1));
        Assert.Single(Application.OpenForms.OfType<FormCompanyInfo>(), f => !before.Contains(f));
    }

    [Fact]
    public void The_timed_shutdown_opens_its_countdown_once_and_shutting_down_now_runs_the_shutdown_command()
    {
        // the test host's folder stands for the program's: it gets the shutdown stand-in for this test
        string log = Path.GetTempFileName(), dir = Path.Combine(Application.StartupPath, "shutdown");
        // Records whether the folder is made here, so only then is it deleted at the end.
        bool madeDir = !Directory.Exists(dir);
        Directory.CreateDirectory(dir);
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "shutdown", "shutdown.sh"), Path.Combine(dir, "shutdown.sh"), true);
        // Set in this process's environment, so processes started from it inherit the log path;
        // the test then waits for the log to fill.
        Environment.SetEnvironmentVariable("SHUTDOWN_LOG", log);
        Data.TimingCloseMyPC = "1";
        Data.TimingCloseMyPCTime = "00:00";
        Click(main, "timer_alert_clock_Tick");
        // The first tick already set TimingCloseMyPC to "0", so the second opens no further
        // countdown, which the Single assertion checks.
        Click(main, "timer_alert_clock_Tick");
        Assert.Equal("0", Data.TimingCloseMyPC);
        FormAutoClosePC countdown = Open<FormAutoClosePC>(null);
        Assert.Single(Application.OpenForms.OfType<FormAutoClosePC>(), f => !before.Contains(f));
        Click(countdown, "btn_close_now_Click");
        Assert.True(countdown.IsDisposed);
        Pump(() => File.ReadAllText(log) != "");
        // The logged line must end with the shutdown command and its arguments.
        Assert.EndsWith(" shutdown -s -t 0\n", File.ReadAllText(log));
        File.Delete(log);
        if (madeDir) Directory.Delete(dir, true);
    }

    // lisi's own link to the message server
    private void Relay(params string[] lines)
    {
        using (TcpClient lisi = new TcpClient("127.0.0.1", server.MsgPort))
        {
            // One write sends the online line followed by each given line, each ending in CRLF.
            byte[] b = Encoding.UTF8.GetBytes("online|李四|lisi|20260101000000||\r\n" + string.Join("\r\n", lines) + "\r\n");
            lisi.GetStream().Write(b, 0, b.Length);
            lisi.GetStream().ReadByte();   // the server has answered online|; the lines after it follow
        }
    }

    [Fact]
    public void Sendmsg_and_sendmeeting_lines_from_the_message_server_open_that_users_chat_and_the_meeting()
    {
        Relay("sendmsg|lisi|zhangsan|||", "sendmeeting|lisi|1|zhangsan||");
        FormCommunicate chat = Await<FormCommunicate>("Chat|lisi");
        Assert.NotNull(chat);
        Assert.Equal("李四", chat.Text);
        Assert.NotNull(Await<FormMeeting>("Meeting|1"));
    }

    // answers the exit dialog, if one opens, with the button of that text
    private bool Close(string answer)
    {
        // This timer ticks inside the modal loop that main.Close enters when it shows the exit
        // dialog, and presses the named button there.
        bool asked = false;
        Timer t = new Timer { Interval = 100 };
        t.Tick += delegate
        {
            FormExit exit = Open<FormExit>(null);
            if (exit == null) return;
            t.Stop();
            asked = true;
            // First throws if no button carries the answer text.
            exit.Controls.OfType<Button>().First(b => b.Text == answer).PerformClick();
        };
        t.Start();
        main.Close();
        t.Dispose();
        // False means Close finished without any exit dialog appearing.
        return asked;
    }

    [Fact]
    public void The_exit_dialog_cancel_keeps_the_window_and_its_tray_answer_hides_it_to_the_tray()
    {
        NotifyIcon tray = (NotifyIcon)Field("notifyIcon");
        Assert.True(Close("取消"));
        Assert.True(main.Visible);
        Assert.True(Close("最小化到托盘"));
        Assert.False(main.Visible);
        Assert.True(tray.Visible);
        Assert.False(main.IsDisposed);
        main.Show();
        Data.ExitConfirm = 1;   // set to close to the tray: no question asked
        // No dialog appears, yet the window still only hides.
        Assert.False(Close("取消"));
        Assert.False(main.Visible);
    }

    [Fact]
    public void The_idle_lock_locks_again_after_an_unlock_with_the_password()
    {
        Data.MISNoActAutoLockFlag = "1";
        // A lock time of 0 lets the idle check lock at its next run; locking hides the main
        // window.
        Data.MISNoActAutoLockTime = 0;
        Pump(() => Data.LockAPPFlag == "1");
        Assert.False(main.Visible);
        Timer t = new Timer { Interval = 100 };
        t.Tick += delegate
        {
            Form unlock = Open<FormUnlockWindow>(null);
            if (unlock == null) return;
            t.Stop();
            Find<TextBox>(unlock, "txt_password").Text = Data.UserPassWord;
            Find<Button>(unlock, "btn_ok").PerformClick();
        };
        t.Start();
        // The tray double-click opens the unlock window modally, and the timer above fills in the
        // password and presses OK.
        typeof(NotifyIcon).GetMethod("OnMouseDoubleClick", Any).Invoke(Field("notifyIcon"), new object[] { new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) });
        t.Dispose();
        Assert.Equal("0", Data.LockAPPFlag);
        Assert.True(main.Visible);
        // The idle settings are unchanged, so after the unlock the lock comes back on its own.
        Pump(() => Data.LockAPPFlag == "1");
        Assert.Equal("1", Data.LockAPPFlag);
    }

    // a process whose command line holds this text (Mono names managed processes mono-sgen)
    private static Process Running(string text)
    {
        foreach (Process p in Process.GetProcesses())
        {
            // Reads /proc/<pid>/cmdline, so this works only where /proc exists, as on Linux.
            try { if (File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains(text)) return p; }
            catch (IOException) { }   // it has just ended
        }
        return null;
    }

    [Fact]
    public void Log_off_UserChange_starts_SYBELOR_again_once_the_SYBELOR_that_started_it_has_ended()
    {
        string dir = AppDomain.CurrentDomain.BaseDirectory, exe = Path.Combine(dir, "SYBELOR.exe");
        // a shell named SYBELOR.exe plays the program: it starts UserChange with s, as the log-off does, and ends 2 s later
        Process old = Process.Start(new ProcessStartInfo("sh", "-c \"mono UserChange.exe s & sleep 2\" SYBELOR.exe") { WorkingDirectory = dir, UseShellExecute = false });
        old.WaitForExit();
        // Right after the shell ends, no process with the full SYBELOR.exe path may be running
        // yet.
        Assert.Null(Running(exe));
        Pump(() => Running(exe) != null);
        Process again = Running(exe);
        Assert.NotNull(again);
        // The restarted program is killed so that it outlives the test only briefly.
        again.Kill();
    }
}
