/*
 * Edits the alert list and the hourly, half-hourly and sound switches held in Constants, calling
 * Constants.Save after each change. The window position and stay-on-top choice go to a separate
 * state file, which the constructor reads and FormClosing writes. The list view is rebuilt from
 * Constants.AlertList by show_list after every change. Weekly alerts keep their chosen weekdays as
 * bracketed tags at the start of the message, not in a separate field.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace SYBELOR
{
    /*
     *  描 述：闹钟。编辑 Constants.AlertList 与整点、半点报时开关，修改后 Constants.Save() 保存；
     *        窗口位置与置顶状态用 Struct_FormState 保存在程序目录的 frmAlertMain.xml。
     */
    public class frmAlertMain : BaseForm
    {
        private System.Windows.Forms.ListView listView_alert;
        private System.Windows.Forms.ColumnHeader columnHeader_time;
        private System.Windows.Forms.ColumnHeader columnHeader_type;
        private System.Windows.Forms.ColumnHeader columnHeader_msg;
        private System.Windows.Forms.ComboBox combo_type;
        private System.Windows.Forms.DateTimePicker dtp_date;
        private System.Windows.Forms.DateTimePicker dtp_time;
        private System.Windows.Forms.Panel panel_week;
        private System.Windows.Forms.TextBox txt_message;
        private System.Windows.Forms.Button btn_add;
        private System.Windows.Forms.Button btn_delete;
        private System.Windows.Forms.CheckBox chk_hour;
        private System.Windows.Forms.CheckBox chk_half_hour;
        private System.Windows.Forms.CheckBox chk_sound;
        private System.Windows.Forms.CheckBox chk_top;

        //周提醒写在提醒内容中的标记，与主窗口定时器对照
        private static readonly string[] week_tags = { "[一]", "[二]", "[三]", "[四]", "[五]", "[六]", "[日]" };
        /// <summary>
        /// type_names and type_values run parallel to the combo's items.
        /// combo_type_SelectedIndexChanged tests indices 1 and 2 directly, so reordering either
        /// array means changing the other array and that handler too.
        /// </summary>
        private static readonly string[] type_names = { "仅一次", "每天", "每周", "每月", "每年" };
        private static readonly TimeAlert.SplitTypeEnum[] type_values = { TimeAlert.SplitTypeEnum.OnlyOne, TimeAlert.SplitTypeEnum.Day, TimeAlert.SplitTypeEnum.Week, TimeAlert.SplitTypeEnum.Month, TimeAlert.SplitTypeEnum.Year };
        private static string state_file = Path.Combine(Application.StartupPath, "frmAlertMain.xml");
        /// <summary>
        /// This stays true until the constructor ends, so the CheckedChanged events raised while
        /// the boxes are filled never reach Constants. Without it, setting chk_hour first would
        /// write the still-unset chk_half_hour back into Constants.IsHalfHourAlert and save it.
        /// </summary>
        private bool loading = true;

        public frmAlertMain()
        {
            InitializeComponent();
            // The boxes are added in week_tags order, and btn_add_Click reads
            // panel_week.Controls[i] as the day of week_tags[i]. Each box sits 40 pixels right of
            // the one before, so 日 lands at x = 240.
            for (int i = 0; i < week_tags.Length; i++)
            {
                CheckBox chk = new CheckBox();
                chk.Text = week_tags[i].Trim('[', ']');
                chk.Location = new System.Drawing.Point(i * 40, 0);
                chk.Size = new System.Drawing.Size(38, 20);
                panel_week.Controls.Add(chk);
            }
            combo_type.Items.AddRange(type_names);
            // The handler is wired in InitializeComponent, so this raises SelectedIndexChanged,
            // which disables the weekday panel and enables the date picker for the one-time type.
            combo_type.SelectedIndex = 0;
            chk_hour.Checked = Constants.IsHourAlert;
            chk_half_hour.Checked = Constants.IsHalfHourAlert;
            chk_sound.Checked = Constants.IsSound;
            Struct_FormState state = Tools.BinaryDeserialize<Struct_FormState>(state_file);
            // A saved position of (0, 0) counts as no saved position, so the designer's centred
            // start is kept.
            if (state.point_x != 0 || state.point_y != 0)
            {
                this.StartPosition = FormStartPosition.Manual;
                this.Location = new System.Drawing.Point(state.point_x, state.point_y);
            }
            chk_top.Checked = state.bool_head;
            this.TopMost = state.bool_head;
            show_list();
            loading = false;
        }

        /// <summary>
        /// A monthly alert on day 5 at 08:30 shows "5日 08:30". Daily and weekly alerts show just
        /// "08:30"; a weekly alert's days are in its message tags.
        /// </summary>
        private void show_list()
        {
            listView_alert.Items.Clear();
            foreach (TimeAlert alert in Constants.AlertList)
            {
                string time = alert.AlertTime.ToString("HH:mm");
                switch (alert.SplitType)
                {
                    case TimeAlert.SplitTypeEnum.OnlyOne: time = alert.AlertTime.ToString("yyyy-MM-dd HH:mm"); break;
                    case TimeAlert.SplitTypeEnum.Month: time = alert.AlertTime.Day.ToString() + "日 " + time; break;
                    case TimeAlert.SplitTypeEnum.Year: time = alert.AlertTime.ToString("M月d日 ") + time; break;
                }
                ListViewItem item = listView_alert.Items.Add(time);
                item.SubItems.Add(type_names[Array.IndexOf(type_values, alert.SplitType)]);
                item.SubItems.Add(alert.Message);
                // The row keeps the TimeAlert object itself, so btn_delete_Click removes that
                // exact instance from Constants.AlertList.
                item.Tag = alert;
            }
        }

        private void combo_type_SelectedIndexChanged(object sender, EventArgs e)
        {
            panel_week.Enabled = combo_type.SelectedIndex == 2;
            dtp_date.Enabled = combo_type.SelectedIndex != 1 && combo_type.SelectedIndex != 2;
        }

        private void btn_add_Click(object sender, EventArgs e)
        {
            string message = txt_message.Text.Trim();
            TimeAlert.SplitTypeEnum type = type_values[combo_type.SelectedIndex];
            // With 一 and 五 checked and the message 开会, the stored message becomes "[一][五]开会". With
            // no day checked, nothing is added.
            if (type == TimeAlert.SplitTypeEnum.Week)
            {
                string tags = "";
                for (int i = 0; i < week_tags.Length; i++)
                {
                    if (((CheckBox)panel_week.Controls[i]).Checked)
                    {
                        tags += week_tags[i];
                    }
                }
                if (tags == "")
                {
                    MessageBox.Show("请选择每周提醒的日子！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                message = tags + message;
            }
            TimeAlert alert = new TimeAlert();
            // The date part comes from dtp_date even while that picker is disabled, and the hour
            // and minute come from dtp_time; seconds are dropped.
            alert.AlertTime = dtp_date.Value.Date.AddHours(dtp_time.Value.Hour).AddMinutes(dtp_time.Value.Minute);
            alert.SplitType = type;
            alert.Message = message;
            Constants.AlertList.Add(alert);
            Constants.Save();
            txt_message.Text = "";
            show_list();
        }

        private void btn_delete_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listView_alert.SelectedItems)
            {
                Constants.AlertList.Remove((TimeAlert)item.Tag);
            }
            Constants.Save();
            show_list();
        }

        /// <summary>
        /// All four checkboxes share this handler, so each change writes every switch back. The
        /// stay-on-top choice takes effect here and is written to state_file on closing.
        /// </summary>
        private void chk_alert_CheckedChanged(object sender, EventArgs e)
        {
            if (loading)
            {
                return;
            }
            Constants.IsHourAlert = chk_hour.Checked;
            Constants.IsHalfHourAlert = chk_half_hour.Checked;
            Constants.IsSound = chk_sound.Checked;
            this.TopMost = chk_top.Checked;
            Constants.Save();
        }

        //保存窗口位置与置顶状态
        private void frmAlertMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            Struct_FormState state = new Struct_FormState();
            state.bool_head = chk_top.Checked;
            state.point_x = this.Location.X;
            state.point_y = this.Location.Y;
            Tools.BinarySerializer(state, state_file);
        }

        private void InitializeComponent()
        {
            this.listView_alert = new System.Windows.Forms.ListView();
            this.columnHeader_time = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_type = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_msg = new System.Windows.Forms.ColumnHeader();
            this.combo_type = new System.Windows.Forms.ComboBox();
            this.dtp_date = new System.Windows.Forms.DateTimePicker();
            this.dtp_time = new System.Windows.Forms.DateTimePicker();
            this.panel_week = new System.Windows.Forms.Panel();
            this.txt_message = new System.Windows.Forms.TextBox();
            this.btn_add = new System.Windows.Forms.Button();
            this.btn_delete = new System.Windows.Forms.Button();
            this.chk_hour = new System.Windows.Forms.CheckBox();
            this.chk_half_hour = new System.Windows.Forms.CheckBox();
            this.chk_sound = new System.Windows.Forms.CheckBox();
            this.chk_top = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // listView_alert
            // 
            this.listView_alert.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_time,
            this.columnHeader_type,
            this.columnHeader_msg});
            this.listView_alert.FullRowSelect = true;
            this.listView_alert.Location = new System.Drawing.Point(10, 35);
            this.listView_alert.Name = "listView_alert";
            this.listView_alert.Size = new System.Drawing.Size(420, 180);
            this.listView_alert.TabIndex = 0;
            this.listView_alert.View = System.Windows.Forms.View.Details;
            this.columnHeader_time.Text = "提醒时间";
            this.columnHeader_time.Width = 120;
            this.columnHeader_type.Text = "周期";
            this.columnHeader_type.Width = 60;
            this.columnHeader_msg.Text = "提醒内容";
            this.columnHeader_msg.Width = 230;
            // 
            // combo_type
            // 
            this.combo_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_type.Location = new System.Drawing.Point(10, 225);
            this.combo_type.Name = "combo_type";
            this.combo_type.Size = new System.Drawing.Size(80, 20);
            this.combo_type.TabIndex = 1;
            this.combo_type.SelectedIndexChanged += new System.EventHandler(this.combo_type_SelectedIndexChanged);
            // 
            // dtp_date
            // 
            this.dtp_date.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_date.Location = new System.Drawing.Point(100, 225);
            this.dtp_date.Name = "dtp_date";
            this.dtp_date.Size = new System.Drawing.Size(110, 21);
            this.dtp_date.TabIndex = 2;
            // 
            // dtp_time
            // 
            this.dtp_time.CustomFormat = "HH:mm";
            this.dtp_time.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtp_time.Location = new System.Drawing.Point(220, 225);
            this.dtp_time.Name = "dtp_time";
            this.dtp_time.ShowUpDown = true;
            this.dtp_time.Size = new System.Drawing.Size(70, 21);
            this.dtp_time.TabIndex = 3;
            // 
            // panel_week
            // 
            this.panel_week.BackColor = System.Drawing.Color.Transparent;
            this.panel_week.Enabled = false;
            this.panel_week.Location = new System.Drawing.Point(10, 252);
            this.panel_week.Name = "panel_week";
            this.panel_week.Size = new System.Drawing.Size(420, 22);
            // 
            // txt_message
            // 
            this.txt_message.Location = new System.Drawing.Point(10, 280);
            this.txt_message.Name = "txt_message";
            this.txt_message.Size = new System.Drawing.Size(260, 21);
            this.txt_message.TabIndex = 4;
            // 
            // btn_add
            // 
            this.btn_add.Location = new System.Drawing.Point(280, 278);
            this.btn_add.Name = "btn_add";
            this.btn_add.Size = new System.Drawing.Size(70, 24);
            this.btn_add.TabIndex = 5;
            this.btn_add.Text = "添加提醒";
            this.btn_add.Click += new System.EventHandler(this.btn_add_Click);
            // 
            // btn_delete
            // 
            this.btn_delete.Location = new System.Drawing.Point(360, 278);
            this.btn_delete.Name = "btn_delete";
            this.btn_delete.Size = new System.Drawing.Size(70, 24);
            this.btn_delete.TabIndex = 6;
            this.btn_delete.Text = "删除选中";
            this.btn_delete.Click += new System.EventHandler(this.btn_delete_Click);
            // 
            // chk_hour
            // 
            this.chk_hour.BackColor = System.Drawing.Color.Transparent;
            this.chk_hour.Location = new System.Drawing.Point(10, 312);
            this.chk_hour.Name = "chk_hour";
            this.chk_hour.Size = new System.Drawing.Size(80, 20);
            this.chk_hour.Text = "整点报时";
            this.chk_hour.CheckedChanged += new System.EventHandler(this.chk_alert_CheckedChanged);
            // 
            // chk_half_hour
            // 
            this.chk_half_hour.BackColor = System.Drawing.Color.Transparent;
            this.chk_half_hour.Location = new System.Drawing.Point(100, 312);
            this.chk_half_hour.Name = "chk_half_hour";
            this.chk_half_hour.Size = new System.Drawing.Size(80, 20);
            this.chk_half_hour.Text = "半点报时";
            this.chk_half_hour.CheckedChanged += new System.EventHandler(this.chk_alert_CheckedChanged);
            // 
            // chk_sound
            // 
            this.chk_sound.BackColor = System.Drawing.Color.Transparent;
            this.chk_sound.Location = new System.Drawing.Point(190, 312);
            this.chk_sound.Name = "chk_sound";
            this.chk_sound.Size = new System.Drawing.Size(80, 20);
            this.chk_sound.Text = "声音提示";
            this.chk_sound.CheckedChanged += new System.EventHandler(this.chk_alert_CheckedChanged);
            // 
            // chk_top
            // 
            this.chk_top.BackColor = System.Drawing.Color.Transparent;
            this.chk_top.Location = new System.Drawing.Point(280, 312);
            this.chk_top.Name = "chk_top";
            this.chk_top.Size = new System.Drawing.Size(80, 20);
            this.chk_top.Text = "窗口置顶";
            this.chk_top.CheckedChanged += new System.EventHandler(this.chk_alert_CheckedChanged);
            // 
            // frmAlertMain
            // 
            this.ClientSize = new System.Drawing.Size(440, 345);
            this.Controls.Add(this.listView_alert);
            this.Controls.Add(this.combo_type);
            this.Controls.Add(this.dtp_date);
            this.Controls.Add(this.dtp_time);
            this.Controls.Add(this.panel_week);
            this.Controls.Add(this.txt_message);
            this.Controls.Add(this.btn_add);
            this.Controls.Add(this.btn_delete);
            this.Controls.Add(this.chk_hour);
            this.Controls.Add(this.chk_half_hour);
            this.Controls.Add(this.chk_sound);
            this.Controls.Add(this.chk_top);
            this.MaximizeBox = false;
            this.Name = "frmAlertMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "闹钟提醒";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAlertMain_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
