using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using SCREEN_CAPTURE;
using SYBELOR;
using Xunit;
using Timer = System.Windows.Forms.Timer;

// The face grid (ImagePopup) and the screen capture (FrmCapture).
// The remote-desktop windows, with FormMain's RecvMsg and timer between them and a LAN peer on 127.0.0.2.
public class ExtrasTests
{
    /// <summary>
    /// Selects non-public instance members: the protected On* raisers and the private fields and
    /// methods reached by reflection.
    /// </summary>
    private const BindingFlags Own = BindingFlags.NonPublic | BindingFlags.Instance;

    /// <summary>
    /// Polls done every 20 ms while pumping messages, so forms and WinForms timers keep running. It
    /// returns done's final value, so a timeout yields false rather than throwing. Wait(() =&gt;
    /// false, 300) is therefore a 300 ms pause with events pumped.
    /// </summary>
    private static bool Wait(Func<bool> done, int ms = 5000)
    {
        for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end && !done(); Thread.Sleep(20)) Application.DoEvents();
        return done();
    }
    /// <summary>
    /// Matches the form's Name property, not its title, and returns null when no open form has that
    /// name.
    /// </summary>
    private static Form Open(string name) { return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == name); }
    /// <summary>
    /// Searches the whole control tree. Indexing [0] throws when no control has the name, so a
    /// missing control fails the test.
    /// </summary>
    private static T Ctl<T>(Control parent, string name) where T : Control { return (T)parent.Controls.Find(name, true)[0]; }

    // raises a control's event as the mouse or key message would
    private static void Raise(Control c, string on, EventArgs e) { typeof(Control).GetMethod(on, Own).Invoke(c, new object[] { e }); }
    /// <summary>
    /// Wheel delta is zero. Passing 2 for clicks marks the second press of a double click.
    /// </summary>
    private static MouseEventArgs Mouse(int x, int y, int clicks = 1, MouseButtons b = MouseButtons.Left) { return new MouseEventArgs(b, clicks, x, y, 0); }

    // runs act while a timer closes the message boxes it opens; returns their texts (Mono's MessageBoxForm)
    private static List<string> Boxes(Action act)
    {
        List<string> texts = new List<string>();
        // The timer ticks on the UI thread, so it fires only while act pumps messages, for example
        // inside a modal box's own loop or in Wait.
        using (Timer t = new Timer { Interval = 100, Enabled = true })
        {
            t.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                // Reads the text from a private field of the runtime's box form before closing it.
                // Each tick closes at most one box.
                if (box != null) { texts.Add((string)box.GetType().GetField("msgbox_text", Own).GetValue(box)); box.Close(); }
            };
            // act runs inside the using block, so the timer is disposed and stops firing once act
            // returns.
            act();
        }
        return texts;
    }

    [Fact]
    public void Face_grid_follows_Init_numbers_and_a_click_selects_the_file_under_it()
    {
        // A fresh folder per run, so faces left by earlier runs cannot enter the grid.
        string root = Path.Combine(Path.GetTempPath(), "faces-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(root + "/Face");
        // Writes 97 identical 4x4 images, f000 to f096. That is one more than a 12 by 8 grid
        // holds, so the overflow can be checked.
        using (Bitmap b = new Bitmap(4, 4)) for (int i = 0; i < 97; i++) b.Save(root + "/Face/f" + i.ToString("000") + ".png", ImageFormat.Png);
        // A non-image file in the same folder, which must get no cell.
        File.WriteAllText(root + "/Face/a.txt", "");
        // set up as FormCommunicate and FormMeeting set it up
        using (ImagePopup pop = new ImagePopup { ImagePath = root + "/Face/", CustomImagePath = root + "/Custom/", CanManage = true, ShowDemo = true })
        try
        {
            // With these arguments, the asserts below expect 24 by 24 faces on a 32-pixel pitch
            // (24 plus an 8 gap), laid out as 12 columns by 8 rows and starting 8 pixels in.
            pop.Init(24, 24, 8, 8, 12, 8);
            pop.Show();
            Panel grid = Ctl<Panel>(pop, "panel_faces");
            // 12 * 32 + 8 = 392 by 8 * 32 + 8 = 264: one pitch per cell plus one trailing margin.
            Assert.Equal(new Size(12 * 32 + 8, 8 * 32 + 8), grid.ClientSize);
            // Only picture boxes tagged with a FileInfo count as faces.
            List<PictureBox> faces = grid.Controls.OfType<PictureBox>().Where(p => p.Tag is FileInfo).ToList();
            Assert.Equal(96, faces.Count);      // 12 x 8 cells: the 97th face and the text file stay out
            for (int i = 0; i < faces.Count; i++)
            {
                // Cells fill row by row. Face 13 sits at column 1, row 1, so its bounds are (8 +
                // 32, 8 + 32, 24, 24) = (40, 40, 24, 24).
                Assert.Equal(new Rectangle(8 + i % 12 * 32, 8 + i / 12 * 32, 24, 24), faces[i].Bounds);
                Assert.Equal("f" + i.ToString("000") + ".png", ((FileInfo)faces[i].Tag).Name);
            }
            List<string> picked = new List<string>();
            pop.Selected += (s, e) => picked.Add(e.Img.FullName);
            // A right click must not select.
            Raise(faces[13], "OnMouseClick", Mouse(3, 3, 1, MouseButtons.Right));
            Assert.Empty(picked);
            Raise(faces[13], "OnMouseClick", Mouse(3, 3));
            // A left click raises Selected with the full path of f013.png.
            Assert.Equal(new[] { Path.Combine(root, "Face", "f013.png") }, picked);
            Assert.False(pop.Visible);
        }
        finally { Directory.Delete(root, true); }
    }

    // opens the capture as the chat and meeting windows do (ShowDialog) and runs act inside it
    private static DialogResult Capture(Action<FrmCapture> act)
    {
        using (FrmCapture cap = new FrmCapture())
        using (Timer t = new Timer { Interval = 200, Enabled = true })
        {
            // ShowDialog runs its own loop, so the first tick after 200 ms runs act inside the
            // dialog, and Stop keeps act from running twice. If act set no result, Close ends the
            // dialog so the test cannot hang.
            t.Tick += delegate { t.Stop(); act(cap); if (cap.DialogResult == DialogResult.None) cap.Close(); };
            return cap.ShowDialog();
        }
    }

    [Fact]
    public void Capture_saves_the_rectangle_dragged_in_any_direction_as_jalnevik_png_and_Esc_cancels()
    {
        // The capture writes its image next to the test host's executable. A leftover file is
        // deleted first so the File.Exists checks reflect this run only.
        string png = Path.Combine(Application.StartupPath, "jalnevik.png");
        File.Delete(png);
        // a patterned window: a shifted rectangle shows in the pixels
        using (Bitmap pattern = new Bitmap(300, 200))
        using (Form bg = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(0, 0, 300, 200), BackgroundImage = pattern })
        {
            // 4-pixel tiles whose colours change with x and y, so a crop shifted by a tile shows
            // different pixels.
            using (Graphics g = Graphics.FromImage(pattern))
                for (int x = 0; x < 300; x += 4) for (int y = 0; y < 200; y += 4)
                    using (Brush b = new SolidBrush(Color.FromArgb(x * 7 % 256, y * 5 % 256, (x + y) % 256))) g.FillRectangle(b, x, y, 4, 4);
            bg.Show();
            // Gives the background window time to paint before the capture grabs the screen.
            Wait(() => false, 300);
            // Four drags over the same rectangle, (40,30) to (240,180), each starting from a
            // different corner, so the rectangle must come out the same whatever the direction.
            int[][] drags = { new[] { 40, 30, 240, 180 }, new[] { 240, 180, 40, 30 }, new[] { 240, 30, 40, 180 }, new[] { 40, 180, 240, 30 } };
            for (int k = 0; k < drags.Length; k++)
            {
                int[] d = drags[k];
                Color[] expect = null;
                bool stayed = true;
                Assert.Equal(DialogResult.OK, Capture(cap =>
                {
                    // Enter before any drag must not finish the capture.
                    Raise(cap, "OnKeyDown", new KeyEventArgs(Keys.Enter));      // nothing dragged yet
                    Raise(cap, "OnMouseDown", Mouse(d[0], d[1]));
                    // Releasing straight below the press gives a zero-width selection. The double
                    // click that follows must neither finish nor save.
                    Raise(cap, "OnMouseUp", Mouse(d[0], d[3]));                 // no width
                    Raise(cap, "OnDoubleClick", EventArgs.Empty);
                    stayed = cap.DialogResult == DialogResult.None && !File.Exists(png);
                    Raise(cap, "OnMouseDown", Mouse(d[0], d[1]));
                    Raise(cap, "OnMouseMove", Mouse(d[0] + 5, d[3]));
                    Raise(cap, "OnMouseUp", Mouse(d[2], d[3]));
                    Bitmap screen = (Bitmap)cap.BackgroundImage;
                    // Saved pixel (0,0) must equal screen (40,30), (199,149) must equal (239,179),
                    // and (101,71) must equal (141,101). The crop is offset by the top-left corner
                    // and is 200 by 150, excluding the far edges.
                    expect = new[] { screen.GetPixel(40, 30), screen.GetPixel(239, 179), screen.GetPixel(141, 101) };
                    // Even drags finish with Enter, odd ones with a double click.
                    if (k % 2 == 0) Raise(cap, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                    else
                    {   // a double click inside the selection keeps it and finishes
                        Raise(cap, "OnMouseDown", Mouse(100, 100, 2));
                        Raise(cap, "OnDoubleClick", EventArgs.Empty);
                    }
                }));
                // Recorded inside act and checked only after the dialog has closed.
                Assert.True(stayed);
                // The bytes are loaded into memory first, so the bitmap holds no handle on the
                // file and File.Delete below succeeds.
                using (Bitmap saved = new Bitmap(new MemoryStream(File.ReadAllBytes(png))))
                {
                    Assert.Equal(new Size(200, 150), saved.Size);
                    Assert.Equal(expect, new[] { saved.GetPixel(0, 0), saved.GetPixel(199, 149), saved.GetPixel(101, 71) });
                }
                File.Delete(png);
            }
            // Esc after a real selection cancels, and no file is written.
            Assert.Equal(DialogResult.Cancel, Capture(cap =>
            {
                Raise(cap, "OnMouseDown", Mouse(10, 10));
                Raise(cap, "OnMouseUp", Mouse(90, 90));
                Raise(cap, "OnKeyDown", new KeyEventArgs(Keys.Escape));
            }));
            Assert.False(File.Exists(png));
        }
    }

    // FormMain (not shown) with its LAN runner on 127.0.0.1 wired as FormMain_Load wires it; a peer "lisi" on 127.0.0.2
    private sealed class Desk : IDisposable
    {
        private readonly FormMain main = new FormMain();
        private readonly QXinRunner peer, lan;
        private readonly List<string> got = new List<string>();
        /// <summary>
        /// The static runner settings as they were, restored in Dispose.
        /// </summary>
        private readonly object[] saved = { QXinRunner.Port, QXinRunner.BindIP, QXinRunner.BroadcastIPs };

        public Desk()
        {
            Data.UserName = "zhangsan"; Data.MyName = "张三"; Data.UserDept = "办公室"; Data.NewMsgAutoAlertSound = "0";
            // Clears remote-desktop state and the peer list, so values left by another test cannot
            // change the handshake.
            Data.RequestRemoteDesk = Data.AcceptRemoteDesk = Data.RequestAcceptRemoteDeskStr = Data.P2PUserListArray = "";
            QXinRunner.Port = MisServerFixture.FreePort();
            // Broadcasts go to both loopback addresses, so each runner hears the other's entry.
            QXinRunner.BroadcastIPs = "127.0.0.1,127.0.0.2";
            // Set before the peer is built, so the peer binds 127.0.0.2. It is switched back
            // before the main window's runner is built.
            QXinRunner.BindIP = "127.0.0.2";
            // The peer keeps only the text of plain messages, with trailing NULs trimmed.
            peer = new QXinRunner((ip, m) => { if (m.IPMsgCommand == IPMsgType.IPMSG_SENDMSG) lock (got) got.Add(m.sMsg.TrimEnd('\0')); }, u => { }, "李四", "127.0.0.2||lisi|技术部");
            // Forces the main window's handle to be created before any message reaches RecvMsg.
            IntPtr handle = main.Handle;
            QXinRunner.BindIP = "127.0.0.1";
            // The user-list callback is the main window's private UpdateUserList, bound to it by
            // reflection.
            lan = new QXinRunner(main.RecvMsg, (UpdateListCallBack)Delegate.CreateDelegate(typeof(UpdateListCallBack), main, typeof(FormMain).GetMethod("UpdateUserList", Own)),
                Data.MyName, "127.0.0.1||" + Data.UserName + "|" + Data.UserDept);
            // Stores the runner in the main window's private QXin field, so the window's replies
            // go out through it.
            typeof(FormMain).GetField("QXin", Own).SetValue(main, lan);
            // Waits until the user-list handling has added the peer's address to P2PUserListArray.
            Assert.True(Wait(() => Data.P2PUserListArray.Contains(",127.0.0.2")));
        }

        // the peer sends msg; FormMain reads it in RecvMsg and its timer ticks until the outcome shows
        public void Send(string msg, Func<bool> outcome)
        {
            peer.SendMsg(msg, "127.0.0.1");
            // Each poll runs one tick before checking the outcome, so an outcome that needs
            // several ticks still shows within Wait's 5 seconds.
            Assert.True(Wait(() => { Tick(); return outcome(); }), "no outcome of " + msg);
        }

        private void Tick()
        {
            // Invoked by reflection with a null sender.
            try { typeof(FormMain).GetMethod("timer_Send_Get_New_Msg_Tick", Own).Invoke(main, new object[] { null, EventArgs.Empty }); }
            // the test host has no libuser32.so: the tick stops at GetActiveWindow, after its remote-desktop part
            catch (TargetInvocationException e) when (e.InnerException is DllNotFoundException || e.InnerException is EntryPointNotFoundException) { }
        }

        // the next message the peer got that starts with start
        public string Got(string start)
        {
            string m = null;
            // Locked because the peer's receive callback adds to the same list.
            Assert.True(Wait(() => { lock (got) m = got.FirstOrDefault(x => x.StartsWith(start)); return m != null; }), "peer got no " + start);
            // Removes only the matched message. Messages with other starts stay queued for later
            // calls.
            lock (got) got.Remove(m);
            return m;
        }

        public void Dispose()
        {
            // Closes desk windows and the viewer left open, so the next test's Open checks start
            // empty.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Name.Contains("Desk") || f.Name == "VncSharpForm").ToList()) f.Close();
            lan.Dispose(); peer.Dispose(); main.Dispose();
            QXinRunner.Port = (int)saved[0]; QXinRunner.BindIP = (string)saved[1]; QXinRunner.BroadcastIPs = (string)saved[2];
        }
    }

    // as FormCommunicate's remote-help menu opens it after sending RequestRemoteDesk|
    private static FormRequestRemoteDesk Requesting()
    {
        // Tagged with the peer's user name.
        FormRequestRemoteDesk wait = new FormRequestRemoteDesk { Tag = "lisi", Text = "请求远程桌面 - 李四" };
        wait.Show();
        return wait;
    }

    private static void Viewer(Desk d)
    {
        // Checks that the viewer opened for the peer's address with the peer's department and name
        // in its title. The peer must have been told vnconline when it opened and vncclose once it
        // closed.
        Form viewer = Open("VncSharpForm");
        Assert.Equal("127.0.0.2", viewer.Tag);
        Assert.Equal("控制远程桌面 - 技术部李四|127.0.0.2", viewer.Text);
        Assert.Equal("vnconline|", d.Got("vnc"));
        viewer.Close();
        Assert.Equal("vncclose|", d.Got("vnc"));
    }

    [Fact]
    public void Request_accepted_opens_the_viewer_on_the_peer_and_a_rejection_shows_the_message()
    {
        using (Desk d = new Desk())
        {
            FormRequestRemoteDesk wait = Requesting();
            // The acceptance disposes the waiting window and opens the viewer.
            d.Send("AcceptRemoteDesk|lisi|技术部李四|Ab3dE6gH|", () => Open("VncSharpForm") != null);
            Assert.True(wait.IsDisposed);
            Viewer(d);

            wait = Requesting();
            // A rejection shows exactly one box, disposes the waiting window and opens no viewer.
            Assert.Equal(new[] { "对方已经拒绝了您的远程桌面连接请求！" }, Boxes(() => d.Send("RejectRemoteDesk|", () => wait.IsDisposed)));
            Assert.Null(Open("VncSharpForm"));
        }
    }

    /// <summary>
    /// Only server processes started at or after start, so ones that were already running are left
    /// alone.
    /// </summary>
    private static Process[] Ours(DateTime start) { return Process.GetProcessesByName("WinVNC").Where(p => p.StartTime >= start).ToArray(); }

    [Fact]
    public void Request_received_is_answered_with_the_vnc_servers_password_or_a_rejection_and_vncclose_ends_it()
    {
        // the test host's folder stands for the program's: it gets the server stand-in for this test
        string dir = Path.Combine(Application.StartupPath, "winvnc"), exe = Path.Combine(dir, "WinVNC.exe");
        // Records what the test itself creates, so the finally block removes only that.
        bool madeDir = !Directory.Exists(dir), madeExe = !File.Exists(exe);
        DateTime start = DateTime.Now;
        Directory.CreateDirectory(dir);
        // Copies the first server binary found under the repository's build output.
        if (madeExe) File.Copy(Directory.GetFiles(MisServerFixture.RepoRoot + "/src/bin", "WinVNC.exe", SearchOption.AllDirectories)[0], exe);
        try
        {
            using (Desk d = new Desk())
            {
                // the string FormCommunicate's remote-help menu sends
                d.Send("RequestRemoteDesk|lisi|zhangsan|技术部李四||", () => Open("AcceptRemoteDesk") != null);
                Form ask = Open("AcceptRemoteDesk");
                Assert.Equal("127.0.0.2|lisi", ask.Tag);
                Assert.Equal("技术部李四 - 请求控制您的电脑", ask.Text);
                Assert.Empty(Boxes(() => Ctl<Button>(ask, "btn_accept").PerformClick()));
                // The reply names the local user and department with name, then an 8-character
                // alphanumeric password.
                Match m = Regex.Match(d.Got("AcceptRemoteDesk|"), @"^AcceptRemoteDesk\|zhangsan\|办公室张三\|([A-Za-z0-9]{8})\|$");
                Assert.True(m.Success);
                // The stored value must be the password run through EncryptVNC, turned from
                // lowercased hex into bytes.
                using (RegistryKey reg = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ORL\WinVNC3"))
                    Assert.Equal(FormCommunicate.HexStringToByteArray(FormCommunicate.EncryptVNC(m.Groups[1].Value).ToLower()), (byte[])reg.GetValue("Password"));
                int[] vnc = null;
                // Waits for the server process to start and records its ids.
                Assert.True(Wait(() => (vnc = Ours(start).Select(p => p.Id).ToArray()).Length > 0));
                // vncclose must dispose the accept window and end the processes recorded above.
                d.Send("vncclose|", () => ask.IsDisposed && !Ours(start).Any(p => vnc.Contains(p.Id)));

                d.Send("RequestRemoteDesk|lisi|zhangsan|技术部李四||", () => Open("AcceptRemoteDesk") != null);
                // Rejecting sends RejectRemoteDesk and closes the window.
                Ctl<Button>(Open("AcceptRemoteDesk"), "btn_reject").PerformClick();
                Assert.Equal("RejectRemoteDesk|", d.Got("RejectRemoteDesk|"));
                Assert.Null(Open("AcceptRemoteDesk"));
            }
        }
        finally
        {
            foreach (Process p in Ours(start)) p.Kill();
            if (madeExe) File.Delete(exe);
            if (madeDir) Directory.Delete(dir);
        }
    }

    [Fact]
    public void Invitation_accepted_opens_the_viewer_on_the_inviter_rejected_answers_so_and_the_inviter_sees_the_answer()
    {
        using (Desk d = new Desk())
        {
            // the string FormCommunicate's invite menu sends
            d.Send("InviteRemoteDesk|lisi|zhangsan|技术部李四|Ab3dE6gH|", () => Open("InviteMeControlDesk") != null);
            Form ask = Open("InviteMeControlDesk");
            // Tagged with the inviter's department and name plus the inviter's address.
            Assert.Equal("技术部李四|127.0.0.2", ask.Tag);
            Ctl<Button>(ask, "btn_accept").PerformClick();
            // Accepting answers AlreadyControlDesk and opens the viewer.
            Assert.Equal("AlreadyControlDesk|", d.Got("AlreadyControlDesk|"));
            Viewer(d);

            d.Send("InviteRemoteDesk|lisi|zhangsan|技术部李四|Xy3dE6gH|", () => Open("InviteMeControlDesk") != null);
            // Rejecting answers AlreadyRejectDesk and opens no viewer.
            Ctl<Button>(Open("InviteMeControlDesk"), "btn_reject").PerformClick();
            Assert.Equal("AlreadyRejectDesk|", d.Got("AlreadyRejectDesk|"));
            Assert.Null(Open("InviteMeControlDesk"));
            Assert.Null(Open("VncSharpForm"));

            // a later answer to a request of ours opens the viewer, not the old invitation again
            Requesting();
            // Waits on either window, so a wrongly reopened invitation ends the wait instead of
            // letting it time out.
            d.Send("AcceptRemoteDesk|lisi|技术部李四|Ab3dE6gH|", () => Open("VncSharpForm") != null || Open("InviteMeControlDesk") != null);
            Assert.Null(Open("InviteMeControlDesk"));
            Viewer(d);

            // our own invitation: the window shows the answer RecvMsg reads
            foreach (string answer in new[] { "AlreadyControlDesk|", "AlreadyRejectDesk|" })
            {
                // Reset before each round, because the previous answer may have changed it.
                Data.AlreadyControlDeskFlag = 0;   // as FormCommunicate's invite menu opens it after sending InviteRemoteDesk|
                using (InviteRemoteDesk wait = new InviteRemoteDesk { Tag = "lisi", Text = "邀请对方控制自己电脑 - 李四" })
                {
                    wait.Show();
                    string shown = answer == "AlreadyControlDesk|" ? "对方已接受邀请，正在控制您的电脑。" : "对方拒绝了您的邀请。";
                    // The label must show the text that matches the answer.
                    d.Send(answer, () => Ctl<Label>(wait, "label_tips").Text == shown);
                }
            }
        }
    }
}
