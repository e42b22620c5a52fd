/*
 * Runs one LAN messenger peer on a single UDP and TCP port. A background thread passes each UDP
 * packet to Handle, which sends receipts and entry answers, updates the shared user list, releases
 * offered files and forwards the packet to the receive callback. Offer announces files and records
 * a FileJob. A second thread accepts TCP connections, and Serve streams the requested file or
 * folder back. The receiving side connects once per item through GetFile and parses the headers
 * that SendDir writes. Users, Jobs and Receiving are each locked on themselves, and each FileJob
 * is the monitor that senders wait on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace SYBELOR
{
    /// <summary>
    /// 局域网通讯（飞鸽传书协议）：UDP 收发消息并维护在线用户列表，TCP 传送文件（夹），端口默认 2425。
    /// 绑定地址、端口和广播地址（逗号分隔）可由环境变量 QXIN_IP、QXIN_PORT、QXIN_BROADCAST 设置。
    /// </summary>
    public class QXinRunner : IDisposable
    {
        /// <summary>
        /// Copy and Show always pass 100 as max, so value is a percentage of the current file.
        /// </summary>
        public delegate void ProgressBarShow(int max, int value, string CurFileName);

        /// <summary>
        /// These values are read once, when the type is first used; a QXIN_PORT value that is not a
        /// number makes Convert.ToInt32 throw during type initialization.
        /// </summary>
        public static string BindIP = Environment.GetEnvironmentVariable("QXIN_IP") ?? "0.0.0.0";
        public static int Port = Convert.ToInt32(Environment.GetEnvironmentVariable("QXIN_PORT") ?? "2425");
        /// <summary>
        /// Send uses this comma-separated list whenever the target equals IPBroadCast, sending one
        /// datagram per address.
        /// </summary>
        public static string BroadcastIPs = Environment.GetEnvironmentVariable("QXIN_BROADCAST") ?? "255.255.255.255";
        /// <summary>
        /// Only the constructor assigns this, so the last instance constructed replaces any earlier
        /// one.
        /// </summary>
        internal static QXinRunner Runner;      //当前实例，收到文件时打开对话窗口用
        /// <summary>
        /// Seeded with the current Unix time in seconds; NewPackNo increments before returning, so
        /// the first number handed out is that value plus one.
        /// </summary>
        private static long packNo = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;

        /// <summary>
        /// Send and SendMsg compare target strings against this value to mean "everyone".
        /// </summary>
        public string IPBroadCast = "255.255.255.255";
        private string UserName, PCName;
        private RecvCallBack RecvCall;
        private UpdateListCallBack UpdateCall;
        private UdpClient udp;
        private TcpListener tcp;
        /// <summary>
        /// Set by Dispose; RecvLoop checks it after each failed receive.
        /// </summary>
        private bool closed;
        private List<QXinUser> Users = new List<QXinUser>();
        private List<FileJob> Jobs = new List<FileJob>();
        private Dictionary<TcpClient, string> Receiving = new Dictionary<TcpClient, string>();   //正在接收文件的连接及对方IP

        //一次文件发送：提供的文件、尚未被取走的文件、正在传送的连接
        private class FileJob
        {
            public string IP;
            /// <summary>
            /// The thread blocked in SendFilesItem; null for broadcast offers, which Collect
            /// therefore never drops.
            /// </summary>
            public Thread Owner;
            public ProgressBarShow Show;
            /// <summary>
            /// Set only by Drop; Serve refuses new connections once it is set, and SendFilesItem
            /// stops waiting.
            /// </summary>
            public bool Dropped;
            /// <summary>
            /// Serve looks files up here, so a file can still be fetched after it has left Pending,
            /// until the job is dropped.
            /// </summary>
            public List<SendFileInfo> Files = new List<SendFileInfo>();
            /// <summary>
            /// Files not yet fully sent or released by the peer; SendFilesItem waits until this is
            /// empty.
            /// </summary>
            public List<SendFileInfo> Pending = new List<SendFileInfo>();
            /// <summary>
            /// Open Serve connections, closed by Drop to cut running transfers.
            /// </summary>
            public List<TcpClient> Clients = new List<TcpClient>();
        }

        //UserName：显示的姓名；PCName：本程序为“IP|提示音文件|用户名|部门”
        public QXinRunner(RecvCallBack RecvCall, UpdateListCallBack UpdateCall, string UserName, string PCName)
        {
            this.RecvCall = RecvCall;
            this.UpdateCall = UpdateCall;
            // Colons are removed because IPMSG packets use ':' to separate fields.
            this.UserName = UserName.Replace(":", "");
            this.PCName = PCName.Replace(":", "");
            Runner = this;
            IPAddress bind = IPAddress.Parse(BindIP);
            // If the port is already in use, the constructor throws here, before any thread has
            // started.
            udp = new UdpClient(new IPEndPoint(bind, Port));
            udp.EnableBroadcast = true;
            tcp = new TcpListener(bind, Port);
            tcp.Start();
            // Both loops start before the entry broadcast, so ANSENTRY replies from peers are
            // already being read.
            StartThread(RecvLoop);
            StartThread(AcceptLoop);
            Send(IPBroadCast, (int)IPMsgType.IPMSG_BR_ENTRY, this.UserName, NewPackNo);
        }

        public static long NewPackNo
        {
            // Interlocked keeps the numbers distinct when several threads send at once.
            get { return Interlocked.Increment(ref packNo); }
        }

        private static void StartThread(ThreadStart start)
        {
            Thread t = new Thread(start);
            // Background threads do not keep the process alive after the UI exits.
            t.IsBackground = true;
            t.Start();
        }

        private void Send(string ip, int command, string extra, long no)
        {
            // UTF8OPT is always added, so peers decode the text fields as UTF-8.
            byte[] b = new IPMSG(no, UserName, PCName, command | IPMSG.UTF8OPT, extra).GetBytes();
            foreach (string to in (ip == IPBroadCast ? BroadcastIPs : ip).Split(','))
            {
                try
                {
                    udp.Send(b, b.Length, new IPEndPoint(IPAddress.Parse(to.Trim()), Port));
                }
                catch (Exception)
                {
                }
            }
        }

        //功能：发送消息（单发要求回执 IPMSG_RECVMSG，广播不要）
        public void SendMsg(string msg, string ip)
        {
            // A unicast message carries 0x100, which Handle on the receiving peer answers with
            // IPMSG_RECVMSG and this pack number; a broadcast carries 0x400 instead and gets no
            // receipt.
            Send(ip, (int)IPMsgType.IPMSG_SENDMSG | (ip == IPBroadCast ? 0x400 : 0x100), msg, NewPackNo);
        }

        public void SendCommonMsg(IPMsgType type, string ip)
        {
            Send(ip, (int)type, "", NewPackNo);
        }

        public void SendOffLineMsg()
        {
            // Peers handle BR_EXIT in Handle, which removes this user only after their receive
            // callback has run.
            Send(IPBroadCast, (int)IPMsgType.IPMSG_BR_EXIT, UserName, NewPackNo);
        }

        //功能：拒绝接收对方提供的文件，通知对方释放该包编号的文件
        public void ReleaseFiles(long packNo, string ip)
        {
            // The released number is sent in decimal, because Handle on the offering side compares
            // it with PackNo.ToString().
            Send(ip, (int)IPMsgType.IPMSG_RELEASEFILES, packNo.ToString(), NewPackNo);
        }

        //功能：中断从 ip 接收文件（关闭接收连接，RecvFile 随即结束）
        public void StopRecv(string ip)
        {
            // The lock is held for the whole loop, so GetFile's finally block cannot remove an
            // entry mid-enumeration. Closing a client makes GetFile's pending read fail, and
            // GetFile then removes the entry in its finally block.
            lock (Receiving)
            {
                foreach (KeyValuePair<TcpClient, string> r in Receiving)
                {
                    if (r.Value == ip)
                    {
                        r.Key.Close();
                    }
                }
            }
        }

        public void Dispose()
        {
            // Set first, so that RecvLoop returns when closing udp makes Receive fail.
            closed = true;
            List<FileJob> all;
            lock (Jobs)
            {
                // A copy is taken because Drop removes each job from Jobs under the same lock.
                all = new List<FileJob>(Jobs);
            }
            foreach (FileJob j in all)
            {
                // Drop wakes any thread waiting in SendFilesItem and closes open transfer
                // connections.
                Drop(j);
            }
            udp.Close();
            // Stopping the listener makes AcceptTcpClient throw, which ends AcceptLoop.
            tcp.Stop();
        }

        private void RecvLoop()
        {
            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
            while (!closed)
            {
                byte[] data;
                try
                {
                    // Receive overwrites from with each sender's address.
                    data = udp.Receive(ref from);
                }
                catch (SocketException)
                {
                    // A SocketException only skips this round; the loop then checks closed again.
                    continue;
                }
                catch (Exception)
                {
                    // Any other failure, such as a disposed client, ends the thread.
                    return;
                }
                try
                {
                    // Exceptions from parsing or handling one packet are caught here, so a bad
                    // packet does not end the loop.
                    Handle(from.Address.ToString(), IPMSG.Parse(data, data.Length));
                }
                catch (Exception)
                {
                }
            }
        }

        private void Handle(string ip, IPMSG m)
        {
            //自己发出的广播
            if (m == null || (m.UserName == UserName && m.HostName == PCName))
            {
                return;
            }
            // The low byte is the command; the higher bits are option flags such as 0x100.
            int mode = m.Command & 0xFF;
            if (mode == (int)IPMsgType.IPMSG_SENDMSG && (m.Command & 0x100) != 0)
            {
                Send(ip, (int)IPMsgType.IPMSG_RECVMSG, m.PackNo.ToString(), NewPackNo);
            }
            if (mode == (int)IPMsgType.IPMSG_BR_ENTRY)
            {
                // Answering the entry directly and adding the sender in UpdateUser lets both sides
                // learn each other from one broadcast.
                Send(ip, (int)IPMsgType.IPMSG_ANSENTRY, UserName, NewPackNo);
            }
            if (mode == (int)IPMsgType.IPMSG_RELEASEFILES)
            {
                lock (Jobs)
                {
                    foreach (FileJob j in Jobs)
                    {
                        lock (j)
                        {
                            // The message holds the released pack number in decimal with trailing
                            // NULs; matching files leave Pending, and PulseAll lets SendFilesItem
                            // recheck its wait condition.
                            j.Pending.RemoveAll(f => f.PackNo.ToString() == m.sMsg.TrimEnd('\0'));
                            Monitor.PulseAll(j);
                        }
                    }
                }
            }
            if (mode == (int)IPMsgType.IPMSG_BR_ENTRY || mode == (int)IPMsgType.IPMSG_ANSENTRY || mode == (int)IPMsgType.IPMSG_BR_ABSENCE)
            {
                UpdateUser(ip, m);
            }
            try
            {
                // The callback runs before an exiting user is removed, and its exceptions are
                // caught, so the removal below still happens.
                RecvCall(ip, m);
            }
            catch (Exception)
            {
            }
            if (mode == (int)IPMsgType.IPMSG_BR_EXIT)
            {
                UpdateUser(ip, null);
            }
        }

        //功能：用户上线（m 为上线包）或下线（m 为 null），列表有变化时交给 UpdateCall
        private void UpdateUser(string ip, IPMSG m)
        {
            List<QXinUser> list;
            lock (Users)
            {
                QXinUser u = Users.Find(x => x.IPAddress == ip);
                if (m == null)
                {
                    if (u == null)
                    {
                        // A user who is not listed leaving causes no callback.
                        return;
                    }
                    Users.Remove(u);
                }
                else
                {
                    // The display name is the first NUL-separated part of the message:
                    // "Alice\0group" gives "Alice". An empty first part falls back to the packet's
                    // user name.
                    string name = m.sMsg.Split('\0')[0];
                    if (name == "")
                    {
                        name = m.UserName;
                    }
                    if (u == null)
                    {
                        Users.Add(new QXinUserUI(name, m.HostName, ip));
                    }
                    else if (u.Name == name && u.PCName == m.HostName)
                    {
                        // An unchanged name and host returns without calling UpdateCall.
                        return;
                    }
                    else
                    {
                        u.Name = name;
                        u.PCName = m.HostName;
                    }
                }
                // A snapshot is handed out, so UpdateCall runs without holding the Users lock.
                list = new List<QXinUser>(Users);
            }
            UpdateCall(list);
        }

        //功能：向对方提供文件（夹），等对方全部取走（或取消）后返回
        public void SendFilesItem(string ip, SendFileInfo[] files, ProgressBarShow show)
        {
            // The calling thread becomes the job owner, so Collect can drop the job if this thread
            // dies or is being aborted.
            FileJob job = Offer(ip, files, show, Thread.CurrentThread);
            lock (job)
            {
                while (job.Pending.Count > 0 && !job.Dropped)
                {
                    // Wait releases the job lock until Serve, Handle or Drop pulses.
                    Monitor.Wait(job);
                }
            }
            // The job is dropped whichever way the wait ended, so its files stop being served.
            Drop(job);
        }

        //功能：向所有人提供文件（夹），不等待
        public void BroadCastFilesItem(string ip, SendFileInfo[] files, ProgressBarShow show)
        {
            // With no owner, the job stays in Jobs and its files stay fetchable until Dispose
            // drops it.
            Offer(ip, files, show, null);
        }

        private FileJob Offer(string ip, SendFileInfo[] files, ProgressBarShow show, Thread owner)
        {
            FileJob job = new FileJob();
            job.IP = ip;
            job.Owner = owner;
            job.Show = show;
            job.Files.AddRange(files);
            job.Pending.AddRange(files);
            lock (Jobs)
            {
                // The job is registered before any offer goes out, so a peer that answers at once
                // can find the file in Serve.
                Jobs.Add(job);
            }
            foreach (SendFileInfo f in files)
            {
                // Each file is announced in its own packet numbered with its PackNo; peers use
                // that number later in GETFILEDATA and RELEASEFILES.
                Send(ip, (int)IPMsgType.IPMSG_SENDMSG | (int)IPMsgType.IPMSG_FILEATTACHOPT, "\0" + f.Entry() + "\a", f.PackNo);
            }
            return job;
        }

        private void Drop(FileJob job)
        {
            lock (Jobs)
            {
                // Removing the job first stops Serve from finding it; the Dropped flag covers a
                // Serve that has already found it.
                Jobs.Remove(job);
            }
            lock (job)
            {
                job.Dropped = true;
                foreach (TcpClient c in job.Clients)
                {
                    c.Close();
                }
                Monitor.PulseAll(job);
            }
        }

        //功能：释放被中断的发送所占用的文件和连接
        public void Collect()
        {
            List<FileJob> dead;
            lock (Jobs)
            {
                // Only jobs with an owner thread are checked, so broadcast offers are never
                // collected here.
                dead = Jobs.FindAll(j => j.Owner != null && (!j.Owner.IsAlive || (j.Owner.ThreadState & ThreadState.AbortRequested) != 0));
            }
            foreach (FileJob j in dead)
            {
                Drop(j);
            }
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient c;
                try
                {
                    c = tcp.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                // c is declared inside the loop, so each lambda captures its own connection.
                StartThread(() => Serve(c));
            }
        }

        //功能：对方来取文件（IPMSG_GETFILEDATA 取文件，IPMSG_GETDIRFILES 取文件夹）
        private void Serve(TcpClient c)
        {
            FileJob job = null;
            try
            {
                NetworkStream ns = c.GetStream();
                byte[] buf = new byte[8192];
                // The request is taken from one Read of up to 8192 bytes.
                IPMSG req = IPMSG.Parse(buf, ns.Read(buf, 0, buf.Length));
                // The body is hex fields "packno:fileid[:offset]"; for example, "1a2b:3:0:" gives
                // no = 0x1a2b, id = 3 and offset 0.
                string[] a = req.sMsg.TrimEnd('\0').Split(':');
                long no = Convert.ToInt64(a[0], 16);
                long id = Convert.ToInt64(a[1], 16);
                SendFileInfo file = null;
                lock (Jobs)
                {
                    foreach (FileJob j in Jobs)
                    {
                        foreach (SendFileInfo f in j.Files)
                        {
                            // The loop does not stop at a match, so if several entries match, the
                            // last one wins.
                            if (f.PackNo == no && Convert.ToInt64(f.FileID, 16) == id)
                            {
                                job = j;
                                file = f;
                            }
                        }
                    }
                }
                if (file == null)
                {
                    // An unknown file ends the connection through the finally block.
                    return;
                }
                lock (job)
                {
                    // The Dropped check and the Clients add share the job lock with Drop, so
                    // either Drop closes this connection or Serve sees the flag.
                    if (job.Dropped)
                    {
                        return;
                    }
                    job.Clients.Add(c);
                }
                if (req.IPMsgCommand == IPMsgType.IPMSG_GETDIRFILES)
                {
                    SendDir(ns, file.FilePath, IPMSG.GetEncoding(req.Command), job.Show);
                }
                else
                {
                    using (FileStream fs = File.OpenRead(file.FilePath))
                    {
                        // A missing or empty offset field starts at byte 0.
                        fs.Seek(a.Length > 2 && a[2] != "" ? Convert.ToInt64(a[2], 16) : 0, SeekOrigin.Begin);
                        Copy(fs, ns, fs.Length - fs.Position, file.FileName, job.Show);
                    }
                }
                lock (job)
                {
                    // This is reached only after a complete copy; a failed transfer leaves the
                    // file pending.
                    job.Pending.Remove(file);
                    Monitor.PulseAll(job);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                c.Close();
                if (job != null)
                {
                    lock (job)
                    {
                        job.Clients.Remove(c);
                    }
                }
            }
        }

        //文件夹：先是文件夹头，再是其中的文件和子文件夹，最后是返回上级的头
        private static void SendDir(Stream s, string path, Encoding enc, ProgressBarShow show)
        {
            // Trimming the separators first makes a path such as "C:\docs\" yield "docs" rather
            // than an empty name.
            WriteHead(s, Path.GetFileName(path.TrimEnd('\\', '/')), 0, IPMsgFileType.IPMSG_FILE_DIR, enc);
            foreach (string file in Directory.GetFiles(path))
            {
                using (FileStream fs = File.OpenRead(file))
                {
                    WriteHead(s, Path.GetFileName(file), fs.Length, IPMsgFileType.IPMSG_FILE_REGULAR, enc);
                    Copy(fs, s, fs.Length, Path.GetFileName(file), show);
                }
            }
            foreach (string dir in Directory.GetDirectories(path))
            {
                // Subfolders follow all of this folder's files, each wrapped in its own folder and
                // return headers.
                SendDir(s, dir, enc, show);
            }
            WriteHead(s, ".", 0, IPMsgFileType.IPMSG_FILE_RETPARENT, enc);
        }

        //文件头：头长度:文件名:大小:属性:（十六进制，头长度含自身）
        private static void WriteHead(Stream s, string name, long size, IPMsgFileType attr, Encoding enc)
        {
            // Colons in names are doubled, so "a:b" is sent as "a::b"; GetFile undoes this.
            byte[] b = enc.GetBytes(":" + name.Replace(":", "::") + ":" + size.ToString("x") + ":" + ((int)attr).ToString("x") + ":");
            // The prefix is four hex digits and counts itself. For example, if the body
            // ":ab:ff:X:" is 9 bytes, the length is 13, which is written as "000d".
            byte[] h = Encoding.ASCII.GetBytes((b.Length + 4).ToString("x4"));
            s.Write(h, 0, h.Length);
            s.Write(b, 0, b.Length);
        }

        private static void Copy(Stream from, Stream to, long size, string name, ProgressBarShow show)
        {
            byte[] buf = new byte[65536];
            long done = 0;
            int last = -1;
            // An empty file reports 100 at once, which also avoids dividing by zero below.
            if (size == 0)
            {
                Show(show, 100, name);
            }
            while (done < size)
            {
                // Reading no more than the remaining bytes matters in folder transfers, where the
                // next header follows on the same stream.
                int n = from.Read(buf, 0, (int)Math.Min(buf.Length, size - done));
                if (n <= 0)
                {
                    throw new IOException("传输中断");
                }
                to.Write(buf, 0, n);
                done += n;
                // A report is made only when the percentage changes. For example, with 1,000,000
                // bytes in 65536-byte reads, the first report is 6.
                int value = (int)(done * 100 / size);
                if (value != last)
                {
                    last = value;
                    Show(show, value, name);
                }
            }
        }

        //进度交给对话窗口的界面线程显示（在其他线程中改控件，Mono 绘制时出错）
        private static void Show(ProgressBarShow show, int value, string name)
        {
            Control c = show == null ? null : show.Target as Control;
            if (c != null && c.InvokeRequired)
            {
                // Invoke is synchronous, so the copy waits while the window updates.
                c.Invoke(show, 100, value, name);
            }
            else if (show != null)
            {
                show(100, value, name);
            }
        }

        //功能：接收选中的文件（夹）到 folder，收完的一项标为“已接收”
        public void RecvFile(string ip, IEnumerable items, string folder, ProgressBarShow show)
        {
            // The items are copied into a list before any transfer starts.
            List<ListViewItem> list = new List<ListViewItem>();
            foreach (ListViewItem item in items)
            {
                list.Add(item);
            }
            foreach (ListViewItem item in list)
            {
                try
                {
                    // A tag that is a whole packet fetches each of its files; otherwise the tag is
                    // a single file.
                    foreach (SendFileInfo f in (item.Tag is IPMSG ? ((IPMSG)item.Tag).Files : new List<SendFileInfo> { (SendFileInfo)item.Tag }))
                    {
                        GetFile(ip, f, folder, show);
                    }
                }
                catch (Exception)
                {
                    // A failure stops the whole remaining list, and the failed item is not marked.
                    return;
                }
                MethodInvoker done = delegate
                {
                    // Index 2 is used as the status column when it exists.
                    if (item.SubItems.Count > 2)
                    {
                        item.SubItems[2].Text = "已接收";
                    }
                };
                if (item.ListView != null && item.ListView.InvokeRequired)
                {
                    // The item is marked on the list view's own thread, without waiting.
                    item.ListView.BeginInvoke(done);
                }
                else
                {
                    done();
                }
            }
        }

        private void GetFile(string ip, SendFileInfo f, string folder, ProgressBarShow show)
        {
            bool dir = f.Attr == IPMsgFileType.IPMSG_FILE_DIR;
            using (TcpClient c = new TcpClient())
            {
                c.Connect(IPAddress.Parse(ip), Port);
                lock (Receiving)
                {
                    // Registering the client lets StopRecv close it from another thread.
                    Receiving[c] = ip;
                }
                try
                {
                    Stream s = new BufferedStream(c.GetStream());
                    byte[] b = new IPMSG(NewPackNo, UserName, PCName, (int)(dir ? IPMsgType.IPMSG_GETDIRFILES : IPMsgType.IPMSG_GETFILEDATA) | IPMSG.UTF8OPT,
                        f.PackNo.ToString("x") + ":" + f.FileID + (dir ? ":" : ":0:")).GetBytes();
                    s.Write(b, 0, b.Length);
                    // Flush is needed because the BufferedStream would otherwise hold the request.
                    s.Flush();
                    if (!dir)
                    {
                        // Only the last part of the sent name is used, so the file lands directly
                        // in folder.
                        using (FileStream fs = File.Create(Path.Combine(folder, Path.GetFileName(f.FileName))))
                        {
                            Copy(s, fs, f.Size, f.FileName, show);
                        }
                        return;
                    }
                    string path = folder;
                    int depth = 0;
                    // The first header opens a folder and sets depth to 1; the loop ends when the
                    // matching return header brings depth back to 0.
                    do
                    {
                        string len = "";
                        int ch;
                        while ((ch = s.ReadByte()) != ':')
                        {
                            if (ch < 0)
                            {
                                throw new IOException("传输中断");
                            }
                            len += (char)ch;
                        }
                        // Continuing the WriteHead example, len "000d" gives 13 - 4 - 1 = 8
                        // remaining bytes, "ab:ff:X:", because the ':' after the digits was
                        // already consumed.
                        byte[] head = new byte[Convert.ToInt32(len, 16) - len.Length - 1];
                        int n = 0;
                        while (n < head.Length)
                        {
                            int r = s.Read(head, n, head.Length - n);
                            if (r <= 0)
                            {
                                throw new IOException("传输中断");
                            }
                            n += r;
                        }
                        string[] h = Encoding.UTF8.GetString(head).Replace("::", "\u0001").Split(':');
                        string name = Path.GetFileName(h[0].Replace('\u0001', ':'));
                        // Only the low byte of the attributes selects folder, return or file.
                        int attr = Convert.ToInt32(h[2], 16) & 0xFF;
                        if (attr == (int)IPMsgFileType.IPMSG_FILE_DIR)
                        {
                            path = Path.Combine(path, name);
                            Directory.CreateDirectory(path);
                            depth++;
                        }
                        else if (attr == (int)IPMsgFileType.IPMSG_FILE_RETPARENT)
                        {
                            // A return header moves path one level up, back toward folder.
                            path = Path.GetDirectoryName(path);
                            depth--;
                        }
                        else
                        {
                            using (FileStream fs = File.Create(Path.Combine(path, name)))
                            {
                                // Copy reads exactly the announced size, leaving the stream at the
                                // next header.
                                Copy(s, fs, Convert.ToInt64(h[1], 16), name, show);
                            }
                        }
                    } while (depth > 0);
                }
                finally
                {
                    lock (Receiving)
                    {
                        // The entry is removed in finally whether the transfer finished, failed or
                        // was stopped.
                        Receiving.Remove(c);
                    }
                }
            }
        }
    }
}
