/*
 * Checks the login dialog against the fixture's server and the settings round trip. Each test
 * builds an FrmLogin with the server address, user name and password typed into its private boxes,
 * then calls its private handlers through reflection. WithMessageBoxes closes the dialog's message
 * boxes and returns their texts, so a test can assert how many appeared and what they said. The
 * settings test points SystemSettingForm at a temporary copy of jalnevik.mdb, saves, overwrites
 * Data, and lets a new login read the copy back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SYBELOR;
using Xunit;

/// <summary>
/// The login dialog's checks against the stand-in server and the settings round trip
/// (SystemSettingForm writes jalnevik.mdb, the next login reads it).
/// </summary>
[Collection("server")]
public class DialogTests
{
    private const BindingFlags Own = BindingFlags.NonPublic | BindingFlags.Instance;
    private readonly MisServerFixture server;
    /// <summary>
    /// The fixture comes from the "server" collection, so these tests run one at a time with the
    /// chat tests that also change Data.
    /// </summary>
    public DialogTests(MisServerFixture server) { this.server = server; }

    private static object Field(object o, string name) { return o.GetType().GetField(name, Own).GetValue(o); }

    /// <summary>
    /// Invokes a private handler with a null sender and EventArgs.Empty.
    /// </summary>
    private static void Call(object o, string name)
    {
        o.GetType().GetMethod(name, Own).Invoke(o, new object[] { null, EventArgs.Empty });
    }

    /// <summary>Runs act while a timer closes every message box it opens; returns their texts.</summary>
    private static List<string> WithMessageBoxes(Action act)
    {
        // The timer ticks only while act pumps messages, for example inside a box's modal loop.
        // Each tick closes at most one box and keeps its text. The timer is disposed once act
        // returns.
        List<string> texts = new List<string>();
        using (Timer timer = new Timer { Interval = 100 })
        {
            timer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null) return;
                texts.Add((string)box.GetType().GetField("msgbox_text", Own).GetValue(box));
                box.Close();
            };
            timer.Start();
            act();
        }
        return texts;
    }

    /// <summary>The login dialog as Program opens it, with the server and the typed name and password.</summary>
    private FrmLogin Login(string user, string password)
    {
        FrmLogin form = null;
        // under the test host Application.StartupPath holds no jalnevik.mdb: the settings test reads its own copy
        WithMessageBoxes(() => form = new FrmLogin());
        ((TextBox)Field(form, "txt_MISIP")).Text = server.MISIP;
        ((TextBox)Field(form, "txt_UserName")).Text = user;
        ((TextBox)Field(form, "txt_PassWord")).Text = password;
        // The form is built but never shown, so a test can call its handlers directly.
        return form;
    }

    [Fact]
    public void Login_with_the_right_password_fills_Data_and_keeps_the_trial_from_the_days_first_login()
    {
        // Empty auto-login fields make the dialog use the typed name and password.
        Data.auto_login_username = Data.auto_login_password = "";
        DateTime first = DateTime.MinValue;
        for (int i = 0; i < 2; i++)
        {
            // Reset before each login, so the assertion below sees the value that login set.
            Data.free_user_flag = 0;
            using (FrmLogin form = Login("lisi", "123456"))
            {
                Assert.Empty(WithMessageBoxes(() => Call(form, "btn_login_Click")));
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Equal("lisi|123456|李四|技术部|1002", string.Join("|", Data.UserName, Data.UserPassWord, Data.MyName, Data.UserDept, Data.MyCardID));
            // the stand-in never licenses, so the user stays a trial user, timed from the day's first login
            Assert.Equal(1, Data.free_user_flag);
            // The first pass records the time and waits 1.1 s. If the second login of the day
            // reset the time, the check that it equals the first would fail.
            if (i == 0) { first = Data.today_first_login_time; System.Threading.Thread.Sleep(1100); }
        }
        Assert.Equal(first, Data.today_first_login_time);
        Assert.True(first < DateTime.Now.AddSeconds(-1));
    }

    [Fact]
    public void Login_refuses_a_wrong_password_and_empty_fields_without_filling_Data()
    {
        Data.auto_login_username = Data.auto_login_password = "";
        string[][] cases = { new[] { "lisi", "654321", "登录失败：用户名或密码错误" }, new[] { "", "123456", "用户名和密码不能为空！" }, new[] { "lisi", "", "用户名和密码不能为空！" } };
        foreach (string[] c in cases)
        {
            // A marker value: if it survives, a refused login left Data alone.
            Data.UserName = "nobody";
            using (FrmLogin form = Login(c[0], c[1]))
            {
                Assert.Equal(new[] { c[2] }, WithMessageBoxes(() => Call(form, "btn_login_Click")));
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
            }
            Assert.Equal("nobody", Data.UserName);
        }
    }

    [Fact]
    public void Command_line_login_takes_the_SHA1_password_and_falls_back_to_the_dialog_when_refused()
    {
        // The command line supplies the SHA-1 hash of the password rather than the password
        // itself, and that hash is what ends up in Data.UserPassWord.
        string sha1 = Data.SHA1_Hash("123456");
        Data.auto_login_username = "wangwu";
        Data.auto_login_password = sha1;
        using (FrmLogin form = Login("", ""))
        {
            // The Shown handler logs in from the auto-login fields alone, with no box shown.
            Assert.Empty(WithMessageBoxes(() => Call(form, "FrmLogin_Shown")));
            Assert.Equal(DialogResult.OK, form.DialogResult);
        }
        Assert.Equal("wangwu|" + sha1 + "|王五", string.Join("|", Data.UserName, Data.UserPassWord, Data.MyName));

        Data.auto_login_password = Data.SHA1_Hash("654321");
        using (FrmLogin form = Login("", ""))
        {
            // A wrong hash shows one box, does not close the dialog with OK, and clears both
            // auto-login fields so the dialog takes over.
            Assert.Single(WithMessageBoxes(() => Call(form, "FrmLogin_Shown")));
            Assert.NotEqual(DialogResult.OK, form.DialogResult);
        }
        Assert.Equal("", Data.auto_login_username + Data.auto_login_password);
    }

    // Every setting SystemSettingForm keeps, as Data holds it
    private static readonly string[] Settings = { "ExitConfirm", "AcceptIPMsg", "NewMsgCloseJITAlert", "ResearchStyle",
        "NewMsgAutoAlertFlag", "NewMsgAutoAlertIntervalTime", "NewMsgAutoAlertSound", "NewMsgAutoAlertWindow",
        "NewMsgAutoAlertWindowShake", "TimingAlertWindowAutoClose", "TimingAlertWindowAutoCloseTime", "BrowerOpenFlag",
        "MyBrowserSite", "TimingAlertSound", "TimingAlertSoundFilePath", "TimingHourMusicFilePath", "TimingReportStartTime",
        "TimingReportEndTime", "TimingCloseMyPC", "TimingCloseMyPCTime", "MISNoActAutoLockFlag", "MISNoActAutoLockTime",
        "MISNoActAutoLockStyle", "ChatWindowAutoSavePath", "ChatWindowAutoSendFile", "ChatSubmitKeyFlag", "CutPictureFlag" };

    /// <summary>
    /// Setting Checked through reflection works the same way for check boxes and radio buttons.
    /// </summary>
    private static void Check(object form, string name, bool value)
    {
        object box = Field(form, name);
        box.GetType().GetProperty("Checked").SetValue(box, value);
    }

    /// <summary>
    /// Joins the current values of the Data fields in Settings order, so two snapshots can be
    /// compared as strings.
    /// </summary>
    private static string SettingsNow()
    {
        return string.Join("|", Settings.Select(n => typeof(Data).GetField(n).GetValue(null)));
    }

    [Fact]
    public void Settings_saved_by_SystemSettingForm_are_read_back_by_the_next_login()
    {
        // The form's private static program folder, pointed at a temp copy so that saving does not
        // touch the shipped database.
        FieldInfo exePath = typeof(SystemSettingForm).GetField("exePath", BindingFlags.NonPublic | BindingFlags.Static);
        string dir = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "jalnevik.mdb"), Path.Combine(dir, "jalnevik.mdb"));
        // The current Data values, restored in finally together with exePath.
        object[] before = Settings.Select(n => typeof(Data).GetField(n).GetValue(null)).ToArray();
        object shipped = exePath.GetValue(null);
        exePath.SetValue(null, dir);
        try
        {
            using (SystemSettingForm form = new SystemSettingForm())
            {
                foreach (string c in "chk_ExitConfirm chk_NewMsgCloseJITAlert chk_ResearchStyle chk_NewMsgAutoAlertFlag chk_NewMsgAutoAlertWindow chk_NewMsgAutoAlertWindowShake chk_TimingCloseMyPC chk_MISNoActAutoLockFlag chk_ChatWindowAutoSendFile radio_submit_ctrl_enter chk_CutPictureFlag radio_browser_site radio_lock_pc".Split(' '))
                    Check(form, c, true);
                foreach (string c in "chk_AcceptIPMsg chk_NewMsgAutoAlertSound chk_TimingAlertWindowAutoClose chk_TimingAlertSound radio_browser_default radio_lock_app radio_submit_enter".Split(' '))
                    Check(form, c, false);
                ((NumericUpDown)Field(form, "num_NewMsgAutoAlertIntervalTime")).Value = 9;
                ((NumericUpDown)Field(form, "num_TimingAlertWindowAutoCloseTime")).Value = 45;
                ((NumericUpDown)Field(form, "num_TimingReportStartTime")).Value = 7;
                ((NumericUpDown)Field(form, "num_TimingReportEndTime")).Value = 20;
                ((NumericUpDown)Field(form, "num_MISNoActAutoLockTime")).Value = 12;
                ((TextBox)Field(form, "txt_MyBrowserSite")).Text = "firefox";
                ((TextBox)Field(form, "txt_TimingAlertSoundFilePath")).Text = "alert.mp3";
                ((TextBox)Field(form, "txt_TimingHourMusicFilePath")).Text = "hour.mp3";
                ((TextBox)Field(form, "txt_ChatWindowAutoSavePath")).Text = "/tmp/recv";
                ((DateTimePicker)Field(form, "dtp_TimingCloseMyPCTime")).Value = DateTime.Today.AddHours(21).AddMinutes(45);
                // The OK handler saves everything without showing a box.
                Assert.Empty(WithMessageBoxes(() => Call(form, "btn_ok_Click")));
            }
            string saved = SettingsNow();
            // Traced in Settings order: the checked boxes give "1" and the cleared ones "0", the
            // up-down values appear as set (9, 45, 7, 20, 12), the picker gives "21:45", and
            // radio_lock_pc gives "pc".
            Assert.Equal("1|0|1|1|1|9|0|1|1|0|45|0|firefox|0|alert.mp3|hour.mp3|7|20|1|21:45|1|12|pc|/tmp/recv|1|1|1", saved);

            foreach (string n in Settings)
            {
                FieldInfo f = typeof(Data).GetField(n);
                // Overwrites every setting with -1 or "?", so only read_settings can bring the
                // saved values back.
                f.SetValue(null, f.FieldType == typeof(int) ? (object)-1 : "?");
            }
            // the next login reads the same file
            FrmLogin login = null;
            WithMessageBoxes(() => login = new FrmLogin());
            using (login)
            {
                // Points the login's connection at the copy before reading; the constructor itself
                // read the test host's folder, whose boxes were closed above.
                login.GetType().GetField("conn", Own).SetValue(login, new System.Data.OleDb.OleDbConnection("provider=Microsoft.Jet.OLEDB.4.0;data source=" + dir + "\\jalnevik.mdb"));
                Assert.Empty(WithMessageBoxes(() => login.GetType().GetMethod("read_settings", Own).Invoke(login, null)));
            }
            Assert.Equal(saved, SettingsNow());
        }
        finally
        {
            // Runs even on failure, so later tests see the shipped folder and the original
            // settings.
            exePath.SetValue(null, shipped);
            for (int i = 0; i < Settings.Length; i++) typeof(Data).GetField(Settings[i]).SetValue(null, before[i]);
            Directory.Delete(dir, true);
        }
    }
}
