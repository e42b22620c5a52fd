using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Net;
using System.Windows.Forms;
using SYBELOR;
using Xunit;

// The chat window (FormCommunicate) between 张三 on 127.0.0.1 and 李四 on 127.0.0.2, each a real LAN runner,
// with the office web server of the fixture behind them.
[Collection("server")]
public class ChatTests : IDisposable
{
    /// <summary>
    /// Lets F and Call reach the window's private instance fields and handlers as well as public
    /// ones.
    /// </summary>
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    /// <summary>
    /// Peer descriptions in the "||" form. With one of these the window treats the peer as a LAN
    /// client; a plain name such as "lisi-pc" makes it an IP Messenger peer that gets the text
    /// itself.
    /// </summary>
    const string LisiPc = "127.0.0.2||lisi|技术部", ZhangsanPc = "127.0.0.1||zhangsan|办公室";
    readonly MisServerFixture server;
    /// <summary>
    /// toMe gets what the local runner receives and toPeer what the peer runner receives. The
    /// callbacks run on the runners' threads, so a blocking collection hands the packets to the
    /// test thread.
    /// </summary>
    readonly BlockingCollection<IPMSG> toMe = new BlockingCollection<IPMSG>(), toPeer = new BlockingCollection<IPMSG>();
    readonly QXinRunner me, peer;
    /// <summary>
    /// A folder unique to each test instance, so parallel runs and earlier failures cannot collide;
    /// Dispose deletes it.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "chattest-" + Guid.NewGuid().ToString("N"));
    readonly string bindIP = QXinRunner.BindIP, broadcast = QXinRunner.BroadcastIPs;
    readonly int port = QXinRunner.Port, showHistory = Data.ChatWindowShowMsgHistory;   // a window that gets files opens its history panel

    public ChatTests(MisServerFixture server)
    {
        this.server = server;
        Data.MISIP = server.MISIP;
        Data.UserName = "zhangsan";
        Data.MyName = "张三";
        // An empty P2P list means no peer qualifies for direct file sending, so tests that want
        // direct mode set it themselves.
        Data.P2PUserListArray = "";
        // "0" keeps the message-server line active; the off-LAN test sets "1" to show that this
        // stops the line.
        Data.NewMsgCloseJITAlert = "0";
        Data.ChatWindowAutoSendFile = "0";
        Directory.CreateDirectory(dir);
        QXinRunner.Port = MisServerFixture.FreePort();
        QXinRunner.BroadcastIPs = "127.0.0.2";
        QXinRunner.BindIP = "127.0.0.2";
        peer = new QXinRunner((ip, m) => toPeer.Add(m), users => { }, "李四", LisiPc);
        QXinRunner.BindIP = "127.0.0.1";
        me = new QXinRunner((ip, m) => toMe.Add(m), users => { }, "张三", ZhangsanPc);
    }

    /// <summary>
    /// The runners are disposed before the statics are restored, which frees the port first.
    /// Deleting the folder ignores IOException because a file may still be held open.
    /// </summary>
    public void Dispose()
    {
        me.Dispose();
        peer.Dispose();
        QXinRunner.BindIP = bindIP;
        QXinRunner.BroadcastIPs = broadcast;
        QXinRunner.Port = port;
        Data.ChatWindowShowMsgHistory = showHistory;
        try { Directory.Delete(dir, true); } catch (IOException) { }
    }

    /// <summary>
    /// Opens a window in which runner q talks to the given name, description and IP, without ever
    /// showing it.
    /// </summary>
    static FormCommunicate Chat(QXinRunner q, string name, string pc, string ip)
    {
        FormCommunicate chat = new FormCommunicate(q, new QXinUserUI(name, pc, ip));
        IntPtr shown = chat.Handle;   // as when shown: its workers reach its controls through it
        return chat;
    }

    /// <summary>
    /// Reads a field by name and casts it. A wrong name makes GetField return null, so the GetValue
    /// call throws.
    /// </summary>
    static T F<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }

    /// <summary>
    /// Returns the handler's boxed result; for example send_msg yields an int that the tests
    /// compare with 1 or 0.
    /// </summary>
    static object Call(object o, string name, params object[] args) { return o.GetType().GetMethod(name, Any).Invoke(o, args); }

    /// <summary>
    /// Calls an event handler by name, passing a null sender and EventArgs.Empty.
    /// </summary>
    static void Click(object o, string name) { Call(o, name, null, EventArgs.Empty); }

    /// <summary>
    /// Joins the subitem texts of each row with single spaces. A folder's empty size column
    /// therefore shows as two spaces, as in "资料  待发送".
    /// </summary>
    static string[] Rows(object form, string list)
    {
        return F<ListView>(form, list).Items.Cast<ListViewItem>().Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
    }

    static void Drop(object form, params string[] paths)
    {
        // Builds a FileDrop data object from the paths and hands it straight to the window's
        // drag-drop handler, allowing every effect.
        Call(form, "FormCommunicate_DragDrop", form, new DragEventArgs(new DataObject(DataFormats.FileDrop, paths), 0, 0, 0, DragDropEffects.All, DragDropEffects.All));
    }

    // The next packet of the given kind, or null after the wait; meanwhile the windows' messages are handled (their
    // workers show progress through them) and message boxes, shown on any thread, are closed, their texts kept.
    readonly ConcurrentQueue<string> boxes = new ConcurrentQueue<string>();
    /// <summary>
    /// Each pass waits at most 50 ms for a packet and then pumps messages. Packets of other kinds
    /// are taken and thrown away. An empty Tag marks a box as already recorded, so its text is
    /// queued only once. Closing goes through BeginInvoke because the box may belong to another
    /// thread. A null result lets a test assert that no packet came, for example within 1000 ms.
    /// </summary>
    IPMSG Next(BlockingCollection<IPMSG> q, IPMsgType type, int ms = 5000)
    {
        IPMSG m;
        for (DateTime until = DateTime.Now.AddMilliseconds(ms); DateTime.Now < until; Application.DoEvents())
        {
            if (q.TryTake(out m, 50) && m.IPMsgCommand == type) return m;
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Tag == null);
            if (box != null)
            {
                box.Tag = "";
                boxes.Enqueue((string)box.GetType().GetField("msgbox_text", Any).GetValue(box));
                box.BeginInvoke(new MethodInvoker(box.Close));
            }
        }
        return null;
    }

    // Records the thread each named control of the window is changed on.
    static ConcurrentQueue<int> Threads(object form, params string[] names)
    {
        // Each listed control reports both text and enabled changes with the managed id of the
        // thread that made them. The tests then require every id to match the test thread, which
        // shows the workers marshal their updates.
        ConcurrentQueue<int> on = new ConcurrentQueue<int>();
        foreach (string name in names)
        {
            F<Control>(form, name).TextChanged += delegate { on.Enqueue(Thread.CurrentThread.ManagedThreadId); };
            F<Control>(form, name).EnabledChanged += delegate { on.Enqueue(Thread.CurrentThread.ManagedThreadId); };
        }
        return on;
    }

    /// <summary>
    /// Polls up to 100 times, 100 ms apart, pumping messages each time (about ten seconds in all),
    /// then asserts the condition.
    /// </summary>
    static void WaitUntil(Func<bool> done)
    {
        for (int i = 0; i < 100 && !done(); i++)
        {
            Application.DoEvents();
            Thread.Sleep(100);
        }
        Assert.True(done());
    }

    /// <summary>
    /// Writes bytes 0, 1, 2 … with the byte cast wrapping after 255, so a file received elsewhere
    /// can be compared byte for byte.
    /// </summary>
    string Make(string name, int size)
    {
        string path = Path.Combine(dir, name);
        File.WriteAllBytes(path, Enumerable.Range(0, size).Select(i => (byte)i).ToArray());
        return path;
    }

    /// <summary>
    /// Creates a folder with one nested file, sub/x.txt, so a folder send can be checked for
    /// keeping its structure. Calling it again reuses the same folder.
    /// </summary>
    string Folder()
    {
        string path = Path.Combine(dir, "资料");
        Directory.CreateDirectory(Path.Combine(path, "sub"));
        File.WriteAllText(Path.Combine(path, "sub", "x.txt"), "x");
        return path;
    }

    // What lisi has not yet read from zhangsan, as the chat window reads it.
    string UnreadByLisi()
    {
        // Asks the web server for the messages the peer user has not yet read from the local user,
        // then URL-decodes them and converts them to HTML as the window does.
        string data = Data.HttpGet("http://" + server.MISIP + "/mis/pc_desk/get_unread_msg_content.aspx?sendname=zhangsan&tokenusername=lisi", "");
        return Data.Ntext2Html(WebUtility.UrlDecode(data));
    }

    [Fact]
    public void Send_saves_the_message_then_tells_a_LAN_peer_to_fetch_it_and_gives_an_IP_Messenger_peer_the_text()
    {
        // LAN peer: send_msg gets the HTML and the plain text, returns 1 once the server has saved
        // the message, and sends the peer only a "sendnewmsg" notice to fetch it.
        using (FormCommunicate chat = Chat(me, "李四", LisiPc, "127.0.0.2"))
        {
            List<string> lines = new List<string>();
            chat.MsgServerCommand += s => lines.Add(s);
            Assert.Equal(1, Call(chat, "send_msg", "明天<br>开会 <img src=\"http://" + server.MISIP + "/files/a.png\">", "明天开会"));
            Assert.Equal("sendnewmsg|zhangsan||||", Next(toPeer, IPMsgType.IPMSG_SENDMSG).sMsg.TrimEnd('\0'));
            Assert.Contains("明天<br>开会 <img src=\"/files/a.png\">", UnreadByLisi());
            Assert.Empty(lines);
        }
        // An IP Messenger peer gets the plain-text argument over UDP, and nothing is saved on the
        // server.
        using (FormCommunicate chat = Chat(me, "李四", "lisi-pc", "127.0.0.2"))
        {
            Assert.Equal(1, Call(chat, "send_msg", "<b>你好</b>", "你好"));
            Assert.Equal("你好", Next(toPeer, IPMsgType.IPMSG_SENDMSG).sMsg.TrimEnd('\0'));
            Assert.DoesNotContain("你好", UnreadByLisi());
        }
    }

    [Fact]
    public void A_peer_off_the_LAN_is_told_by_the_message_server_line_and_a_failed_save_tells_nobody()
    {
        List<string> lines = new List<string>();
        // A peer at the local runner's own address is not reached over the LAN, so the send raises
        // MsgServerCommand with a "sendmsg" line instead.
        using (FormCommunicate chat = Chat(me, "李四", "127.0.0.1||lisi|技术部", "127.0.0.1"))
        {
            chat.MsgServerCommand += s => lines.Add(s);
            Assert.Equal(1, Call(chat, "send_msg", "在吗", "在吗"));
            Assert.Equal(new[] { "sendmsg|zhangsan|lisi|||" }, lines);
            Data.NewMsgCloseJITAlert = "1";
            // With NewMsgCloseJITAlert set to "1" the message is still saved (result 1), but no
            // second line is raised.
            Assert.Equal(1, Call(chat, "send_msg", "在吗", "在吗"));
            Assert.Single(lines);
        }
        Data.NewMsgCloseJITAlert = "0";
        // A user the server does not know makes the save fail: the result is 0, no packet arrives
        // within a second, and no line is added.
        using (FormCommunicate chat = Chat(me, "某人", "127.0.0.2||nobody|无", "127.0.0.2"))
        {
            chat.MsgServerCommand += s => lines.Add(s);
            Assert.Equal(0, Call(chat, "send_msg", "在吗", "在吗"));
            Assert.Null(Next(toPeer, IPMsgType.IPMSG_SENDMSG, 1000));
            Assert.Single(lines);
        }
    }

    [Fact]
    public void A_received_message_and_the_typing_notices_reach_the_open_window()
    {
        QXinUserUI lisi = new QXinUserUI("李四", LisiPc, "127.0.0.2");
        // The window comes straight from the constructor. Linking it as the user's FormCommun is
        // what lets CallShowRecvEvent route incoming packets to it.
        using (FormCommunicate chat = new FormCommunicate(me, lisi))
        {
            lisi.FormCommun = chat;
            peer.SendMsg("下午三点\n会议室", "127.0.0.1");
            lisi.CallShowRecvEvent(Next(toMe, IPMsgType.IPMSG_SENDMSG));
            string shown = F<RichTextBox>(chat, "rtbRecv").Text;
            // The newline arrives as "<br>", and the message is shown left-aligned under the
            // sender's name.
            Assert.Contains("下午三点<br>会议室", shown);
            Assert.Contains("李四", shown);
            Assert.Contains("align=\"left\"", shown);

            peer.SendCommonMsg(IPMsgType.IPMSG_WRITING, "127.0.0.1");
            lisi.CallShowRecvEvent(Next(toMe, IPMsgType.IPMSG_WRITING));
            Assert.Equal("李四 - 对方正在输入...", chat.Text);
            peer.SendCommonMsg(IPMsgType.IPMSG_UNWRITING, "127.0.0.1");
            lisi.CallShowRecvEvent(Next(toMe, IPMsgType.IPMSG_UNWRITING));
            Assert.Equal("李四", chat.Text);

            // Typing into the send box sends WRITING to the peer, and clearing it sends UNWRITING.
            F<RichTextBox>(chat, "rtbSend").Text = "好";
            Assert.NotNull(Next(toPeer, IPMsgType.IPMSG_WRITING));
            F<RichTextBox>(chat, "rtbSend").Text = "";
            Assert.NotNull(Next(toPeer, IPMsgType.IPMSG_UNWRITING));
        }
    }

    [Fact]
    public void Dropped_files_show_their_sizes_and_the_relay_list_takes_only_allowed_types()
    {
        Data.P2PUserListArray = ";李四," + LisiPc + ",127.0.0.2";
        Data.UploadFileExt = "jpg,gif,png,txt,doc,docx,zip,rar";
        string ro = Path.Combine(dir, "只读.txt");
        // A read-only directory with a file-like name. It is only made writable again at the end,
        // so Dispose can delete it.
        File.SetAttributes(Directory.CreateDirectory(ro).FullName, FileAttributes.Directory | FileAttributes.ReadOnly);
        string[] files = { Make("a.txt", 900), Make("b.doc", 1500), Make("c.zip", 1500000), Make("d.exe", 10), Folder(), ro };
        using (FormCommunicate chat = Chat(me, "李四", LisiPc, "127.0.0.2"))
        {
            Drop(chat, files);
            // Sizes are cut down, not rounded: 1500 B shows as 1KB, and 1500000 B, about 1.43 MB,
            // shows as 1MB. Folders have no size.
            Assert.Equal(new[] { "a.txt 900B 待发送", "b.doc 1KB 待发送", "c.zip 1MB 待发送", "d.exe 10B 待发送", "资料  待发送", "只读.txt  待发送" }, Rows(chat, "lvSendList"));
            Click(chat, "btn_server_Click");
            Drop(chat, files);
            // After switching to relay mode the same drop keeps only the files whose extension is
            // in UploadFileExt, so d.exe and both directories are left out.
            Assert.Equal(new[] { "a.txt 900B 待发送", "b.doc 1KB 待发送", "c.zip 1MB 待发送" }, Rows(chat, "LV_offline_send_file"));
            File.SetAttributes(ro, FileAttributes.Directory);
        }
    }

    [Fact]
    public void Direct_sending_is_chosen_only_for_a_peer_listed_on_the_LAN_and_not_on_loopback()
    {
        string file = Make("a.txt", 5);
        foreach (string[] c in new[] { new[] { ";李四," + LisiPc + ",127.0.0.2", "127.0.0.2", "在线直达模式" }, new[] { "", "127.0.0.2", "离线中转模式" }, new[] { ";李四," + LisiPc + ",127.0.0.1", "127.0.0.1", "离线中转模式" } })
        {
            Data.P2PUserListArray = c[0];
            using (FormCommunicate chat = Chat(me, "李四", LisiPc, c[1]))
            {
                Drop(chat, file);
                Assert.Equal(c[2], F<Control>(chat, "label_P2P").Text);
                Assert.Equal(c[2] == "在线直达模式" ? 1 : 0, Rows(chat, "lvSendList").Length);
                Assert.Equal(c[2] == "在线直达模式" ? 0 : 1, Rows(chat, "LV_offline_send_file").Length);
            }
        }
    }

    [Fact]
    public void A_file_and_a_folder_sent_directly_are_received_an_interrupted_file_can_be_refused_and_a_cancelled_send_is_withdrawn()
    {
        Data.P2PUserListArray = ";李四," + LisiPc + ",127.0.0.2";
        string zip = Make("c.zip", 300000), folder = Folder(), inbox = Path.Combine(dir, "inbox");
        QXinUserUI zhangsan = new QXinUserUI("张三", ZhangsanPc, "127.0.0.1");
        using (FormCommunicate send = Chat(me, "李四", LisiPc, "127.0.0.2"))
        using (FormCommunicate recv = new FormCommunicate(peer, zhangsan))
        {
            zhangsan.FormCommun = recv;
            // Records the thread of every change to the sender's list, tip, message box and send
            // button while the transfer runs.
            ConcurrentQueue<int> on = Threads(send, "lvSendList", "txt_send_file_msg", "tbSendTips", "btSendFile");
            Drop(send, zip, folder);
            Click(send, "btSendFile_Click");
            // Each dropped item arrives as its own FILEATTACHOPT offer, so two are handed to the
            // receiving window.
            zhangsan.CallShowRecvEvent(Next(toPeer, IPMsgType.IPMSG_FILEATTACHOPT));
            zhangsan.CallShowRecvEvent(Next(toPeer, IPMsgType.IPMSG_FILEATTACHOPT));
            // 300000 B shows as 292KB: 300000 / 1024 = 292.97, cut down to 292.
            Assert.Equal(new[] { "c.zip 292KB 待接收", "资料  待接收" }, Rows(recv, "lvFiles"));

            Data.ChatWindowAutoSavePath = Path.Combine(inbox, "in");
            // With the auto-save path set, calling this with an empty argument receives the
            // checked offers into that folder.
            Call(recv, "btRecvFileFuction", "");
            WaitUntil(() => Rows(recv, "lvFiles").All(r => r.EndsWith("已接收")) && Rows(send, "lvSendList").Length == 0);
            // The received copy must match the original byte for byte, and the folder's file must
            // keep its relative path sub/x.txt.
            Assert.Equal(File.ReadAllBytes(zip), File.ReadAllBytes(Directory.GetFiles(inbox, "c.zip", SearchOption.AllDirectories).Single()));
            Assert.Single(Directory.GetFiles(inbox, "x.txt", SearchOption.AllDirectories), p => p.Replace('\\', '/').EndsWith("资料/sub/x.txt"));
            Assert.All(on, t => Assert.Equal(Thread.CurrentThread.ManagedThreadId, t));
            Assert.True(on.Count > 3);

            // an interrupt stops a large receive, the part written stays and the file waits; a refusal frees the sender
            string big = Path.Combine(dir, "big.bin");
            // Setting the length makes a 2000000000-byte file without writing it, large enough
            // that the receive can be interrupted midway.
            using (FileStream fs = File.Create(big)) fs.SetLength(2000000000);
            Drop(send, big);
            Click(send, "btSendFile_Click");
            zhangsan.CallShowRecvEvent(Next(toPeer, IPMsgType.IPMSG_FILEATTACHOPT));
            foreach (ListViewItem item in F<ListView>(recv, "lvFiles").Items) item.Checked = item.SubItems[2].Text == "待接收";   // as 接收 leaves them
            Call(recv, "btRecvFileFuction", "");
            WaitUntil(() => F<Control>(recv, "lbRecvTips").Text == "正在接收：big.bin");
            // The first click interrupts the running receive. The button then shows "拒绝接收", the
            // partly written file stays, and the row goes back to waiting at 1907MB (2000000000 /
            // 1048576 = 1907.3).
            Click(recv, "btRejectFile_Click");
            WaitUntil(() => F<Control>(recv, "btRejectFile").Text == "拒绝接收");
            Assert.InRange(new FileInfo(Directory.GetFiles(inbox, "big.bin", SearchOption.AllDirectories).Single()).Length, 1, 1999999999);
            Assert.Equal("big.bin 1907MB 待接收", Rows(recv, "lvFiles").Last());
            // A second click refuses the offer, which clears the sender's list and enables it
            // again; the earlier rows stay received.
            Click(recv, "btRejectFile_Click");
            WaitUntil(() => Rows(send, "lvSendList").Length == 0 && F<Control>(send, "lvSendList").Enabled);
            Assert.Equal(new[] { "c.zip 292KB 已接收", "资料  已接收" }, Rows(recv, "lvFiles"));

            Drop(send, Make("late.txt", 10));
            Click(send, "btSendFile_Click");
            zhangsan.CallShowRecvEvent(Next(toPeer, IPMsgType.IPMSG_FILEATTACHOPT));
            // Cancelling after the offer sends CANCELFILE, which withdraws the offer from the
            // receiver without adding a row.
            Click(send, "btCancelSend_Click");
            zhangsan.CallShowRecvEvent(Next(toPeer, IPMsgType.IPMSG_CANCELFILE));
            Assert.Equal(new[] { "c.zip 292KB 已接收", "资料  已接收" }, Rows(recv, "lvFiles"));
            Assert.Empty(Rows(send, "lvSendList"));
        }
    }

    [Fact]
    public void An_offline_file_is_uploaded_to_the_server_and_the_peer_is_told()
    {
        // A name with a space and a plus sign. On the server it is stored with the space removed
        // and a full-width plus, as the stored path below expects.
        string file = Make("周 报+1.txt", 3000), gone = Make("gone.txt", 10);
        using (FormCommunicate chat = Chat(me, "李四", LisiPc, "127.0.0.2"))
        {
            ConcurrentQueue<int> on = Threads(chat, "label_send_server_file", "lblState", "txt_send_file_msg", "btn_send_server_file", "btn_add_offline_file");
            List<string> shown = new List<string>();
            F<Control>(chat, "txt_send_file_msg").TextChanged += (o, e) => shown.Add(((Control)o).Text);
            // Switches to relay mode, so the drop fills the offline list and the send uploads to
            // the web server.
            Click(chat, "btn_server_Click");
            Drop(chat, file, gone);
            File.Delete(gone);   // a file gone by the time it is sent fails alone: it stays queued, unlinked
            Click(chat, "btn_send_server_file_Click");
            Assert.Equal("sendnewmsg|zhangsan||||", Next(toPeer, IPMsgType.IPMSG_SENDMSG, 10000).sMsg.TrimEnd('\0'));
            // Uploads go under the server's files/webfile/<user>/temp folder.
            string stored = Path.Combine(server.DataDir, "files", "webfile", "zhangsan", "temp", "周报＋1.txt");
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(stored));
            Assert.Equal(new[] { "gone.txt 10B 待发送" }, Rows(chat, "LV_offline_send_file"));
            // The message sent lists the uploaded files as numbered links; the missing file is
            // left out and raises one "上传失败：" box.
            Assert.Contains(shown, t => t.Contains("1、<a href=") && t.Contains("周报＋1.txt"));
            Assert.DoesNotContain(shown, t => t.Contains("gone.txt"));
            Assert.Single(boxes, b => b.StartsWith("上传失败："));
            Assert.All(on, t => Assert.Equal(Thread.CurrentThread.ManagedThreadId, t));
            Assert.True(on.Count > 5);

            // an upload the server never takes leaves the file free
            Data.MISIP = "127.0.0.1:" + MisServerFixture.FreePort();
            // With MISIP pointing at a port nothing listens on, the upload fails. The peer still
            // gets a notice, both files stay queued, and the exclusive open at the end succeeds
            // only if no handle to the file was left open.
            Drop(chat, file);
            Click(chat, "btn_send_server_file_Click");
            Assert.NotNull(Next(toPeer, IPMsgType.IPMSG_SENDMSG, 10000));
            Assert.Equal(new[] { "gone.txt 10B 待发送", "周 报+1.txt 2KB 待发送" }, Rows(chat, "LV_offline_send_file"));
            using (File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
        }
    }
}
