/*
 * Loads the in-memory Data settings into the controls when the form is built, clamping each number
 * to its control's range. On OK it copies every control back into Data, with check boxes stored as
 * "1" or "0". It then writes the values in pairs to rows of all_around_value, keyed by inner_id,
 * over a connection opened only for the save. A failed save shows an error and keeps the form
 * open. Data is assigned before the database write, so after a failed save the in-memory values
 * already hold the form's choices.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace SYBELOR
{
    /*
     *  描 述：系统设置。各页的设置保存在 jalnevik.mdb 的 all_around_value（inner_id 100101～100118），下次登录时读入。
     *        第7页（索引6）为文件接收，第8页（索引7）为对话窗口。
     */
    public partial class SystemSettingForm : BaseForm
    {
        public System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage_general;
        private System.Windows.Forms.TabPage tabPage_newmsg;
        private System.Windows.Forms.TabPage tabPage_browser;
        private System.Windows.Forms.TabPage tabPage_alert;
        private System.Windows.Forms.TabPage tabPage_close_pc;
        private System.Windows.Forms.TabPage tabPage_lock;
        private System.Windows.Forms.TabPage tabPage_file;
        private System.Windows.Forms.TabPage tabPage_chat;
        private System.Windows.Forms.CheckBox chk_ExitConfirm;
        private System.Windows.Forms.CheckBox chk_AcceptIPMsg;
        private System.Windows.Forms.CheckBox chk_NewMsgCloseJITAlert;
        private System.Windows.Forms.CheckBox chk_ResearchStyle;
        private System.Windows.Forms.CheckBox chk_NewMsgAutoAlertFlag;
        private System.Windows.Forms.NumericUpDown num_NewMsgAutoAlertIntervalTime;
        private System.Windows.Forms.CheckBox chk_NewMsgAutoAlertSound;
        private System.Windows.Forms.CheckBox chk_NewMsgAutoAlertWindow;
        private System.Windows.Forms.CheckBox chk_NewMsgAutoAlertWindowShake;
        private System.Windows.Forms.CheckBox chk_TimingAlertWindowAutoClose;
        private System.Windows.Forms.NumericUpDown num_TimingAlertWindowAutoCloseTime;
        private System.Windows.Forms.RadioButton radio_browser_default;
        private System.Windows.Forms.RadioButton radio_browser_site;
        private System.Windows.Forms.TextBox txt_MyBrowserSite;
        private System.Windows.Forms.CheckBox chk_TimingAlertSound;
        private System.Windows.Forms.Label label_TimingAlertSoundFilePath;
        private System.Windows.Forms.TextBox txt_TimingAlertSoundFilePath;
        private System.Windows.Forms.Label label_TimingHourMusicFilePath;
        private System.Windows.Forms.TextBox txt_TimingHourMusicFilePath;
        private System.Windows.Forms.Label label_TimingReport;
        private System.Windows.Forms.NumericUpDown num_TimingReportStartTime;
        private System.Windows.Forms.NumericUpDown num_TimingReportEndTime;
        private System.Windows.Forms.CheckBox chk_TimingCloseMyPC;
        private System.Windows.Forms.DateTimePicker dtp_TimingCloseMyPCTime;
        private System.Windows.Forms.CheckBox chk_MISNoActAutoLockFlag;
        private System.Windows.Forms.NumericUpDown num_MISNoActAutoLockTime;
        private System.Windows.Forms.RadioButton radio_lock_app;
        private System.Windows.Forms.RadioButton radio_lock_pc;
        private System.Windows.Forms.Label label_ChatWindowAutoSavePath;
        private System.Windows.Forms.TextBox txt_ChatWindowAutoSavePath;
        private System.Windows.Forms.Button btn_select_path;
        private System.Windows.Forms.CheckBox chk_ChatWindowAutoSendFile;
        private System.Windows.Forms.RadioButton radio_submit_enter;
        private System.Windows.Forms.RadioButton radio_submit_ctrl_enter;
        private System.Windows.Forms.CheckBox chk_CutPictureFlag;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Button btn_cancel;

        /// <summary>
        /// The connection stays closed except inside btn_ok_Click.
        /// </summary>
        private OleDbConnection conn = new OleDbConnection("provider=Microsoft.Jet.OLEDB.4.0;data source=" + exePath + "\\jalnevik.mdb");

        public SystemSettingForm()
        {
            InitializeComponent();
            // ExitConfirm is stored as a number, while the other flags are the strings "1" and
            // "0".
            chk_ExitConfirm.Checked = Data.ExitConfirm == 1;
            chk_AcceptIPMsg.Checked = Data.AcceptIPMsg == "1";
            chk_NewMsgCloseJITAlert.Checked = Data.NewMsgCloseJITAlert == "1";
            chk_ResearchStyle.Checked = Data.ResearchStyle == "1";
            chk_NewMsgAutoAlertFlag.Checked = Data.NewMsgAutoAlertFlag == "1";
            // The clamp matches the Minimum and Maximum set in InitializeComponent; setting a
            // NumericUpDown Value outside its range throws.
            num_NewMsgAutoAlertIntervalTime.Value = Math.Max(1, Math.Min(1440, Data.NewMsgAutoAlertIntervalTime));
            chk_NewMsgAutoAlertSound.Checked = Data.NewMsgAutoAlertSound == "1";
            chk_NewMsgAutoAlertWindow.Checked = Data.NewMsgAutoAlertWindow == "1";
            chk_NewMsgAutoAlertWindowShake.Checked = Data.NewMsgAutoAlertWindowShake == "1";
            chk_TimingAlertWindowAutoClose.Checked = Data.TimingAlertWindowAutoClose == "1";
            // The same clamp applies here, with a range of 1 to 6000.
            num_TimingAlertWindowAutoCloseTime.Value = Math.Max(1, Math.Min(6000, Data.TimingAlertWindowAutoCloseTime));
            radio_browser_default.Checked = Data.BrowerOpenFlag == "1";
            // Any value other than "1", including an empty one, selects the browser-program
            // option.
            radio_browser_site.Checked = Data.BrowerOpenFlag != "1";
            txt_MyBrowserSite.Text = Data.MyBrowserSite;
            chk_TimingAlertSound.Checked = Data.TimingAlertSound == "1";
            txt_TimingAlertSoundFilePath.Text = Data.TimingAlertSoundFilePath;
            txt_TimingHourMusicFilePath.Text = Data.TimingHourMusicFilePath;
            // Both report hours are clamped to 0 to 23, matching the controls, which have no
            // Minimum set and so keep the default of 0.
            num_TimingReportStartTime.Value = Math.Max(0, Math.Min(23, Data.TimingReportStartTime));
            num_TimingReportEndTime.Value = Math.Max(0, Math.Min(23, Data.TimingReportEndTime));
            chk_TimingCloseMyPC.Checked = Data.TimingCloseMyPC == "1";
            DateTime close_time;
            // The stored "HH:mm" text is joined to today's date; if parsing fails, the picker
            // keeps its own value.
            if (DateTime.TryParse(DateTime.Now.ToString("yyyy-MM-dd") + " " + Data.TimingCloseMyPCTime, out close_time))
            {
                dtp_TimingCloseMyPCTime.Value = close_time;
            }
            chk_MISNoActAutoLockFlag.Checked = Data.MISNoActAutoLockFlag == "1";
            num_MISNoActAutoLockTime.Value = Math.Max(1, Math.Min(1440, Data.MISNoActAutoLockTime));
            // Only "pc" selects turning off the display; any other value selects locking the
            // program.
            radio_lock_app.Checked = Data.MISNoActAutoLockStyle != "pc";
            radio_lock_pc.Checked = Data.MISNoActAutoLockStyle == "pc";
            txt_ChatWindowAutoSavePath.Text = Data.ChatWindowAutoSavePath;
            chk_ChatWindowAutoSendFile.Checked = Data.ChatWindowAutoSendFile == "1";
            // Only "1" selects Ctrl+Enter.
            radio_submit_enter.Checked = Data.ChatSubmitKeyFlag != "1";
            radio_submit_ctrl_enter.Checked = Data.ChatSubmitKeyFlag == "1";
            chk_CutPictureFlag.Checked = Data.CutPictureFlag == "1";
        }

        private static string flag(bool value)
        {
            return value ? "1" : "0";
        }

        private void save_value(int inner_id, string text_1, string text_2)
        {
            // OleDb binds ? placeholders by position, so the parameters must be added in the order
            // text_1, text_2, inner_id; their names are ignored. The update changes nothing if the
            // inner_id row does not exist.
            OleDbCommand cmd = new OleDbCommand("update all_around_value set text_1=?,text_2=? where inner_id=?", conn);
            cmd.Parameters.AddWithValue("@text_1", text_1);
            cmd.Parameters.AddWithValue("@text_2", text_2);
            cmd.Parameters.AddWithValue("@inner_id", inner_id);
            // conn must already be open; btn_ok_Click opens it before the first call.
            cmd.ExecuteNonQuery();
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            Data.ExitConfirm = chk_ExitConfirm.Checked ? 1 : 0;
            Data.AcceptIPMsg = flag(chk_AcceptIPMsg.Checked);
            Data.NewMsgCloseJITAlert = flag(chk_NewMsgCloseJITAlert.Checked);
            Data.ResearchStyle = flag(chk_ResearchStyle.Checked);
            Data.NewMsgAutoAlertFlag = flag(chk_NewMsgAutoAlertFlag.Checked);
            Data.NewMsgAutoAlertIntervalTime = (int)num_NewMsgAutoAlertIntervalTime.Value;
            Data.NewMsgAutoAlertSound = flag(chk_NewMsgAutoAlertSound.Checked);
            Data.NewMsgAutoAlertWindow = flag(chk_NewMsgAutoAlertWindow.Checked);
            Data.NewMsgAutoAlertWindowShake = flag(chk_NewMsgAutoAlertWindowShake.Checked);
            Data.TimingAlertWindowAutoClose = flag(chk_TimingAlertWindowAutoClose.Checked);
            Data.TimingAlertWindowAutoCloseTime = (int)num_TimingAlertWindowAutoCloseTime.Value;
            Data.BrowerOpenFlag = flag(radio_browser_default.Checked);
            Data.MyBrowserSite = txt_MyBrowserSite.Text.Trim();
            Data.TimingAlertSound = flag(chk_TimingAlertSound.Checked);
            Data.TimingAlertSoundFilePath = txt_TimingAlertSoundFilePath.Text.Trim();
            Data.TimingHourMusicFilePath = txt_TimingHourMusicFilePath.Text.Trim();
            Data.TimingReportStartTime = (int)num_TimingReportStartTime.Value;
            Data.TimingReportEndTime = (int)num_TimingReportEndTime.Value;
            Data.TimingCloseMyPC = flag(chk_TimingCloseMyPC.Checked);
            // This is the same "HH:mm" form that the constructor parses back.
            Data.TimingCloseMyPCTime = dtp_TimingCloseMyPCTime.Value.ToString("HH:mm");
            Data.MISNoActAutoLockFlag = flag(chk_MISNoActAutoLockFlag.Checked);
            Data.MISNoActAutoLockTime = (int)num_MISNoActAutoLockTime.Value;
            // Only "pc" or "app" is ever stored.
            Data.MISNoActAutoLockStyle = radio_lock_pc.Checked ? "pc" : "app";
            Data.ChatWindowAutoSavePath = txt_ChatWindowAutoSavePath.Text.Trim();
            Data.ChatWindowAutoSendFile = flag(chk_ChatWindowAutoSendFile.Checked);
            Data.ChatSubmitKeyFlag = flag(radio_submit_ctrl_enter.Checked);
            Data.CutPictureFlag = flag(chk_CutPictureFlag.Checked);
            try
            {
                conn.Open();
                save_value(100101, Data.ExitConfirm.ToString(), "");
                save_value(100102, Data.AcceptIPMsg, "");
                save_value(100103, Data.NewMsgCloseJITAlert, "");
                save_value(100104, Data.ResearchStyle, "");
                // Some rows hold two settings; for example, 100105 keeps the flag in text_1 and
                // the interval in text_2.
                save_value(100105, Data.NewMsgAutoAlertFlag, Data.NewMsgAutoAlertIntervalTime.ToString());
                save_value(100106, Data.NewMsgAutoAlertSound, "");
                save_value(100107, Data.NewMsgAutoAlertWindow, "");
                save_value(100108, Data.NewMsgAutoAlertWindowShake, "");
                save_value(100109, Data.TimingAlertWindowAutoClose, Data.TimingAlertWindowAutoCloseTime.ToString());
                save_value(100110, Data.BrowerOpenFlag, Data.MyBrowserSite);
                save_value(100111, Data.TimingAlertSound, Data.TimingAlertSoundFilePath);
                save_value(100112, Data.TimingHourMusicFilePath, "");
                save_value(100113, Data.TimingReportStartTime.ToString(), Data.TimingReportEndTime.ToString());
                save_value(100114, Data.TimingCloseMyPC, Data.TimingCloseMyPCTime);
                save_value(100115, Data.MISNoActAutoLockFlag, Data.MISNoActAutoLockTime.ToString());
                save_value(100116, Data.MISNoActAutoLockStyle, "");
                // 100117 stores the save path in text_1 and the auto-send flag in text_2.
                save_value(100117, Data.ChatWindowAutoSavePath, Data.ChatWindowAutoSendFile);
                save_value(100118, Data.ChatSubmitKeyFlag, Data.CutPictureFlag);
            }
            catch (Exception ex)
            {
                MessageBox.Show("设置保存失败：" + ex.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning keeps the form open so the user can retry; the finally block still
                // closes the connection.
                return;
            }
            finally
            {
                // This runs on both the success and the failure path.
                conn.Close();
            }
            // The form closes only after every row is written without an exception.
            this.Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btn_select_path_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            // The dialog starts at the path currently typed in the box.
            dlg.SelectedPath = txt_ChatWindowAutoSavePath.Text;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txt_ChatWindowAutoSavePath.Text = dlg.SelectedPath;
            }
        }

        /// <summary>
        /// The order in which tabs are added fixes their indexes. The numeric limits set here are
        /// the ones the constructor clamps to. AcceptButton makes Enter trigger the same save as
        /// clicking OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage_general = new System.Windows.Forms.TabPage();
            this.tabPage_newmsg = new System.Windows.Forms.TabPage();
            this.tabPage_browser = new System.Windows.Forms.TabPage();
            this.tabPage_alert = new System.Windows.Forms.TabPage();
            this.tabPage_close_pc = new System.Windows.Forms.TabPage();
            this.tabPage_lock = new System.Windows.Forms.TabPage();
            this.tabPage_file = new System.Windows.Forms.TabPage();
            this.tabPage_chat = new System.Windows.Forms.TabPage();
            this.chk_ExitConfirm = new System.Windows.Forms.CheckBox();
            this.chk_AcceptIPMsg = new System.Windows.Forms.CheckBox();
            this.chk_NewMsgCloseJITAlert = new System.Windows.Forms.CheckBox();
            this.chk_ResearchStyle = new System.Windows.Forms.CheckBox();
            this.chk_NewMsgAutoAlertFlag = new System.Windows.Forms.CheckBox();
            this.num_NewMsgAutoAlertIntervalTime = new System.Windows.Forms.NumericUpDown();
            this.chk_NewMsgAutoAlertSound = new System.Windows.Forms.CheckBox();
            this.chk_NewMsgAutoAlertWindow = new System.Windows.Forms.CheckBox();
            this.chk_NewMsgAutoAlertWindowShake = new System.Windows.Forms.CheckBox();
            this.chk_TimingAlertWindowAutoClose = new System.Windows.Forms.CheckBox();
            this.num_TimingAlertWindowAutoCloseTime = new System.Windows.Forms.NumericUpDown();
            this.radio_browser_default = new System.Windows.Forms.RadioButton();
            this.radio_browser_site = new System.Windows.Forms.RadioButton();
            this.txt_MyBrowserSite = new System.Windows.Forms.TextBox();
            this.chk_TimingAlertSound = new System.Windows.Forms.CheckBox();
            this.label_TimingAlertSoundFilePath = new System.Windows.Forms.Label();
            this.txt_TimingAlertSoundFilePath = new System.Windows.Forms.TextBox();
            this.label_TimingHourMusicFilePath = new System.Windows.Forms.Label();
            this.txt_TimingHourMusicFilePath = new System.Windows.Forms.TextBox();
            this.label_TimingReport = new System.Windows.Forms.Label();
            this.num_TimingReportStartTime = new System.Windows.Forms.NumericUpDown();
            this.num_TimingReportEndTime = new System.Windows.Forms.NumericUpDown();
            this.chk_TimingCloseMyPC = new System.Windows.Forms.CheckBox();
            this.dtp_TimingCloseMyPCTime = new System.Windows.Forms.DateTimePicker();
            this.chk_MISNoActAutoLockFlag = new System.Windows.Forms.CheckBox();
            this.num_MISNoActAutoLockTime = new System.Windows.Forms.NumericUpDown();
            this.radio_lock_app = new System.Windows.Forms.RadioButton();
            this.radio_lock_pc = new System.Windows.Forms.RadioButton();
            this.label_ChatWindowAutoSavePath = new System.Windows.Forms.Label();
            this.txt_ChatWindowAutoSavePath = new System.Windows.Forms.TextBox();
            this.btn_select_path = new System.Windows.Forms.Button();
            this.chk_ChatWindowAutoSendFile = new System.Windows.Forms.CheckBox();
            this.radio_submit_enter = new System.Windows.Forms.RadioButton();
            this.radio_submit_ctrl_enter = new System.Windows.Forms.RadioButton();
            this.chk_CutPictureFlag = new System.Windows.Forms.CheckBox();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage_general.SuspendLayout();
            this.tabPage_newmsg.SuspendLayout();
            this.tabPage_browser.SuspendLayout();
            this.tabPage_alert.SuspendLayout();
            this.tabPage_close_pc.SuspendLayout();
            this.tabPage_lock.SuspendLayout();
            this.tabPage_file.SuspendLayout();
            this.tabPage_chat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_NewMsgAutoAlertIntervalTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_TimingAlertWindowAutoCloseTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_TimingReportStartTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_TimingReportEndTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_MISNoActAutoLockTime)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage_general);
            this.tabControl1.Controls.Add(this.tabPage_newmsg);
            this.tabControl1.Controls.Add(this.tabPage_browser);
            this.tabControl1.Controls.Add(this.tabPage_alert);
            this.tabControl1.Controls.Add(this.tabPage_close_pc);
            this.tabControl1.Controls.Add(this.tabPage_lock);
            this.tabControl1.Controls.Add(this.tabPage_file);
            this.tabControl1.Controls.Add(this.tabPage_chat);
            this.tabControl1.Location = new System.Drawing.Point(8, 32);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(424, 230);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage_general
            // 
            this.tabPage_general.Controls.Add(this.chk_ExitConfirm);
            this.tabPage_general.Controls.Add(this.chk_AcceptIPMsg);
            this.tabPage_general.Controls.Add(this.chk_NewMsgCloseJITAlert);
            this.tabPage_general.Controls.Add(this.chk_ResearchStyle);
            this.tabPage_general.Name = "tabPage_general";
            this.tabPage_general.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_general.TabIndex = 0;
            this.tabPage_general.Text = "常规";
            this.tabPage_general.UseVisualStyleBackColor = true;
            // 
            // tabPage_newmsg
            // 
            this.tabPage_newmsg.Controls.Add(this.chk_NewMsgAutoAlertFlag);
            this.tabPage_newmsg.Controls.Add(this.num_NewMsgAutoAlertIntervalTime);
            this.tabPage_newmsg.Controls.Add(this.chk_NewMsgAutoAlertSound);
            this.tabPage_newmsg.Controls.Add(this.chk_NewMsgAutoAlertWindow);
            this.tabPage_newmsg.Controls.Add(this.chk_NewMsgAutoAlertWindowShake);
            this.tabPage_newmsg.Controls.Add(this.chk_TimingAlertWindowAutoClose);
            this.tabPage_newmsg.Controls.Add(this.num_TimingAlertWindowAutoCloseTime);
            this.tabPage_newmsg.Name = "tabPage_newmsg";
            this.tabPage_newmsg.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_newmsg.TabIndex = 1;
            this.tabPage_newmsg.Text = "消息提醒";
            this.tabPage_newmsg.UseVisualStyleBackColor = true;
            // 
            // tabPage_browser
            // 
            this.tabPage_browser.Controls.Add(this.radio_browser_default);
            this.tabPage_browser.Controls.Add(this.radio_browser_site);
            this.tabPage_browser.Controls.Add(this.txt_MyBrowserSite);
            this.tabPage_browser.Name = "tabPage_browser";
            this.tabPage_browser.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_browser.TabIndex = 2;
            this.tabPage_browser.Text = "浏览器";
            this.tabPage_browser.UseVisualStyleBackColor = true;
            // 
            // tabPage_alert
            // 
            this.tabPage_alert.Controls.Add(this.chk_TimingAlertSound);
            this.tabPage_alert.Controls.Add(this.label_TimingAlertSoundFilePath);
            this.tabPage_alert.Controls.Add(this.txt_TimingAlertSoundFilePath);
            this.tabPage_alert.Controls.Add(this.label_TimingHourMusicFilePath);
            this.tabPage_alert.Controls.Add(this.txt_TimingHourMusicFilePath);
            this.tabPage_alert.Controls.Add(this.label_TimingReport);
            this.tabPage_alert.Controls.Add(this.num_TimingReportStartTime);
            this.tabPage_alert.Controls.Add(this.num_TimingReportEndTime);
            this.tabPage_alert.Name = "tabPage_alert";
            this.tabPage_alert.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_alert.TabIndex = 3;
            this.tabPage_alert.Text = "闹钟报时";
            this.tabPage_alert.UseVisualStyleBackColor = true;
            // 
            // tabPage_close_pc
            // 
            this.tabPage_close_pc.Controls.Add(this.chk_TimingCloseMyPC);
            this.tabPage_close_pc.Controls.Add(this.dtp_TimingCloseMyPCTime);
            this.tabPage_close_pc.Name = "tabPage_close_pc";
            this.tabPage_close_pc.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_close_pc.TabIndex = 4;
            this.tabPage_close_pc.Text = "定时关机";
            this.tabPage_close_pc.UseVisualStyleBackColor = true;
            // 
            // tabPage_lock
            // 
            this.tabPage_lock.Controls.Add(this.chk_MISNoActAutoLockFlag);
            this.tabPage_lock.Controls.Add(this.num_MISNoActAutoLockTime);
            this.tabPage_lock.Controls.Add(this.radio_lock_app);
            this.tabPage_lock.Controls.Add(this.radio_lock_pc);
            this.tabPage_lock.Name = "tabPage_lock";
            this.tabPage_lock.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_lock.TabIndex = 5;
            this.tabPage_lock.Text = "自动锁定";
            this.tabPage_lock.UseVisualStyleBackColor = true;
            // 
            // tabPage_file
            // 
            this.tabPage_file.Controls.Add(this.label_ChatWindowAutoSavePath);
            this.tabPage_file.Controls.Add(this.txt_ChatWindowAutoSavePath);
            this.tabPage_file.Controls.Add(this.btn_select_path);
            this.tabPage_file.Controls.Add(this.chk_ChatWindowAutoSendFile);
            this.tabPage_file.Name = "tabPage_file";
            this.tabPage_file.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_file.TabIndex = 6;
            this.tabPage_file.Text = "文件接收";
            this.tabPage_file.UseVisualStyleBackColor = true;
            // 
            // tabPage_chat
            // 
            this.tabPage_chat.Controls.Add(this.radio_submit_enter);
            this.tabPage_chat.Controls.Add(this.radio_submit_ctrl_enter);
            this.tabPage_chat.Controls.Add(this.chk_CutPictureFlag);
            this.tabPage_chat.Name = "tabPage_chat";
            this.tabPage_chat.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_chat.TabIndex = 7;
            this.tabPage_chat.Text = "对话窗口";
            this.tabPage_chat.UseVisualStyleBackColor = true;
            // 
            // chk_ExitConfirm
            // 
            this.chk_ExitConfirm.Location = new System.Drawing.Point(20, 20);
            this.chk_ExitConfirm.Name = "chk_ExitConfirm";
            this.chk_ExitConfirm.Size = new System.Drawing.Size(380, 20);
            this.chk_ExitConfirm.Text = "关闭主窗口时直接隐藏到托盘，不再询问";
            // 
            // chk_AcceptIPMsg
            // 
            this.chk_AcceptIPMsg.Location = new System.Drawing.Point(20, 50);
            this.chk_AcceptIPMsg.Name = "chk_AcceptIPMsg";
            this.chk_AcceptIPMsg.Size = new System.Drawing.Size(380, 20);
            this.chk_AcceptIPMsg.Text = "接收飞鸽传书用户的消息";
            // 
            // chk_NewMsgCloseJITAlert
            // 
            this.chk_NewMsgCloseJITAlert.Location = new System.Drawing.Point(20, 80);
            this.chk_NewMsgCloseJITAlert.Name = "chk_NewMsgCloseJITAlert";
            this.chk_NewMsgCloseJITAlert.Size = new System.Drawing.Size(380, 20);
            this.chk_NewMsgCloseJITAlert.Text = "关闭即时消息服务器连接";
            // 
            // chk_ResearchStyle
            // 
            this.chk_ResearchStyle.Location = new System.Drawing.Point(20, 110);
            this.chk_ResearchStyle.Name = "chk_ResearchStyle";
            this.chk_ResearchStyle.Size = new System.Drawing.Size(380, 20);
            this.chk_ResearchStyle.Text = "显示开发模式菜单";
            // 
            // chk_NewMsgAutoAlertFlag
            // 
            this.chk_NewMsgAutoAlertFlag.Location = new System.Drawing.Point(20, 20);
            this.chk_NewMsgAutoAlertFlag.Name = "chk_NewMsgAutoAlertFlag";
            this.chk_NewMsgAutoAlertFlag.Size = new System.Drawing.Size(230, 20);
            this.chk_NewMsgAutoAlertFlag.Text = "定时检查新消息，间隔（分钟）：";
            // 
            // num_NewMsgAutoAlertIntervalTime
            // 
            this.num_NewMsgAutoAlertIntervalTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_NewMsgAutoAlertIntervalTime.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.num_NewMsgAutoAlertIntervalTime.Location = new System.Drawing.Point(260, 18);
            this.num_NewMsgAutoAlertIntervalTime.Name = "num_NewMsgAutoAlertIntervalTime";
            this.num_NewMsgAutoAlertIntervalTime.Size = new System.Drawing.Size(60, 21);
            // 
            // chk_NewMsgAutoAlertSound
            // 
            this.chk_NewMsgAutoAlertSound.Location = new System.Drawing.Point(20, 50);
            this.chk_NewMsgAutoAlertSound.Name = "chk_NewMsgAutoAlertSound";
            this.chk_NewMsgAutoAlertSound.Size = new System.Drawing.Size(380, 20);
            this.chk_NewMsgAutoAlertSound.Text = "收到新消息时声音提示";
            // 
            // chk_NewMsgAutoAlertWindow
            // 
            this.chk_NewMsgAutoAlertWindow.Location = new System.Drawing.Point(20, 80);
            this.chk_NewMsgAutoAlertWindow.Name = "chk_NewMsgAutoAlertWindow";
            this.chk_NewMsgAutoAlertWindow.Size = new System.Drawing.Size(380, 20);
            this.chk_NewMsgAutoAlertWindow.Text = "收到新消息时自动弹出对话窗口";
            // 
            // chk_NewMsgAutoAlertWindowShake
            // 
            this.chk_NewMsgAutoAlertWindowShake.Location = new System.Drawing.Point(20, 110);
            this.chk_NewMsgAutoAlertWindowShake.Name = "chk_NewMsgAutoAlertWindowShake";
            this.chk_NewMsgAutoAlertWindowShake.Size = new System.Drawing.Size(380, 20);
            this.chk_NewMsgAutoAlertWindowShake.Text = "禁止对方的窗口抖动";
            // 
            // chk_TimingAlertWindowAutoClose
            // 
            this.chk_TimingAlertWindowAutoClose.Location = new System.Drawing.Point(20, 140);
            this.chk_TimingAlertWindowAutoClose.Name = "chk_TimingAlertWindowAutoClose";
            this.chk_TimingAlertWindowAutoClose.Size = new System.Drawing.Size(230, 20);
            this.chk_TimingAlertWindowAutoClose.Text = "提示窗口自动关闭，时间（0.1秒）：";
            // 
            // num_TimingAlertWindowAutoCloseTime
            // 
            this.num_TimingAlertWindowAutoCloseTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_TimingAlertWindowAutoCloseTime.Maximum = new decimal(new int[] { 6000, 0, 0, 0 });
            this.num_TimingAlertWindowAutoCloseTime.Location = new System.Drawing.Point(260, 138);
            this.num_TimingAlertWindowAutoCloseTime.Name = "num_TimingAlertWindowAutoCloseTime";
            this.num_TimingAlertWindowAutoCloseTime.Size = new System.Drawing.Size(60, 21);
            // 
            // radio_browser_default
            // 
            this.radio_browser_default.Location = new System.Drawing.Point(20, 20);
            this.radio_browser_default.Name = "radio_browser_default";
            this.radio_browser_default.Size = new System.Drawing.Size(380, 20);
            this.radio_browser_default.Text = "用系统默认浏览器打开办公网页";
            // 
            // radio_browser_site
            // 
            this.radio_browser_site.Location = new System.Drawing.Point(20, 50);
            this.radio_browser_site.Name = "radio_browser_site";
            this.radio_browser_site.Size = new System.Drawing.Size(380, 20);
            this.radio_browser_site.Text = "用指定的浏览器程序打开：";
            // 
            // txt_MyBrowserSite
            // 
            this.txt_MyBrowserSite.Location = new System.Drawing.Point(40, 78);
            this.txt_MyBrowserSite.Name = "txt_MyBrowserSite";
            this.txt_MyBrowserSite.Size = new System.Drawing.Size(340, 21);
            // 
            // chk_TimingAlertSound
            // 
            this.chk_TimingAlertSound.Location = new System.Drawing.Point(20, 20);
            this.chk_TimingAlertSound.Name = "chk_TimingAlertSound";
            this.chk_TimingAlertSound.Size = new System.Drawing.Size(380, 20);
            this.chk_TimingAlertSound.Text = "闹钟提醒时播放声音";
            // 
            // label_TimingAlertSoundFilePath
            // 
            this.label_TimingAlertSoundFilePath.BackColor = System.Drawing.Color.Transparent;
            this.label_TimingAlertSoundFilePath.Location = new System.Drawing.Point(20, 50);
            this.label_TimingAlertSoundFilePath.Name = "label_TimingAlertSoundFilePath";
            this.label_TimingAlertSoundFilePath.Size = new System.Drawing.Size(380, 18);
            this.label_TimingAlertSoundFilePath.Text = "闹钟声音文件（为空时用默认声音）：";
            // 
            // txt_TimingAlertSoundFilePath
            // 
            this.txt_TimingAlertSoundFilePath.Location = new System.Drawing.Point(20, 70);
            this.txt_TimingAlertSoundFilePath.Name = "txt_TimingAlertSoundFilePath";
            this.txt_TimingAlertSoundFilePath.Size = new System.Drawing.Size(360, 21);
            // 
            // label_TimingHourMusicFilePath
            // 
            this.label_TimingHourMusicFilePath.BackColor = System.Drawing.Color.Transparent;
            this.label_TimingHourMusicFilePath.Location = new System.Drawing.Point(20, 100);
            this.label_TimingHourMusicFilePath.Name = "label_TimingHourMusicFilePath";
            this.label_TimingHourMusicFilePath.Size = new System.Drawing.Size(380, 18);
            this.label_TimingHourMusicFilePath.Text = "报时声音文件（为空时用默认声音）：";
            // 
            // txt_TimingHourMusicFilePath
            // 
            this.txt_TimingHourMusicFilePath.Location = new System.Drawing.Point(20, 120);
            this.txt_TimingHourMusicFilePath.Name = "txt_TimingHourMusicFilePath";
            this.txt_TimingHourMusicFilePath.Size = new System.Drawing.Size(360, 21);
            // 
            // label_TimingReport
            // 
            this.label_TimingReport.BackColor = System.Drawing.Color.Transparent;
            this.label_TimingReport.Location = new System.Drawing.Point(20, 155);
            this.label_TimingReport.Name = "label_TimingReport";
            this.label_TimingReport.Size = new System.Drawing.Size(180, 18);
            this.label_TimingReport.Text = "整点、半点报时的时段（时）：";
            // 
            // num_TimingReportStartTime
            // 
            this.num_TimingReportStartTime.Maximum = new decimal(new int[] { 23, 0, 0, 0 });
            this.num_TimingReportStartTime.Location = new System.Drawing.Point(200, 152);
            this.num_TimingReportStartTime.Name = "num_TimingReportStartTime";
            this.num_TimingReportStartTime.Size = new System.Drawing.Size(50, 21);
            // 
            // num_TimingReportEndTime
            // 
            this.num_TimingReportEndTime.Maximum = new decimal(new int[] { 23, 0, 0, 0 });
            this.num_TimingReportEndTime.Location = new System.Drawing.Point(260, 152);
            this.num_TimingReportEndTime.Name = "num_TimingReportEndTime";
            this.num_TimingReportEndTime.Size = new System.Drawing.Size(50, 21);
            // 
            // chk_TimingCloseMyPC
            // 
            this.chk_TimingCloseMyPC.Location = new System.Drawing.Point(20, 20);
            this.chk_TimingCloseMyPC.Name = "chk_TimingCloseMyPC";
            this.chk_TimingCloseMyPC.Size = new System.Drawing.Size(200, 20);
            this.chk_TimingCloseMyPC.Text = "每天定时关机，关机时间：";
            // 
            // dtp_TimingCloseMyPCTime
            // 
            this.dtp_TimingCloseMyPCTime.CustomFormat = "HH:mm";
            this.dtp_TimingCloseMyPCTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtp_TimingCloseMyPCTime.ShowUpDown = true;
            this.dtp_TimingCloseMyPCTime.Location = new System.Drawing.Point(230, 18);
            this.dtp_TimingCloseMyPCTime.Name = "dtp_TimingCloseMyPCTime";
            this.dtp_TimingCloseMyPCTime.Size = new System.Drawing.Size(80, 21);
            // 
            // chk_MISNoActAutoLockFlag
            // 
            this.chk_MISNoActAutoLockFlag.Location = new System.Drawing.Point(20, 20);
            this.chk_MISNoActAutoLockFlag.Name = "chk_MISNoActAutoLockFlag";
            this.chk_MISNoActAutoLockFlag.Size = new System.Drawing.Size(230, 20);
            this.chk_MISNoActAutoLockFlag.Text = "无键盘鼠标操作时自动锁定（分钟）：";
            // 
            // num_MISNoActAutoLockTime
            // 
            this.num_MISNoActAutoLockTime.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_MISNoActAutoLockTime.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.num_MISNoActAutoLockTime.Location = new System.Drawing.Point(260, 18);
            this.num_MISNoActAutoLockTime.Name = "num_MISNoActAutoLockTime";
            this.num_MISNoActAutoLockTime.Size = new System.Drawing.Size(60, 21);
            // 
            // radio_lock_app
            // 
            this.radio_lock_app.Location = new System.Drawing.Point(40, 50);
            this.radio_lock_app.Name = "radio_lock_app";
            this.radio_lock_app.Size = new System.Drawing.Size(360, 20);
            this.radio_lock_app.Text = "锁定本程序（输入登录密码解锁）";
            // 
            // radio_lock_pc
            // 
            this.radio_lock_pc.Location = new System.Drawing.Point(40, 80);
            this.radio_lock_pc.Name = "radio_lock_pc";
            this.radio_lock_pc.Size = new System.Drawing.Size(360, 20);
            this.radio_lock_pc.Text = "关闭显示器";
            // 
            // label_ChatWindowAutoSavePath
            // 
            this.label_ChatWindowAutoSavePath.BackColor = System.Drawing.Color.Transparent;
            this.label_ChatWindowAutoSavePath.Location = new System.Drawing.Point(20, 20);
            this.label_ChatWindowAutoSavePath.Name = "label_ChatWindowAutoSavePath";
            this.label_ChatWindowAutoSavePath.Size = new System.Drawing.Size(380, 18);
            this.label_ChatWindowAutoSavePath.Text = "接收文件默认保存到：";
            // 
            // txt_ChatWindowAutoSavePath
            // 
            this.txt_ChatWindowAutoSavePath.Location = new System.Drawing.Point(20, 40);
            this.txt_ChatWindowAutoSavePath.Name = "txt_ChatWindowAutoSavePath";
            this.txt_ChatWindowAutoSavePath.Size = new System.Drawing.Size(300, 21);
            // 
            // btn_select_path
            // 
            this.btn_select_path.Click += new System.EventHandler(this.btn_select_path_Click);
            this.btn_select_path.Location = new System.Drawing.Point(325, 38);
            this.btn_select_path.Name = "btn_select_path";
            this.btn_select_path.Size = new System.Drawing.Size(60, 24);
            this.btn_select_path.Text = "浏览…";
            // 
            // chk_ChatWindowAutoSendFile
            // 
            this.chk_ChatWindowAutoSendFile.Location = new System.Drawing.Point(20, 75);
            this.chk_ChatWindowAutoSendFile.Name = "chk_ChatWindowAutoSendFile";
            this.chk_ChatWindowAutoSendFile.Size = new System.Drawing.Size(380, 20);
            this.chk_ChatWindowAutoSendFile.Text = "拖入对话窗口的文件自动发送";
            // 
            // radio_submit_enter
            // 
            this.radio_submit_enter.Location = new System.Drawing.Point(20, 20);
            this.radio_submit_enter.Name = "radio_submit_enter";
            this.radio_submit_enter.Size = new System.Drawing.Size(380, 20);
            this.radio_submit_enter.Text = "按 Enter 发送消息";
            // 
            // radio_submit_ctrl_enter
            // 
            this.radio_submit_ctrl_enter.Location = new System.Drawing.Point(20, 50);
            this.radio_submit_ctrl_enter.Name = "radio_submit_ctrl_enter";
            this.radio_submit_ctrl_enter.Size = new System.Drawing.Size(380, 20);
            this.radio_submit_ctrl_enter.Text = "按 Ctrl+Enter 发送消息";
            // 
            // chk_CutPictureFlag
            // 
            this.chk_CutPictureFlag.Location = new System.Drawing.Point(20, 80);
            this.chk_CutPictureFlag.Name = "chk_CutPictureFlag";
            this.chk_CutPictureFlag.Size = new System.Drawing.Size(380, 20);
            this.chk_CutPictureFlag.Text = "截图时不隐藏对话窗口";
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(270, 270);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 26);
            this.btn_ok.Text = "确定";
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(355, 270);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 26);
            this.btn_cancel.Text = "取消";
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // SystemSettingForm
            // 
            this.AcceptButton = this.btn_ok;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(440, 305);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_cancel);
            this.MaximizeBox = false;
            this.Name = "SystemSettingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "系统设置";
            ((System.ComponentModel.ISupportInitialize)(this.num_NewMsgAutoAlertIntervalTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_TimingAlertWindowAutoCloseTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_TimingReportStartTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_TimingReportEndTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_MISNoActAutoLockTime)).EndInit();
            this.tabPage_general.ResumeLayout(false);
            this.tabPage_newmsg.ResumeLayout(false);
            this.tabPage_browser.ResumeLayout(false);
            this.tabPage_alert.ResumeLayout(false);
            this.tabPage_close_pc.ResumeLayout(false);
            this.tabPage_lock.ResumeLayout(false);
            this.tabPage_file.ResumeLayout(false);
            this.tabPage_chat.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
