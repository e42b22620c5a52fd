using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SYBELOR;
using Xunit;

// The skin setting, notes and music list in a copy of jalnevik.mdb (temp folder, OleDb stand-in); the alarm.
// (Settings: DialogTests.)
public class CoreTests : IDisposable
{
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    readonly string dir = Path.Combine(Path.GetTempPath(), "core-" + Guid.NewGuid().ToString("N"));
    int boxes;
    readonly Dictionary<FieldInfo, object> moved = new Dictionary<FieldInfo, object>();
    readonly Timer watchdog = new Timer { Interval = 100 };

    public CoreTests()
    {
        Directory.CreateDirectory(dir);
        File.Copy(Path.Combine(MisServerFixture.RepoRoot, "src", "jalnevik.mdb"), Path.Combine(dir, "jalnevik.mdb"));
        // the windows' private static program folder, and the alarm list's files, go to the temp folder
        Move(typeof(frmNote), "exePath", dir);
        Move(typeof(FormSoundPlayList), "exePath", dir);
        Move(typeof(Constants), "AlertFile", Path.Combine(dir, "TimeAlert.xml"));
        Move(typeof(Constants), "SwitchFile", Path.Combine(dir, "TimeAlertSwitch.xml"));
        // an error box would hold a test in its loop: note it and close it
        watchdog.Tick += delegate
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible && x.Text == "系统提示").ToList()) { boxes++; f.Close(); }
        };
        watchdog.Start();
    }

    void Move(Type type, string field, string value)
    {
        FieldInfo f = type.GetField(field, Any);
        moved[f] = f.GetValue(null);
        f.SetValue(null, value);
    }

    public void Dispose()
    {
        watchdog.Dispose();
        foreach (KeyValuePair<FieldInfo, object> m in moved) m.Key.SetValue(null, m.Value);
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
        try { Directory.Delete(dir, true); } catch (IOException) { }
    }

    OleDbConnection Db() { return new OleDbConnection("provider=Microsoft.Jet.OLEDB.4.0;data source=" + dir + "\\jalnevik.mdb"); }

    static object Call(object target, string method, params object[] args) { return target.GetType().GetMethod(method, Any).Invoke(target, args); }

    static T Find<T>(Control root, string name) where T : Control { return (T)root.Controls.Find(name, true)[0]; }

    // answers the next modal window with this title (input box, message box, file dialog) from inside its loop
    static void Answer(string title, Action<Form> act)
    {
        Timer t = new Timer { Interval = 100 };
        int ticks = 0;
        t.Tick += delegate
        {
            Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Text == title && x.Visible);
            if (f == null && ++ticks < 100) return;
            t.Stop();
            if (f != null) act(f);
        };
        t.Start();
    }

    // the login window's reading of the settings, from the copy (its constructor reads the program folder first,
    // here the test host's, without a database: the watchdog closes that error box)
    void Login()
    {
        FrmLogin login = new FrmLogin();
        boxes = 0;
        typeof(FrmLogin).GetField("conn", Any).SetValue(login, Db());
        Call(login, "read_settings");
    }

    [Fact]
    public void Skin_chosen_from_the_main_window_is_applied_stored_and_shown_on_the_next_start()
    {
        Data.Window_Background_Image = "";
        frmBalloonTip open = new frmBalloonTip();
        open.Show();
        Assert.Null(open.BackgroundImage);
        using (FormMain main = new FormMain())
        {
            typeof(FormMain).GetField("conn", Any).SetValue(main, Db());
            Answer("更改外观", f => Call(f, "clicksun_Click", Find<Label>(f, "skinback03"), EventArgs.Empty));
            Call(main, "FormMain_SysBottomClick", main, null);
        }
        Assert.Equal("system|back03", Data.Window_Background_Image);
        Assert.NotNull(open.BackgroundImage);

        Data.Window_Background_Image = "";
        Login();
        Assert.Equal("system|back03", Data.Window_Background_Image);
        frmBalloonTip next = new frmBalloonTip();
        next.Show();
        Assert.NotNull(next.BackgroundImage);
        Assert.Equal(0, boxes);
        Data.Window_Background_Image = "";
    }

    [Fact]
    public void Note_pages_are_added_renamed_saved_deleted_and_searched_through_memo_file()
    {
        frmNote note = new frmNote();
        WebBrowser memo = Find<WebBrowser>(note, "webBrowser_memo");
        BrowserPage.Hook(memo);   // the memo page gets a Document, as on Windows
        note.Show();
        TabControl tabs = Find<TabControl>(note, "tabControl_main");
        Find<Button>(note, "btn_new_file").PerformClick();
        Assert.Equal("未命名 1", tabs.SelectedTab.Text);
        string text = "it's <b>a & b</b> then hello and hello";
        ((TextBox)tabs.SelectedTab.Controls[0]).Text = text;
        System.Drawing.Rectangle head = tabs.GetTabRect(2);
        Call(note, "tabControl_main_MouseDown", tabs, new MouseEventArgs(MouseButtons.Right, 1, head.X + 3, head.Y + 3, 0));
        Answer("请输入新名称", f => { Find<TextBox>(f, "txtInput").Text = "Plan's list"; f.DialogResult = DialogResult.OK; });
        tabs.ContextMenuStrip.Items["menu_change_page_name"].PerformClick();

        Find<Button>(note, "btn_new_file").PerformClick();
        Assert.Equal("未命名 2", tabs.SelectedTab.Text);
        Answer("确认删除", f => f.DialogResult = DialogResult.OK);
        tabs.ContextMenuStrip.Items["Menu_del_page"].PerformClick();
        note.Close();   // a user's close saves every changed page and only hides the window
        Assert.Equal(new[] { "eval ('save_from()');" }, BrowserPage.Of(memo).Scripts);   // the memo page saved first

        frmNote again = new frmNote();
        again.Show();
        tabs = Find<TabControl>(again, "tabControl_main");
        Assert.Equal(new[] { "工作备忘录", "未命名 0", "Plan's list" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
        tabs.SelectedIndex = 2;
        TextBox box = (TextBox)tabs.SelectedTab.Controls[0];
        Assert.Equal(text, box.Text);
        Find<TextBox>(again, "txt_search_key").Text = "hello";
        Call(again, "btn_Search_Click", null, EventArgs.Empty);
        Call(again, "btn_Search_Click", null, EventArgs.Empty);
        Assert.Equal(text.LastIndexOf("hello"), box.SelectionStart);
        Assert.Equal(5, box.SelectionLength);
        tabs.SelectedIndex = 1;   // a shorter page is searched from its top
        box = (TextBox)tabs.SelectedTab.Controls[0];
        box.Text = "say hello";
        Answer("搜索结束", f => f.Close());   // for the search of "hi" below
        Call(again, "btn_Search_Click", null, EventArgs.Empty);
        Assert.Equal(4, box.SelectionStart);
        box.Text = "hi";   // and so is a page shortened since
        Call(again, "btn_Search_Click", null, EventArgs.Empty);
        Assert.Equal(0, boxes);
    }

    [Fact]
    public void Music_list_keeps_added_and_removed_files_in_order_through_music_list()
    {
        string music = Path.Combine(dir, "music");
        Directory.CreateDirectory(music);
        File.WriteAllBytes(Path.Combine(music, "two.wav"), new byte[844]);
        File.WriteAllBytes(Path.Combine(music, "three it's.mp3"), new byte[3000000]);
        File.WriteAllBytes(Path.Combine(music, "one.wav"), new byte[1500]);
        FormSoundPlayList list = new FormSoundPlayList();
        list.Show();
        ListView view = Find<ListView>(list, "listViewMusic");
        Add(list, music, "\"two.wav\" \"one.wav\" \"three it's.mp3\"");
        view.Items[1].Selected = true;
        Find<Button>(list, "btn_del_current_line").PerformClick();
        Add(list, music, "\"one.wav\" \"two.wav\"");   // two.wav is on the list already

        FormSoundPlayList again = new FormSoundPlayList();
        again.Show();
        view = Find<ListView>(again, "listViewMusic");
        Assert.Equal(new[] { "1|two.wav|844B", "2|three it's.mp3|2MB", "3|one.wav|1KB" },
            view.Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[1].Text + "|" + i.SubItems[2].Text));
        Assert.Equal(Path.Combine(music, "three it's.mp3"), view.Items[1].Tag);
        Assert.Equal(0, boxes);

        // a save that fails (the disk full at the first row) is told and keeps the saved list
        Sql("create trigger disk_full before insert on music_list begin select raise(abort, 'disk full'); end");
        view.Items[0].Selected = true;
        Find<Button>(again, "btn_del_current_line").PerformClick();
        Sql("drop trigger disk_full");
        Assert.Equal(1, boxes);
        foreach (Form f in Application.OpenForms.OfType<FormSoundPlayList>().ToList()) f.Dispose();
        // a list that can't be read is told, and the player opened again reads it all
        string db = Path.Combine(dir, "jalnevik.mdb");
        File.Move(db, db + ".away");
        Player();
        File.Move(db + ".away", db);
        Assert.Equal(3, Find<ListView>(Player(), "listViewMusic").Items.Count);
        Assert.Equal(2, boxes);
    }

    void Sql(string sql)
    {
        OleDbConnection c = Db();
        c.Open();
        try { new OleDbCommand(sql, c).ExecuteNonQuery(); } finally { c.Close(); }
    }

    // the main window's 音乐 button: shows the open player or opens one
    static FormSoundPlayList Player()
    {
        using (FormMain main = new FormMain()) Call(main, "btn_music_play_Click", null, EventArgs.Empty);
        Application.DoEvents();
        return Application.OpenForms.OfType<FormSoundPlayList>().FirstOrDefault();
    }

    // types the folder, then the quoted names, into the player's "add" dialog
    static void Add(FormSoundPlayList list, string folder, string names)
    {
        Answer("请选择音频文件", f =>
        {
            ComboBox name = Controls(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            name.Text = folder + "/";
            ((Button)f.AcceptButton).PerformClick();
            name.Text = names;
            ((Button)f.AcceptButton).PerformClick();
        });
        Find<Button>(list, "btn_save_file_path").PerformClick();
    }

    static IEnumerable<Control> Controls(Control c)
    {
        foreach (Control x in c.Controls) { yield return x; foreach (Control y in Controls(x)) yield return y; }
    }

    [Fact]
    public void Alarm_added_in_the_alarm_window_is_kept_and_shows_its_balloon_at_its_time()
    {
        bool sound = Constants.IsSound;
        frmAlertMain window = new frmAlertMain();
        window.Show();
        Find<CheckBox>(window, "chk_sound").Checked = false;
        Find<ComboBox>(window, "combo_type").SelectedIndex = 0;   // 仅一次
        DateTime at = DateTime.Now.AddMinutes(1);
        Find<DateTimePicker>(window, "dtp_date").Value = Find<DateTimePicker>(window, "dtp_time").Value = at;
        Find<TextBox>(window, "txt_message").Text = "core test alarm";
        Find<Button>(window, "btn_add").PerformClick();
        TimeAlert alert = Constants.AlertList.Last();
        try
        {
            List<TimeAlert> kept = Tools.BinaryDeserialize<List<TimeAlert>>(Path.Combine(dir, "TimeAlert.xml"));
            Assert.Contains(kept, a => a.Message == "core test alarm" && a.SplitType == TimeAlert.SplitTypeEnum.OnlyOne
                && a.AlertTime == at.Date.AddHours(at.Hour).AddMinutes(at.Minute));
            Tools.BinarySerializer<object>(alert, Path.Combine(dir, "TimeAlert.xml"));   // fails to serialize: the file is kept
            Assert.Equal(kept.Count, Tools.BinaryDeserialize<List<TimeAlert>>(Path.Combine(dir, "TimeAlert.xml")).Count);

            // yesterday's one-time alarm does not ring at its time of day
            Data.TimingAlertSound = "1";
            alert.AlertTime = DateTime.Now.AddDays(-1).AddSeconds(1);
            frmBalloonTip tip = null;
            using (FormMain main = new FormMain())
            {
                for (int i = 0; i < 20; i++) { Call(main, "timer_alert_clock_Tick", null, EventArgs.Empty); Application.DoEvents(); System.Threading.Thread.Sleep(100); }
                Assert.True(string.IsNullOrEmpty(Find<AxWMPLib.AxWindowsMediaPlayer>(main, "axWindowsMediaPlayer1").URL));
            }

            // the main window's one-second timer, until the alarm's time (moved to the coming second) has come
            alert.AlertTime = DateTime.Now.AddSeconds(1);
            using (FormMain main = new FormMain())
                for (int i = 0; i < 30 && tip == null; i++)
                {
                    Call(main, "timer_alert_clock_Tick", null, EventArgs.Empty);
                    Application.DoEvents();
                    tip = Application.OpenForms.OfType<frmBalloonTip>().FirstOrDefault(f => f.Visible);
                    System.Threading.Thread.Sleep(100);
                }
            Assert.NotNull(tip);
            Assert.Equal("core test alarm", Find<Label>(tip, "label_msg").Text);
        }
        finally
        {
            Constants.AlertList.Remove(alert);
            Constants.IsSound = sound;
        }
    }
}
