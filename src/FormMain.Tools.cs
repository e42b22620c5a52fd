/*
 * Handles the main window's menu, toolbar and tray actions: logging off, opening tool windows,
 * running commands raised from embedded web pages, and a timer tick that fires scheduled shutdown,
 * alerts and hourly chimes. Many handlers first call Get_Ping_IP on the server address box and
 * stop when it returns "offline"; that method also switches the tray icon between its normal and
 * gray images. Secondary windows are looked up in Application.OpenForms by their Name and
 * reactivated rather than opened twice. Locking sets Data.LockAPPFlag and hides every form, and
 * the tray double-click handler checks that flag, asks for a password, then restores the forms and
 * opens a queued chat.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using CCWin;

namespace SYBELOR
{
    public partial class FormMain:BaseForm
    {
        //注销/切换用户
        private void menu_log_off_Click(object sender, EventArgs e)
        {
            // Asks first; pressing Cancel leaves everything running and unchanged.
            DialogResult result = MessageBox.Show("您确定要注销/切换用户吗？", "确认切换", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (result != DialogResult.OK)
            {
                return;
            }
            // The offline message is sent before disposing, while the connection object is still
            // usable.
            if (QXin != null)
            {
                QXin.SendOffLineMsg();
                QXin.Dispose();
            }
            // Hiding the tray icon before the process is killed keeps a dead icon from lingering
            // in the notification area.
            notifyIcon.Visible = false;
            // Failures while unregistering the hotkey are swallowed so that logging off always
            // continues.
            try
            {
                Hotkey.UnRegist(this.Handle, new Hotkey.HotKeyCallBackHanlder(closeOrOpen));
            }
            catch (Exception)
            {
            }
            // The user-switch helper is expected next to the executable and is started with the
            // argument "s".
            string changerPath = Application.StartupPath + "\\UserChange.exe";
            try
            {
                // If the helper cannot be started, the user is told to switch by hand, but the
                // process is still terminated below.
                Process.Start(changerPath, "s");
            }
            catch (Exception)
            {
                MessageBox.Show("SYBELOR用户切换程序丢失或被更改名称，自动切换用户失败，请手工打开程序切换用户！", "切换失败", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            Process.GetCurrentProcess().Kill();
            Environment.Exit(0);
        }

        private void btn_Swicth_Moudle_Click(object sender, EventArgs e)
        {
            // The module menu opens only when the server answers. Its x position is the form's
            // right edge minus 156, so with Left 100 and Width 400 it appears at x 344, just under
            // the button.
            string status = Get_Ping_IP(textBox_ServerIp.Text);
            if (status != "offline")
            {
                MenuSwitchMoulde.Show(this.Left + this.Width - 156, this.Top + btn_Swicth_Moudle.Bottom);
            }
        }

        private void 本地网在线人员ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sets DeskICOStatus to "2" while the desk area shows the online user tree, in
            // contrast to "3" set by the development mode item.
            DeskICOStatus = "2";
            webBrowser_desk.Visible = false;
            groupBox_status.Visible = false;
            tvUsersList.Visible = true;
            tvUsersList.ExpandAll();
        }

        private void pictureBox_desk_more_Click(object sender, EventArgs e)
        {
            tabControl1.SelectedIndex = 0;
            // When ResearchStyle is "1" the development mode item is shown and the menu is made 22
            // pixels taller (114 instead of 92) to fit it.
            if (Data.ResearchStyle == "1")
            {
                进入开发模式ToolStripMenuItem.Visible = true;
                MenuDesk.Size = new Size(161, 114);
            }
            else
            {
                进入开发模式ToolStripMenuItem.Visible = false;
                MenuDesk.Size = new Size(161, 92);
            }
            MenuDesk.Show(this.Left + pictureBox_desk_more.Left, this.Top + pictureBox_desk_more.Bottom + 1);
        }

        //网页中的命令按钮
        private void cmd_Click(object sender, HtmlElementEventArgs e)
        {
            // When verify_cpu_sn is 1, every page command is ignored.
            if (verify_cpu_sn == 1)
            {
                return;
            }
            string cmdText = "";
            string cmdFlag = "";
            // The browser that is read is chosen by a substring of the selected tab's caption; if
            // no caption matches, cmdFlag stays empty and the method returns at the flag check.
            string tabText = tabControl1.SelectedTab.Text;
            if (tabText.IndexOf("桌面") > -1)
            {
                cmdText = webBrowser_desk.Document.GetElementById("cmdTag").GetAttribute("value");
                cmdFlag = webBrowser_desk.Document.GetElementById("cmdGetTag").GetAttribute("value");
                // The flag is reset to "0" right after reading, so a click runs a command only
                // when the page has set cmdGetTag to "1" again.
                webBrowser_desk.Document.GetElementById("cmdGetTag").SetAttribute("value", "0");
            }
            if (tabText.IndexOf("群会议") > -1)
            {
                cmdText = webBrowser_meeting_list.Document.GetElementById("cmdTag").GetAttribute("value");
                cmdFlag = webBrowser_meeting_list.Document.GetElementById("cmdGetTag").GetAttribute("value");
                webBrowser_meeting_list.Document.GetElementById("cmdGetTag").SetAttribute("value", "0");
            }
            if (tabText.IndexOf("新消息") > -1)
            {
                cmdText = webBrowser_new_msg.Document.GetElementById("cmdTag").GetAttribute("value");
                cmdFlag = webBrowser_new_msg.Document.GetElementById("cmdGetTag").GetAttribute("value");
                webBrowser_new_msg.Document.GetElementById("cmdGetTag").SetAttribute("value", "0");
            }
            // Nothing happens unless the page set the flag to "1" and supplied a non-empty
            // command.
            if (cmdFlag != "1" || cmdText == "")
            {
                return;
            }

            // The command must hold at least six '|' fields, action|name|id|pcName|ip|file; fewer
            // fields make the indexing below throw.
            string[] parts = cmdText.Split(new char[] { '|' });
            string action = parts[0];
            string targetName = parts[1];
            string targetId = parts[2];
            string pcName = parts[3];
            string pcIp = parts[4];
            string wmpFile = parts[5];
            string localIp = "127.0.0.1";
            string msgInfo = pcIp + "|" + wmpFile + "|" + targetId + "|" + pcName;

            if (action == "sendmsg")
            {
                // The local address passed is always the loopback address, together with a final
                // argument of 0.
                SendToMsgUser(targetId, targetName, msgInfo, localIp, 0);
            }
            if (action == "creatnewmeeting")
            {
                FormCreateNewMeeting meetingForm = new FormCreateNewMeeting();
                // The meeting form is modal, so the page call waits here until it closes, and the
                // form is disposed after that.
                meetingForm.webBrowser1.Navigate("http://" + Data.MISIP + "/mis/pc_desk/csharp_onlinemeeting_creat.asp?tokenusername=" + Data.UserName + "&TokenKey=" + Data.TokenKey(""));
                meetingForm.ShowDialog();
                meetingForm.Dispose();
            }
            if (action == "sendmeeting")
            {
                SendToMeetingId(targetId, targetName, 0);
            }
            // Email windows are named "sendemail2" plus the recipient name, so each recipient has
            // at most one such window, and a later click reactivates it.
            if (action == "sendemail")
            {
                bool found = false;
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Name == "sendemail2" + targetName)
                    {
                        form.Visible = true;
                        form.Activate();
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    FormCompanyInfo mailForm = new FormCompanyInfo();
                    mailForm.Name = "sendemail2" + targetName;
                    mailForm.Text = "发送新邮件";
                    mailForm.webBrowser1.Navigate("http://" + Data.MISIP + "/mis/pc_desk/csharp_writemail.asp?editor_h=300&receiveuser=" + targetName + "&username=" + Data.UserName + "&tokenusername=" + Data.UserName + "&TokenKey=" + Data.TokenKey(""));
                    mailForm.Show();
                }
            }
            // Person-info windows are keyed by name and opened 550 pixels to the left of the main
            // window, 50 below its top.
            if (action == "showinfo")
            {
                bool found = false;
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Name == "showinfo2" + targetName)
                    {
                        form.Visible = true;
                        form.Activate();
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    FormPersonInf personForm = new FormPersonInf();
                    personForm.Name = "showinfo2" + targetName;
                    personForm.Location = new Point(this.Left - 550, this.Top + 50);
                    personForm.webBrowser_Person_Info.Navigate("http://" + Data.MISIP + "/mis/address_book/show_person_inf_mini.asp?username=" + targetName + "&tokenusername=" + Data.UserName + "&tokenkey=" + Data.TokenKey(""));
                    personForm.Show();
                }
            }
            // Chat-log windows are keyed by the target id rather than the name, unlike the email
            // and info windows.
            if (action == "showmsglog")
            {
                bool found = false;
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Name == "chatlog2" + targetId)
                    {
                        form.Visible = true;
                        form.Activate();
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    FormCompanyInfo logForm = new FormCompanyInfo();
                    logForm.Name = "chatlog2" + targetId;
                    logForm.Text = targetName + "与我的对话记录";
                    logForm.webBrowser1.Navigate("http://" + Data.MISIP + "/mis/pc_desk/local_msgcontrol.asp?pc=yes&lookfor=yes&msg_sort=私人对话&contact_user=" + targetId + "&username=" + Data.UserName + "&tokenusername=" + Data.UserName + "&TokenKey=" + Data.TokenKey(""));
                    logForm.Show();
                }
            }
        }

        private void webBrowser_desk_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // Each load of a page creates new elements, so the click handler is attached again
                // after every navigation. If the page has no cmdTag element the lookup yields null
                // and the resulting exception is swallowed.
                HtmlElement cmdElement = webBrowser_desk.Document.GetElementById("cmdTag");
                cmdElement.Click += new HtmlElementEventHandler(cmd_Click);
            }
            catch (Exception)
            {
            }
        }

        private void webBrowser_new_msg_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // Same re-attachment as for the desk page, for the new-message page.
                HtmlElement cmdElement = webBrowser_new_msg.Document.GetElementById("cmdTag");
                cmdElement.Click += new HtmlElementEventHandler(cmd_Click);
            }
            catch (Exception)
            {
            }
        }

        private void webBrowser_meeting_list_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                // Same re-attachment as for the desk page, for the meeting list page.
                HtmlElement cmdElement = webBrowser_meeting_list.Document.GetElementById("cmdTag");
                cmdElement.Click += new HtmlElementEventHandler(cmd_Click);
            }
            catch (Exception)
            {
            }
        }

        private void 快捷记事FToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu entry only forwards to the quick-note button handler.
            btn_fast_record_Click(sender, e);
        }

        //快捷记事
        private void btn_fast_record_Click(object sender, EventArgs e)
        {
            // Quick notes need the server to be reachable.
            string status = Get_Ping_IP(textBox_ServerIp.Text);
            if (status == "offline")
            {
                return;
            }
            // A single note window is kept in the frmNote field: created once, then reshown,
            // restored from minimized or maximized, and activated on later clicks.
            if (this.frmNote == null)
            {
                this.frmNote = new frmNote();
                this.frmNote.Show();
            }
            else
            {
                this.frmNote.Visible = true;
                if (this.frmNote.WindowState != FormWindowState.Normal)
                {
                    this.frmNote.WindowState = FormWindowState.Normal;
                }
                this.frmNote.Activate();
            }
        }

        //定时提醒
        private void timer_alert_clock_Tick(object sender, EventArgs e)
        {
            // The time is read once, so every check in this tick compares against the same
            // instant.
            DateTime now = DateTime.Now;

            //定时关机
            if (Data.TimingCloseMyPC == "1")
            {
                // Builds today's date plus the configured time, padding month and day to two
                // digits; in March on the 5th with "22:30" this gives "yyyy-03-05 22:30".
                string closeTimeText = now.Year.ToString() + "-" + Data.Right("0" + now.Month.ToString(), 2) + "-" + Data.Right("0" + now.Day.ToString(), 2) + " " + Data.TimingCloseMyPCTime;
                DateTime closeTime = DateTime.Parse(closeTimeText);
                // Once the time is reached, the setting is turned off before the shutdown window
                // opens, so it appears only once and not on every later tick.
                if (now >= closeTime)
                {
                    Data.TimingCloseMyPC = "0";
                    bool found = false;
                    foreach (Form form in Application.OpenForms)
                    {
                        if (form.Name == "FormAutoClosePC")
                        {
                            form.Visible = true;
                            form.Activate();
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        FormAutoClosePC closeForm = new FormAutoClosePC();
                        closeForm.Show();
                    }
                }
            }

            // The weekday becomes a bracketed Chinese numeral that weekly alerts must contain in
            // their message text to fire on that day.
            string weekTag = now.DayOfWeek.ToString();
            switch (now.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    weekTag = "[一]";
                    break;
                case DayOfWeek.Tuesday:
                    weekTag = "[二]";
                    break;
                case DayOfWeek.Wednesday:
                    weekTag = "[三]";
                    break;
                case DayOfWeek.Thursday:
                    weekTag = "[四]";
                    break;
                case DayOfWeek.Friday:
                    weekTag = "[五]";
                    break;
                case DayOfWeek.Saturday:
                    weekTag = "[六]";
                    break;
                case DayOfWeek.Sunday:
                    weekTag = "[日]";
                    break;
            }

            IList<string> messages = new List<string>();
            // The default alert sound is replaced by the user's file when one is configured.
            string soundFile = "jalnevik.mp3";
            if (Data.TimingAlertSoundFilePath != "")
            {
                soundFile = Data.TimingAlertSoundFilePath;
            }
            foreach (TimeAlert alert in Constants.AlertList)
            {
                // An alert matches only on a tick whose hour, minute and second all equal its
                // time.
                if (now.Hour != alert.AlertTime.Hour || now.Minute != alert.AlertTime.Minute || now.Second != alert.AlertTime.Second)
                {
                    continue;
                }
                // Because && binds tighter than ||, each line is a separate rejection test for one
                // repeat type: wrong weekday, wrong date, wrong day of month, or wrong month and
                // day. Day alerts have no test here and pass every day.
                if (alert.SplitType == TimeAlert.SplitTypeEnum.Week && alert.Message.IndexOf(weekTag) == -1
                    || alert.SplitType == TimeAlert.SplitTypeEnum.OnlyOne && now.Date != alert.AlertTime.Date
                    || alert.SplitType == TimeAlert.SplitTypeEnum.Month && now.Day != alert.AlertTime.Day
                    || alert.SplitType == TimeAlert.SplitTypeEnum.Year && (now.Month != alert.AlertTime.Month || now.Day != alert.AlertTime.Day))
                {
                    continue;
                }
                if (Data.TimingAlertSound == "1")
                {
                    // The sound is set once for each matching alert.
                    axWindowsMediaPlayer1.URL = soundFile;
                }
                // Every alert that passes the filter adds its message here; Day alerts are added
                // with no further condition.
                switch (alert.SplitType)
                {
                    case TimeAlert.SplitTypeEnum.OnlyOne:
                        if (now.Date == alert.AlertTime.Date)
                        {
                            messages.Add(alert.Message);
                        }
                        break;
                    case TimeAlert.SplitTypeEnum.Day:
                        messages.Add(alert.Message);
                        break;
                    case TimeAlert.SplitTypeEnum.Week:
                        if (alert.Message.IndexOf(weekTag) > -1)
                        {
                            messages.Add(alert.Message);
                        }
                        break;
                    case TimeAlert.SplitTypeEnum.Month:
                        if (now.Day == alert.AlertTime.Day)
                        {
                            messages.Add(alert.Message);
                        }
                        break;
                    case TimeAlert.SplitTypeEnum.Year:
                        if (now.Month == alert.AlertTime.Month && now.Day == alert.AlertTime.Day)
                        {
                            messages.Add(alert.Message);
                        }
                        break;
                }
            }

            // One message is shown unchanged; several are joined with "; " and empty ones skipped,
            // so "A", "", "B" gives "A; B; ".
            if (messages.Count > 0)
            {
                string text = "";
                if (messages.Count == 1)
                {
                    text = messages[0];
                }
                else
                {
                    foreach (string message in messages)
                    {
                        if (message != "")
                        {
                            text = text + message + "; ";
                        }
                    }
                }
                // If every collected message was empty, the placeholder "无" is shown.
                if (text == "")
                {
                    text = "无";
                }
                ShowMessage(frmBalloonTip.AlertType.Alert, text);
            }
            else
            {
                //整点、半点报时
                DateTime current = DateTime.Now;
                // Time chimes run only when no alert fired this tick, and only inside an inclusive
                // hour range; with start 8 and end 18, chimes run from 8:00 up to 18:30.
                if (current.Hour >= Data.TimingReportStartTime && current.Hour <= Data.TimingReportEndTime)
                {
                    // The hourly and half-hourly chimes are separate switches, and each fires at
                    // second 0 only.
                    if (Constants.IsHourAlert && now.Minute == 0 && now.Second == 0)
                    {
                        ShowMessage(frmBalloonTip.AlertType.Time, "");
                    }
                    if (Constants.IsHalfHourAlert && now.Minute == 30 && now.Second == 0)
                    {
                        ShowMessage(frmBalloonTip.AlertType.Time, "");
                    }
                }
            }
        }

        private void ShowMessage(frmBalloonTip.AlertType alertType, string str)
        {
            // With sound on, the built-in player is used unless a custom chime file is set, which
            // is then loaded into the media player.
            if (Constants.IsSound)
            {
                if (Data.TimingHourMusicFilePath == "")
                {
                    play.Play();
                }
                else
                {
                    axWindowsMediaPlayer1.URL = Data.TimingHourMusicFilePath;
                }
            }
            // A single balloon window is created once and reused; later calls only call Init again
            // with the new type and text.
            if (frmMsg == null)
            {
                frmMsg = new frmBalloonTip();
                frmMsg.Init(alertType, str);
                frmMsg.Show();
            }
            else
            {
                frmMsg.Init(alertType, str);
            }
        }

        //闹钟
        private void btn_alert_clock_Click(object sender, EventArgs e)
        {
            // The alarm window is matched by its Name, so repeated clicks bring the one open
            // instance to the front.
            bool found = false;
            foreach (Form form in Application.OpenForms)
            {
                if (form.Name == "frmAlertMain")
                {
                    form.Visible = true;
                    form.Activate();
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                frmAlertMain alertForm = new frmAlertMain();
                alertForm.Show();
            }
        }

        //通话管理
        private void btn_info_Click(object sender, EventArgs e)
        {
            // Call management needs the server, and it opens as a single named window showing the
            // server's page.
            string status = Get_Ping_IP(textBox_ServerIp.Text);
            if (status == "offline")
            {
                return;
            }
            bool found = false;
            foreach (Form form in Application.OpenForms)
            {
                if (form.Name == "show_history_chat_log")
                {
                    form.Visible = true;
                    form.Activate();
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                FormCompanyInfo logForm = new FormCompanyInfo();
                logForm.Name = "show_history_chat_log";
                logForm.Text = "信息通通话管理";
                logForm.Icon = Properties.Resources.volume_ico;
                string url = "http://" + Data.MISIP + "/mis/pc_desk/newmsgcontrol.asp?tokenusername=" + Data.UserName + "&tokenkey=" + Data.TokenKey("");
                logForm.webBrowser1.Navigate(url);
                logForm.Show();
            }
        }

        //锁定程序
        private void btn_lock_Click(object sender, EventArgs e)
        {
            // The flag is set before hiding, and because the loop covers every open form,
            // including this one, the tray icon is the only way back.
            Data.LockAPPFlag = "1";
            foreach (Form form in Application.OpenForms)
            {
                form.Visible = false;
            }
            this.WindowState = FormWindowState.Minimized;
        }

        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The time of the double-click is recorded in LastMouseDoubleClickTime, and any open
            // new-message popup is hidden first.
            LastMouseDoubleClickTime = DateTime.Now;
            foreach (Form form in Application.OpenForms)
            {
                if (form.Name == "FormNewMsg")
                {
                    form.Visible = false;
                    break;
                }
            }

            // While locked, the window is restored only after the unlock dialog returns OK and the
            // password check passes.
            if (Data.LockAPPFlag == "1")
            {
                bool found = false;
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Name == "FormUnlockWindow")
                    {
                        form.Visible = true;
                        form.Activate();
                        found = true;
                        break;
                    }
                }
                // An unlock window that is already open is brought forward instead of opening a
                // second one.
                if (found)
                {
                    return;
                }
                FormUnlockWindow unlockForm = new FormUnlockWindow();
                if (unlockForm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                int passed = 0;
                // When auto-login credentials are stored, the stored password is compared with the
                // SHA1 hash of the entered one; otherwise the entered text is compared with it
                // directly.
                if (Data.auto_login_username != "" && Data.auto_login_password != "")
                {
                    if (Data.SHA1_Hash(Data.LockAPPUnlockPassword) == Data.UserPassWord)
                    {
                        passed = 1;
                    }
                }
                else
                {
                    if (Data.LockAPPUnlockPassword == Data.UserPassWord)
                    {
                        passed = 1;
                    }
                }
                if (passed == 0)
                {
                    MessageBox.Show("密码错误，禁止打开本程序！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // Both lock flags are cleared so that a manual lock and the automatic idle lock
                // are both lifted.
                Data.LockAPPFlag = "0";
                Data.MISNoActAutoLocked = "0";
                // Every hidden form is shown again, then meeting and chat windows are also
                // activated so they come to the front.
                foreach (Form form in Application.OpenForms)
                {
                    if (!form.Visible)
                    {
                        form.Visible = true;
                    }
                }
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Name == "FormMeeting")
                    {
                        form.Visible = true;
                        form.Activate();
                        form.Show();
                    }
                }
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Name == "FormCommunicate")
                    {
                        form.Visible = true;
                        form.Activate();
                        form.Show();
                    }
                }
            }

            // Restores the main window and shows the normal tray icon. TopMost is set and then
            // cleared so the window comes above others without staying on top.
            if (this.WindowState != FormWindowState.Normal)
            {
                this.WindowState = FormWindowState.Normal;
            }
            Notifytimer.Stop();
            notifyIcon.Icon = Properties.Resources.cs_ico;
            this.TopMost = true;
            this.Visible = true;
            this.Focus();
            this.TopMost = false;

            //打开等待中的对话
            if (StaWaitUsers.Count != 0)
            {
                QXinUserUI waitUser = StaWaitUsers.Pop();
                waitUser.FormCommun = new FormCommunicate(QXin, waitUser, waitUser.InitMsgs.ToArray());
                waitUser.FormCommun.MsgServerCommand += new FormCommunicate.Form2Handle(SendString);
                string chatTag = "";
                // When the PC name holds '|' fields, the third one becomes the chat tag, so
                // "a|b|c" gives a form Tag of "Chat|c". Otherwise the tag is just "Chat|".
                if (waitUser.PCName.IndexOf("|") > -1)
                {
                    string[] pcParts = waitUser.PCName.Split(new char[] { '|' });
                    chatTag = pcParts[2];
                }
                waitUser.FormCommun.Tag = "Chat|" + chatTag;
                waitUser.FormCommun.Show();
                // The tray icon keeps the user whose chat was opened, and its blinking timer is
                // turned off.
                notifyIcon.Tag = waitUser;
                Notifytimer.Enabled = false;
                notifyIcon.Icon = Properties.Resources.cs_ico;
            }
        }

        /// <summary>
        /// The lock menu entry only forwards to the lock button handler.
        /// </summary>
        private void menu_lock_me_Click(object sender, EventArgs e)
        {
            btn_lock_Click(sender, e);
        }

        private void 进入开发模式ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Development mode sets DeskICOStatus to "3" and shows the status group in place of
            // both the desk page and the user tree.
            DeskICOStatus = "3";
            webBrowser_desk.Visible = false;
            groupBox_status.Visible = true;
            tvUsersList.Visible = false;
        }

        //检测服务器是否在线
        private string Get_Ping_IP(string IPAddress)
        {
            // Returns the string "online" or "offline", and callers compare against these
            // literals.
            string status = "offline";
            // Once no_ping_action_flag is 1, no ping is sent and the server is always reported
            // online.
            if (Data.no_ping_action_flag == 1)
            {
                status = "online";
            }
            else
            {
                Ping ping = new Ping();
                PingOptions options = new PingOptions();
                options.DontFragment = true;
                string data = "jalnevik is very good";
                byte[] buffer = Encoding.ASCII.GetBytes(data);
                // A single ping with a one-second timeout, sent without fragmentation and with the
                // ASCII bytes of the fixed text as payload.
                int timeout = 1000;
                // An empty address is never pinged and stays "offline".
                if (IPAddress != "")
                {
                    try
                    {
                        PingReply reply = ping.Send(IPAddress, timeout, buffer, options);
                        if (reply.Status == IPStatus.Success)
                        {
                            status = "online";
                            notifyIcon.Icon = Properties.Resources.cs_ico;
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception from Send sets the flag, so this call reports offline but
                        // every later call reports online without pinging.
                        Data.no_ping_action_flag = 1;
                    }
                }
                ping.Dispose();
                if (status == "offline")
                {
                    // The gray tray icon marks an unreachable server, and a later successful ping
                    // sets the normal icon again.
                    notifyIcon.Icon = Properties.Resources.cs_16_gray;
                }
            }
            return status;
        }
    }
}
