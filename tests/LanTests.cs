using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SYBELOR;
using Xunit;

/// <summary>
/// The LAN engine (QXinRunner, IPMSG) as FormMain and the chat window join it: two runners on 127.0.0.1 and
/// 127.0.0.2 on a free port of the tests' own, "broadcasting" to both addresses.
/// </summary>
public class LanTests : IDisposable
{
    /// <summary>
    /// Static settings as they were before the test, restored in Dispose.
    /// </summary>
    private readonly int oldPort = QXinRunner.Port;
    private readonly string oldBind = QXinRunner.BindIP, oldBroadcast = QXinRunner.BroadcastIPs;
    private readonly string dir = Path.Combine(Path.GetTempPath(), "lantests-" + Guid.NewGuid().ToString("N"));
    private readonly List<Peer> peers = new List<Peer>();

    private class Peer
    {
        public QXinRunner Runner;
        public string IP;
        /// <summary>
        /// Every packet the runner's receive callback got, paired with the sender's address.
        /// </summary>
        public readonly BlockingCollection<Tuple<string, IPMSG>> Packets = new BlockingCollection<Tuple<string, IPMSG>>();
        public List<QXinUser> Users = new List<QXinUser>();         // the last list handed to UpdateListCallBack
        public List<QXinUser> UsersAtExit;                           // that list when RecvCallBack got IPMSG_BR_EXIT

        // The next packet of this kind from this address (others are skipped).
        public IPMSG Next(IPMsgType type, string from)
        {
            Tuple<string, IPMSG> p;
            DateTime end = DateTime.Now.AddSeconds(10);
            // The 10 seconds bound the whole search, not each take, since each TryTake waits only
            // the time left. Skipped packets are consumed, not put back.
            while (Packets.TryTake(out p, Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds)))
                if (p.Item2.IPMsgCommand == type && p.Item1 == from) return p.Item2;
            throw new TimeoutException(type + " from " + from + " not received");
        }

        public void WaitUsers(Func<List<QXinUser>, bool> done)
        {
            // Polls up to 100 times at 100 ms. A final check then fails with the list shown as
            // name, PC name and address for each user.
            for (int i = 0; i < 100; i++)
            {
                lock (this) if (done(Users)) return;
                Thread.Sleep(100);
            }
            lock (this) Assert.True(done(Users), "user list: " + string.Join(";", Users.Select(u => u.Name + "," + u.PCName + "," + u.IPAddress)));
        }
    }

    public LanTests()
    {
        int port = 0;
        // Takes free TCP ports until one also binds for UDP. After 22 failed tries the socket
        // error is rethrown.
        for (int i = 0; port == 0; i++)      // a port free for TCP and for UDP
        {
            int p = MisServerFixture.FreePort();
            try { using (new UdpClient(new IPEndPoint(IPAddress.Any, p))) port = p; }
            catch (SocketException) { if (i > 20) throw; }
        }
        QXinRunner.Port = port;
        QXinRunner.BroadcastIPs = "127.0.0.1,127.0.0.2";
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        foreach (Peer p in peers) p.Runner.Dispose();
        QXinRunner.Port = oldPort;
        QXinRunner.BindIP = oldBind;
        QXinRunner.BroadcastIPs = oldBroadcast;
        // IO errors on deletion are ignored so cleanup cannot fail the test.
        try { Directory.Delete(dir, true); } catch (IOException) { }
    }

    // A runner as FormMain starts it: this user's name, and "ip|wmpfile|username|dept" as its PCName.
    private Peer Start(string ip, string name, string user)
    {
        Peer p = new Peer { IP = ip };
        QXinRunner.BindIP = ip;
        // On an exit packet, the current list is saved before the packet is queued, so the test
        // sees the list as it was when the exit arrived.
        p.Runner = new QXinRunner(
            (from, m) => { if (m.IPMsgCommand == IPMsgType.IPMSG_BR_EXIT) lock (p) p.UsersAtExit = p.Users; p.Packets.Add(Tuple.Create(from, m)); },
            users => { lock (p) p.Users = users; },
            name, ip + "||" + user + "|技术部");
        peers.Add(p);
        return p;
    }

    private string MakeFile(string path, int size)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        byte[] b = new byte[size];
        // Seeded with the size, so the same size always gives the same bytes.
        new Random(size).NextBytes(b);
        File.WriteAllBytes(path, b);
        return path;
    }

    [Fact]
    public void A_plain_clients_packet_and_offered_file_names_keep_their_colons()
    {
        // A plain IP Messenger client: GB2312 text without the UTF-8 option, and a hex command.
        byte[] gb = Encoding.GetEncoding("GB2312").GetBytes("1:7:李四:pc1:0x20:会议 10:00");
        IPMSG plain = IPMSG.Parse(gb, gb.Length);
        Assert.Equal(IPMsgType.IPMSG_SENDMSG, plain.IPMsgCommand);
        // Everything after the fifth field stays in the message, colons included.
        Assert.Equal("会议 10:00", plain.sMsg);
        // Only four fields, so Parse returns null.
        Assert.Null(IPMSG.Parse(Encoding.ASCII.GetBytes("1:2:u:h"), 7));

        // A file and a folder offer as the chat window lists them, name with ':' included.
        SendFileInfo file = new SendFileInfo(MakeFile(Path.Combine(dir, "报告:v2.txt"), 500), 41, "0");
        Directory.CreateDirectory(Path.Combine(dir, "docs"));
        SendFileInfo folder = new SendFileInfo(Path.Combine(dir, "docs"), 41, "1");
        // Send with the file-attach and UTF-8 options. The attachment list follows a NUL after
        // empty text, and entries end with \a.
        byte[] offer = new IPMSG(41, "u", "h", (int)IPMsgType.IPMSG_SENDMSG | (int)IPMsgType.IPMSG_FILEATTACHOPT | IPMSG.UTF8OPT,
            "\0" + file.Entry() + "\a" + folder.Entry() + "\a").GetBytes();
        IPMSG got = IPMSG.Parse(offer, offer.Length);
        // With attachments present, the parsed command reports the attach option rather than
        // SENDMSG.
        Assert.Equal(IPMsgType.IPMSG_FILEATTACHOPT, got.IPMsgCommand);
        Assert.Equal(new[] { "报告:v2.txt", "docs" }, got.Files.Select(f => f.FileName));
        // A folder is listed with size 0.
        Assert.Equal(new[] { 500L, 0L }, got.Files.Select(f => f.Size));
        Assert.Equal(IPMsgFileType.IPMSG_FILE_REGULAR, got.Files[0].Attr);
        Assert.Equal(IPMsgFileType.IPMSG_FILE_DIR, got.Files[1].Attr);
        Assert.Equal(new[] { "0", "1" }, got.Files.Select(f => f.FileID));
        Assert.All(got.Files, f => Assert.Equal(41, f.PackNo));
    }

    [Fact]
    public void Entry_is_answered_and_exit_removes_the_user_only_after_the_main_window_has_been_told()
    {
        Peer a = Start("127.0.0.1", "张三", "zhangsan");
        Peer b = Start("127.0.0.2", "李四", "lisi");
        // b, started second, gets a's answer to its entry broadcast, and a sees b's entry.
        b.Next(IPMsgType.IPMSG_ANSENTRY, "127.0.0.1");
        a.Next(IPMsgType.IPMSG_BR_ENTRY, "127.0.0.2");
        a.WaitUsers(l => l.Count == 1 && l[0].IPAddress == "127.0.0.2" && l[0].Name == "李四" && l[0].PCName == "127.0.0.2||lisi|技术部");
        b.WaitUsers(l => l.Count == 1 && l[0].IPAddress == "127.0.0.1" && l[0].Name == "张三" && l[0].PCName == "127.0.0.1||zhangsan|技术部");

        b.Runner.SendOffLineMsg();
        a.Next(IPMsgType.IPMSG_BR_EXIT, "127.0.0.2");
        // b was still in a's list when a's callback got the exit packet. It is removed only
        // afterwards.
        Assert.Equal("127.0.0.2", Assert.Single(a.UsersAtExit).IPAddress);
        a.WaitUsers(l => l.Count == 0);
    }

    [Fact]
    public void A_message_with_colons_reaches_the_other_runner_which_answers_it()
    {
        Peer a = Start("127.0.0.1", "张三", "zhangsan");
        Peer b = Start("127.0.0.2", "李四", "lisi");
        a.Runner.SendMsg("sendnewmsg|zhangsan|| 下午3:00: 会议室", "127.0.0.2");
        IPMSG m = b.Next(IPMsgType.IPMSG_SENDMSG, "127.0.0.1");
        Assert.Equal("sendnewmsg|zhangsan|| 下午3:00: 会议室", m.sMsg);
        Assert.Equal("张三", m.UserName);
        // The receipt's text is the original packet's number.
        Assert.Equal(m.PackNo.ToString(), a.Next(IPMsgType.IPMSG_RECVMSG, "127.0.0.2").sMsg.TrimEnd('\0'));
    }
}
