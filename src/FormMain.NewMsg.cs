/*
 * Performs the main window's periodic housekeeping. One timer tick reads flags and strings kept on
 * the static Data holder and acts on each pending request in turn: idle lock, trial expiry,
 * remote-desktop handshakes, a print-service watchdog, a server ping and session check, opening
 * chat or meeting windows, a socket heartbeat and the new-message refresh. Each request is cleared
 * as it is consumed so the next tick does not repeat it. Chat and meeting windows are found in
 * Application.OpenForms by name and a "Chat|user" or "Meeting|id" Tag, then reused or created,
 * with new ones wired to SendString through their MsgServerCommand event. A second timer blinks
 * the new-message tab until the four Data.NewMsg_* strings are empty. The remaining handlers open
 * single-instance helper windows and apply a chosen skin background, saving it in the local
 * database.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Management;
using System.Data.OleDb;
using System.Media;
using System.Web;
using Microsoft.Win32;
using WMPLib;
using AxWMPLib;
using UserStateMonitor;

namespace SYBELOR
{
    public partial class FormMain : BaseForm
    {
        /// <summary>
        /// The sections below run in order on every tick and are otherwise independent, except that
        /// any early return (offline server or failed user lookup) skips every section after it,
        /// including the heartbeat and the new-message refresh.
        /// </summary>
        private void timer_Send_Get_New_Msg_Tick(object sender, EventArgs e)
        {
            TimeSpan ts1;
            TimeSpan ts5;
            int i;
            string[] ss;
            string UserName;
            string IP;
            string sMeetingID;
            bool isFrmOpen;
            string[] ss2;
            string MsgAction;
            string TrueName;
            string PCName;
            string UserPCIP;
            string UserWMPFile;
            string MyIP;
            TimeSpan ts3;
            TimeSpan ts4;
            TimeSpan ts7;

            // verify_cpu_sn is set to 1 by the session check further down just before the process
            // is terminated, so any tick that still fires afterwards does nothing.
            if (verify_cpu_sn == 1)
            { 
            
            
            
            }
            else
            {
                // Idle lock fires once per idle period, because MISNoActAutoLocked is set to "1"
                // before locking and nothing in this method sets it back. Example: with
                // MISNoActAutoLockTime 10 and the last recorded activity 10.2 minutes ago, the
                // lock runs.
                if (Data.MISNoActAutoLockFlag == "1" && Data.MISNoActAutoLocked == "0")
                {
                    ts1 = DateTime.Now - Data.UserStateMonitorLastDoTime;
                    if (ts1.TotalMinutes >= Data.MISNoActAutoLockTime)
                    {
                        Data.MISNoActAutoLocked = "1";
                        // Style "app" locks through the lock button handler, and "pc" calls
                        // closeOrOpen, the same callback registered as the hotkey. Any other style
                        // marks the state as locked without doing anything.
                        if (Data.MISNoActAutoLockStyle == "app")
                        {
                            btn_lock_Click(sender, e);
                        }
                        if (Data.MISNoActAutoLockStyle == "pc")
                        {
                            closeOrOpen();
                        }
                    }
                }

                // free_user_title_flag alternates between 0 and 1 on successive ticks, so the
                // caption alternates between the trial label and the minutes-left label. The value
                // 2 ends the cycle after expiry.
                if (Data.free_user_flag == 1 && free_user_title_flag < 2)
                {
                    if (free_user_title_flag == 0)
                    {
                        free_user_title_flag = 1;
                        this.Text = "SYBELOR-免费体验版";
                    }
                    else
                    {
                        ts5 = DateTime.Now - Data.today_first_login_time;
                        // Expiry is measured from the first login of the day. Example: ts5 = 119.3
                        // shuts the program down, while ts5 = 45.6 is rounded by Convert.ToInt32
                        // to 46 and the caption shows 120 - 46 = 74 minutes left.
                        if (ts5.TotalMinutes >= 119)
                        {
                            free_user_title_flag = 2;
                            MessageBox.Show("您好，今日体验时间已到期，如需正式使用，请通知网管联系点晴公司，谢谢！", "系统通知", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // The offline line goes over the socket only when the realtime link is
                            // enabled. Send and close errors are ignored so that shutdown
                            // continues.
                            if (Data.NewMsgCloseJITAlert == "0")
                            {
                                try
                                {
                                    SendString("offline|" + Data.MyName + "|" + Data.UserName + "|" + DateTime.Now.ToString("yyyyMMddHHmmss") + "||");
                                    networkStream.Close();
                                    client.Close();
                                }
                                catch (Exception ex0)
                                { }
                            }

                            if (QXin != null)
                            {
                                QXin.SendOffLineMsg();
                                QXin.Dispose();
                            }
                            // The tray icon is hidden and the hotkey unregistered before the hard
                            // kill, because Kill skips normal form closing and disposal.
                            notifyIcon.Visible = false;
                            Hotkey.UnRegist(this.Handle, closeOrOpen);
                            Process.GetCurrentProcess().Kill();
                            Environment.Exit(0);
                        }
                        else
                        {
                            // Setting the flag back to 0 makes the next tick show the trial label
                            // again, which produces the alternation.
                            i = 120 - Convert.ToInt32(ts5.TotalMinutes);
                            free_user_title_flag = 0;
                            this.Text = "今日剩余体验时间：" + i.ToString() + "分钟";
                        }
                    }
                }

                // RequestRemoteDesk is a '|'-separated record with at least five fields: 0 is the
                // requester's IP, 2 the meeting id and 4 the user name. Both the string and
                // RequestRemoteDesk_flag are cleared, so each request is handled once.
                if (Data.RequestRemoteDesk != "" && RequestRemoteDesk_flag == 1)
                {
                    RequestRemoteDesk_flag = 0;

                    ss = Data.RequestRemoteDesk.Split('|');
                    UserName = ss[4];
                    IP = ss[0];
                    sMeetingID = ss[2];

                    Data.RequestRemoteDesk = "";

                    isFrmOpen = false;
                    // Only one AcceptRemoteDesk window is kept. An open one is brought forward and
                    // keeps its existing Tag, so the IP and meeting id of this new request are not
                    // passed to it.
                    foreach (Form frm in Application.OpenForms)
                    {
                        if (frm.Name == "AcceptRemoteDesk")
                        {
                            frm.Activate();
                            frm.Show();
                            isFrmOpen = true;
                            break;
                        }
                    }
                    if (!isFrmOpen)
                    {
                        AcceptRemoteDesk arDesk = new AcceptRemoteDesk(QXin);
                        // The new window's Tag carries the IP and meeting id joined by '|'.
                        arDesk.Tag = IP + "|" + sMeetingID;
                        arDesk.Text = UserName + " - 请求控制您的电脑";
                        arDesk.Show();
                    }
                
                }

                // This record uses the order name|IP|meetingId, which differs from
                // RequestRemoteDesk above. This block and the next both test and clear
                // AcceptRemoteDesk_flag, so one setting of the flag lets only the first block with
                // pending data run.
                if (Data.AcceptRemoteDesk != "" && AcceptRemoteDesk_flag == 1)
                { 
                    AcceptRemoteDesk_flag = 0;

                    ss = Data.AcceptRemoteDesk.Split('|');
                    Data.AcceptRemoteDesk = "";
                    UserName = ss[0];
                    IP = ss[1];
                    sMeetingID = ss[2];

                    isFrmOpen = false;
                    foreach (Form frm in Application.OpenForms)
                    {
                        if (frm.Name == "InviteMeControlDesk")
                        {
                            frm.Activate();
                            frm.Show();
                            isFrmOpen = true;
                            break;
                        }
                    }
                    if (!isFrmOpen)
                    {
                        InviteMeControlDesk frm = new InviteMeControlDesk(QXin);
                        frm.Tag = UserName + "|" + IP;
                        frm.Text = "邀请控制远程桌面 - " + UserName;
                        frm.Show();
                    }

                }


                // Handles the answer to this user's own remote-desktop request. It closes the
                // waiting window, found by a fragment of its title, then closes any viewer already
                // tied to the same IP, then opens a fresh VncSharpForm whose Tag is that IP.
                if (Data.RequestAcceptRemoteDeskStr != "" && AcceptRemoteDesk_flag == 1)
                {
                    AcceptRemoteDesk_flag = 0;

                    ss = Data.RequestAcceptRemoteDeskStr.Split('|');
                    Data.RequestAcceptRemoteDeskStr = "";
                    UserName = ss[0];
                    IP = ss[1];
                    sMeetingID = ss[2];

                    foreach (Form frm in Application.OpenForms)
                    {
                        if (frm.Text.IndexOf("请求远程桌面") > -1)
                        {
                            frm.Close();
                            break;
                        }
                    }

                    foreach (Form frm in Application.OpenForms)
                    {
                        if (frm.Name == "VncSharpForm")
                        {
                            // Viewers are matched by the IP kept in Tag, the same value assigned
                            // below when a viewer is created.
                            if (frm.Tag.ToString() == IP)
                            {
                                frm.Close();
                                break;
                            }
                        }
                    }
                    VncSharpForm frm2 = new VncSharpForm(QXin);
                    frm2.Tag = IP;
                    frm2.Text = "控制远程桌面 - " + UserName + "|" + IP;
                    frm2.Show();

                }

                // Status 4 is followed by a message saying the peer refused. The status is reset
                // to 0 first so the message appears once, and the pending request window is closed
                // before it.
                if (Data.RequestRemoteDeskStat == 4)
                {
                    Data.RequestRemoteDeskStat = 0;
                    foreach (Form frm in Application.OpenForms)
                    {
                        if (frm.Text.IndexOf("请求远程桌面") > -1)
                        {
                            frm.Close();
                            break;
                        }
                    }
                    MessageBox.Show("对方已经拒绝了您的远程桌面连接请求！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

                
                }

                // The WinVNC process is ended only when an AcceptRemoteDesk window is open. If
                // none is found, the flag is still cleared and the process is left running.
                if (kill_vnc_close_flag == 1)
                {
                    kill_vnc_close_flag = 0;
                    foreach (Form frm in Application.OpenForms)
                    {
                        if (frm.Name == "AcceptRemoteDesk")
                        {
                            KillProcess("WinVNC");
                            frm.Close();
                            break;
                        }
                    }

                }





                // Focus check with a 15-second throttle: window_focused_flag is 1 only on a tick
                // where this window is active and at least 15 seconds have passed since the last
                // such tick. Otherwise both focus flags drop to 0, and clearing
                // window_focused_check_flag meets one of the conditions of the focus-triggered
                // refresh below.
                ts3 = DateTime.Now - LastWindowActiveTime;
                if (this.Handle == GetActiveWindow() && ts3.TotalSeconds >= 15)
                {
                    LastWindowActiveTime = DateTime.Now;
                    window_focused_flag = 1;
                }
                else
                {
                    window_focused_flag = 0;
                    window_focused_check_flag = 0;
                }
                
                // Print-service watchdog, run at most once per minute. A running CLodopPrint32
                // process resets the miss count. A missing one triggers a start attempt with the
                // "setup" argument and adds a miss. On the third consecutive miss (3 > 2) the user
                // gets instructions and a help page, and counting starts again.
                if (Data.lodop_service_flag == 1)
                {
                    ts4 = DateTime.Now - LastLodopCheckTime;
                    if (ts4.TotalMinutes >= 1)
                    { 
                        LastLodopCheckTime = DateTime.Now;
                        i = 0;
                        foreach (Process p in Process.GetProcesses())
                        {
                            if (p.ProcessName == "CLodopPrint32")
                            {
                                i = 1;
                                LodopCheckErrorTimes = 0;
                                break;
                            }
                        }
                        if (i == 0)
                        {
                            LodopCheckErrorTimes += 1;
                            try
                            {
                                // Start errors are ignored, so the miss counter alone decides when
                                // to warn.
                                Process.Start(Data.lodop_service_site, "setup");
                            }
                            catch (Exception e1)
                            { 
                            
                            }
                            
                        }
                        if (LodopCheckErrorTimes > 2)
                        {
                            LodopCheckErrorTimes = 0;
                            MessageBox.Show("无法自动打开Lodop服务程序，请检查Lodop程序是否被安全软件拦截了，或直接在Windows系统找到：开始-》C-Lodop(HTML-WEB-PRINT)-》C-Lodop Setup，手工开启服务试试。",
                                "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            try
                            {
                                Process.Start("http://www.support.example/mis/bbs/showbbs.asp?id=12137");
                            }
                            catch (Exception e1)
                            {

                            }
                        }
                    }
                }




                // The status is reset on every tick, so the ping below always runs when this
                // branch is taken. Later sections ping only if the status is still "offline", and
                // an "offline" result returns from the whole tick.
                MIS_server_status = "offline";
                ts7 = DateTime.Now - LastOnlineuserUpdateTime;
                // The refresh runs when this window is active and a minute has passed since the
                // last refresh, or when update_window_tab_flag asks for it. The flag is cleared
                // before the ping, so an offline server consumes the request.
                if ((this.Handle == GetActiveWindow() && ts7.TotalMinutes >= 1) || Data.update_window_tab_flag == 1)
                {  
                    Data.update_window_tab_flag = 0;
                    if (MIS_server_status == "offline")
                    {
                        MIS_server_status = Get_Ping_IP(textBox_ServerIp.Text.ToString());
                    }
                    if (MIS_server_status == "offline")
                    {
                        return;
                    }

                    // The timestamp moves only after a successful ping, so an unreachable server
                    // is tried again on the next active tick.
                    LastOnlineuserUpdateTime = DateTime.Now;
                    string strURL_http = "";
                    string strData_http = "";
                    string strResult_http = "";
                    // With auto-login credentials the stored password is sent as it is; otherwise
                    // its SHA1_Hash is sent.
                    if (Data.auto_login_username != "" && Data.auto_login_password != "")
                    {
                        strURL_http = "http://" + Data.MISIP + "/mis/pc_desk/get_user_cpu_sn.aspx?password=" + Data.UserPassWord
                                                    + "&username=" + Data.UserName;

                    }
                    else
                    {
                        strURL_http = "http://" + Data.MISIP + "/mis/pc_desk/get_user_cpu_sn.aspx?password=" + Data.SHA1_Hash(Data.UserPassWord)
                                                    + "&username=" + Data.UserName;
                    }
                    try
                    {
                        // Appending "CS" lets an empty reply be recognised: it becomes exactly
                        // "CS" and passes. Any other reply, with spaces removed, must contain this
                        // machine's CPUSerialNumber. If it does not, verify_cpu_sn is set, the
                        // user is told of the forced logout, a help page opens and the process
                        // ends. HTTP errors are swallowed, so a failed request never logs the user
                        // out.
                        strResult_http = Data.HttpGet(strURL_http, strData_http) + "CS";
                        strResult_http = strResult_http.Replace(" ", "");

                        if (strResult_http.IndexOf(Data.CPUSerialNumber) < 0 && strResult_http != "CS")
                        {
                            verify_cpu_sn = 1;
                            MessageBox.Show("出现本提示原因可能如下：\n\n1、您的账号在其他地方登录，本程序不允许同时多地点登录；\n\n2、MIS服务器未安装配置.NET4.0以上环境，请联系管理员。\n\n您当前登录将被强制下线。",
                                                  "多地点登录提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            try
                            {
                                Process.Start("http://www.support.example/mis/bbs/showbbs.asp?id=12725");
                            }
                            catch (Exception e1)
                            {
                                MessageBox.Show("打开浏览器错误：" + e1.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                            if (QXin != null)
                            {
                                QXin.SendOffLineMsg();
                                QXin.Dispose();
                            }
                            notifyIcon.Visible = false;
                            try
                            {
                                Hotkey.UnRegist(this.Handle, closeOrOpen);
                            }
                            catch (Exception e1)
                            {
                            }
                            Process.GetCurrentProcess().Kill();
                            Environment.Exit(0);
                        }
                    }
                    catch (Exception ex)
                    {
                    }


                    // Only the browser on the visible tab is reloaded, and each URL carries the
                    // user name and Data.TokenKey("").
                    if (tabControl1.SelectedTab.Text == "群会议")
                    {
                        string listURL = "http://" + Data.MISIP + "/mis/pc_desk/csharp_onlinemeeting_list.asp?" + "tokenusername=" + Data.UserName + "&tokenkey=" + Data.TokenKey("");
                        webBrowser_meeting_list.Navigate(listURL);
                    }

                    if (tabControl1.SelectedTab.Text == "桌面")
                    {
                        // DeskICOStatus selects the desk list: any value other than "1" or "2"
                        // loads the full list, "1" adds show_online=1, and "2" leaves the page as
                        // it is.
                        if (DeskICOStatus!="1" && DeskICOStatus!="2")
                        {
                            string listURL = "http://" + Data.MISIP + "/mis/pc_desk/csharp_onlineuser_list.asp?" + "tokenusername=" + Data.UserName + "&tokenkey=" + Data.TokenKey("");
                            webBrowser_desk.Navigate(listURL);
                        }


                        if (DeskICOStatus == "1")
                        {
                            string listURL = "http://" + Data.MISIP + "/mis/pc_desk/csharp_onlineuser_list.asp?" + "show_online=1"
                                    + "&tokenusername=" + Data.UserName + "&tokenkey=" + Data.TokenKey("");
                            webBrowser_desk.Navigate(listURL);
                        }
                    }

                    
                    if (tabControl1.SelectedTab.Text == "新消息")
                    {
                        string listURL = "http://" + Data.MISIP + "/mis/pc_desk/csharpnewmsgcontrol.asp?" + "tokenusername=" + Data.UserName + "&tokenkey=" + Data.TokenKey("");
                        webBrowser_new_msg.Navigate(listURL);
                    }

                }


                #region //强制刷新程序界面
                // Consumed once: the flag is cleared before the refresh handler runs with a null
                // sender and null args.
                if (Data.FormMainRefreshFlag == 1)
                {
                    Data.FormMainRefreshFlag = 0;
                    btn_refresh_Click(null, null);
                }
                #endregion



                #region //发送即时通消息
                // Opens chat windows for queued recipients. These come from SendMsgToUser
                // (explicit requests) and, when auto-pop or chat alerts are on, from
                // NewMsgReceiveUserName, where the value "," means no one. Nothing happens while
                // LockAPPFlag is not "0".
                if ((Data.SendMsgToUser != "" || ((Data.NewMsgAutoAlertWindow == "1" || Data.NewMsg_Chat_Alert == "1") && Data.NewMsgReceiveUserName != ",")) && Data.LockAPPFlag == "0")
                {

                    if (MIS_server_status == "offline")
                    {
                        MIS_server_status = Get_Ping_IP(textBox_ServerIp.Text);
                    }
                    if (MIS_server_status == "offline")
                    {
                        return;
                    }


                    string sSendTo = Data.SendMsgToUser;
                    if ((Data.NewMsgAutoAlertWindow == "1" || Data.NewMsg_Chat_Alert == "1") && Data.NewMsgReceiveUserName != ",")
                    {
                        // Plain concatenation works because both lists are comma-delimited. Empty
                        // entries from extra commas are skipped in the loop. Example: "a," + ",b,"
                        // gives "a,,b,", which splits into a, "", b, "".
                        sSendTo = sSendTo + Data.NewMsgReceiveUserName;
                    }

                    string[] sToUser = sSendTo.Split(',');

                    // The queues are cleared before any window opens, so a lookup failure that
                    // returns early drops the remaining names instead of keeping them for the next
                    // tick.
                    Data.SendMsgToUser = "";
                    Data.NewMsg_Chat_Alert = "0";
                    Data.NewMsg_Chat = "";

                    foreach (string iSendTo in sToUser)
                    {
                        UserName = iSendTo;
                        // Appending "CS" and comparing with "CS" tests whether the entry is empty.
                        if (UserName + "CS" != "CS")
                        {
                            #region //先从服务器上下载该用户的信息
                            string strURL_http = "";
                            string strData_http = "";
                            string strResult_http = "";
                            // The reply is URL-decoded as UTF-8 and split on '|'. Field 0 is the
                            // action, 1 the display name, 3 the PC name, 4 the PC address and 5
                            // the WMP file. A reply without '|' is ignored for that name, and only
                            // the action "sendmsg" opens a window.
                            strURL_http = "http://" + Data.MISIP + "/mis/pc_desk/get_username_sendmsginf.aspx?username=" + UserName;
                            try
                            {
                                strResult_http = Data.HttpGet(strURL_http, strData_http);
                                strResult_http = HttpUtility.UrlDecode(strResult_http, Encoding.UTF8);
                            }
                            catch (Exception ex)
                            {
                                // A request failure shows the error and returns from the whole
                                // tick, skipping the group, heartbeat and count sections.
                                MessageBox.Show("会话窗口打开错误：" + ex.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            if (strResult_http.IndexOf("|") > -1)
                            {
                                ss2 = strResult_http.Split('|');

                                MsgAction = ss2[0];
                                TrueName = ss2[1];
                                PCName = ss2[3];
                                UserPCIP = ss2[4];
                                UserWMPFile = ss2[5];
                                MyIP = "127.0.0.1";

                                #endregion

                                // msgInfo packs the address, WMP file, user name and PC name with
                                // '|' and is passed as SendToMsgUser's temp_pcname. MyIP is always
                                // loopback here and is passed as temp_ip.
                                string msgInfo = UserPCIP + "|" + UserWMPFile + "|" + UserName + "|" + PCName;
                                if (MsgAction == "sendmsg")
                                {
                                    //消息发送窗口
                                    SendToMsgUser(UserName, TrueName, msgInfo, MyIP, 1);
                                }
                            }
                        }
                    }

                  

                }
                #endregion //结束发送即时通消息

                #region //发送群组会话消息
                // Mirrors the chat section for group meetings. SendMeetingToID, plus
                // NewMeetingReceiveID when auto-pop or meeting alerts are on, form a comma list of
                // meeting ids. Each non-empty id opens or flashes its window through
                // SendToMeetingId with an empty name, so the title falls back to the default.
                if ((Data.SendMeetingToID != "" || (Data.NewMeetingReceiveID != "," && (Data.NewMsgAutoAlertWindow == "1" || Data.NewMsg_meeting_Alert == "1"))) && Data.LockAPPFlag == "0")
                {
                    if (MIS_server_status == "offline")
                    {
                        MIS_server_status = Get_Ping_IP(textBox_ServerIp.Text);
                    }
                    if (MIS_server_status == "offline")
                    {
                        return;
                    }
                    string sSendTo = Data.SendMeetingToID;
                    if ((Data.NewMeetingReceiveID != "," && (Data.NewMsgAutoAlertWindow == "1" || Data.NewMsg_meeting_Alert == "1")))
                    {
                        sSendTo = sSendTo + Data.NewMeetingReceiveID;
                    }

                    string[] sToUser = sSendTo.Split(',');

                    Data.SendMeetingToID = "";
                    Data.NewMsg_meeting_Alert = "0";
                    Data.NewMsg_meeting = "";
                    foreach (string iSendTo in sToUser)
                    {
                        sMeetingID = iSendTo;
                        if (sMeetingID + "CS" != "CS")
                        {
                            SendToMeetingId(sMeetingID, "",1);
                        }
                    }

                 
                }
                #endregion //结束发送群组会话消息

                #region //实时发送心跳包过去
                // Heartbeat over the socket, run only while the realtime link is on, and each
                // action needs both the server IP and port fields filled. Example: last report 9 s
                // ago and last receive 20 s ago sends "online". Last receive 70 s ago and last
                // connect 65 s ago reruns the listen handler to reconnect.
                if (Data.NewMsgCloseJITAlert == "0")
                {
                    if (MIS_server_status == "offline")
                    {
                        MIS_server_status = Get_Ping_IP(textBox_ServerIp.Text);
                    }
                    if (MIS_server_status == "offline")
                    {
                        return;
                    }
                    TimeSpan ts2 = DateTime.Now - Data.LastReportOnlineTime;
                    ts3 = DateTime.Now - Data.LastRecieveOnlineTime;
                    ts4 = DateTime.Now - Data.LastCreateConnectTime;
                    if (ts2.TotalSeconds > 8 && ts3.TotalSeconds < 35 && textBox_ServerIp.Text != "" && textBox_IpAdress_Port.Text != "")
                    {
                        // Same line shape as the offline notice: kind, machine name, user name,
                        // timestamp, then two empty fields.
                        SendString("online|" + Data.MyName + "|" + Data.UserName + "|" + DateTime.Now.ToString("yyyyMMddHHmmss") + "||");
                        Data.LastReportOnlineTime = DateTime.Now;
                    }
                    
                    #region //程序出现异常，无法向服务器发送连接请求
                    if (ts3.TotalSeconds > 60 && ts4.TotalSeconds > 60 && textBox_ServerIp.Text != "" && textBox_IpAdress_Port.Text != "")
                    {
                        button_Start_Listen_Click(sender, e);
                    } 
                    #endregion
                }
                #endregion //结束实时发送心跳包过去

                #region //更新新消息数量
                // These fields are reset on every tick before deciding whether to start the count
                // refresh.
                sURL = ""; PCIP = ""; WMPFile = "";
                new_msg_flag = 0;
                TimeSpan ts6 = DateTime.Now - Data.timer_Get_New_Msg_Time;
                // Refresh triggers: the auto-alert interval (NewMsgAutoAlertIntervalTime minutes)
                // has passed while polling is idle ("0") or auto-alert is on; an hour has passed
                // while timer_Get_New_Msg_Flag is "1"; or the focus check above just fired while
                // idle. Example: an interval of 2 refreshes after 120 s.
                if (
                    ((Data.timer_Get_New_Msg_Flag == "0" || Data.NewMsgAutoAlertFlag == "1") && ts6.TotalSeconds > Data.NewMsgAutoAlertIntervalTime * 60) ||
                    (Data.timer_Get_New_Msg_Flag == "1" && ts6.TotalSeconds > 3600) ||
                    (window_focused_flag == 1 && Data.timer_Get_New_Msg_Flag == "0" && window_focused_check_flag == 0)
                   )
                {



                    // The fetch runs on a background thread so the UI thread is not blocked, and
                    // IsBackground lets the process exit without waiting for it. Each qualifying
                    // tick starts a new thread and overwrites the stored reference.
                    ThreSend = new Thread(new ThreadStart(this.SendMethod));
                    ThreSend.IsBackground = true;
                    ThreSend.Start();

                
                }
                // With auto-alert on, the polling flag is forced back to "0" on every tick, which
                // keeps the interval trigger active.
                if (Data.NewMsgAutoAlertFlag == "1")
                {
                    Data.timer_Get_New_Msg_Flag = "0";
                }
                #endregion //结束更新新消息数量

            }
        }

        private void listBox_Status_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void 音乐播放器MToolStripMenuItem_Click(object sender, EventArgs e)
        {
          
            btn_music_play_Click(sender, e);
        }

        /// <summary>
        /// Single-instance pattern used by several handlers here: scan Application.OpenForms for a
        /// form Name, show and activate it if found, otherwise create a new one.
        /// </summary>
        private void btn_music_play_Click(object sender, EventArgs e)
        {   
            bool isFrmOpen = false;
            foreach (Form frm in Application.OpenForms)
            {
                if (frm.Name == "FormSoundPlayList")
                {
                    frm.Visible = true;
                    frm.Activate();
                    isFrmOpen = true;
                    break;
                }
            }
            if (!isFrmOpen)
            {
                FormSoundPlayList playmusic = new FormSoundPlayList();
                playmusic.Show();
            }
        }

        private void menu_my_info_Click(object sender, EventArgs e)
        {
            pictureBox_user_head_Click(sender, e);
        }

        private void menu_msg_view_Click(object sender, EventArgs e)
        {
            btn_info_Click(sender, e);
        }



        /// <summary>
        /// The password page is a FormCompanyInfo hosting a browser. The Name "change_user_pw"
        /// assigned below is what the scan matches, so a second click reuses this window.
        /// </summary>
        private void menu_change_pw_Click(object sender, EventArgs e)
        {
            bool isFrmOpen = false;
            foreach (Form frm in Application.OpenForms)
            {
                if (frm.Name == "change_user_pw")
                {
                    frm.Visible = true;
                    frm.Activate();
                    isFrmOpen = true;
                    break;
                }
            }
            if (!isFrmOpen)
            {
                FormCompanyInfo frmc = new FormCompanyInfo();
                frmc.Name = "change_user_pw";
                frmc.Text = "用户密码更改";
                frmc.Width = 480;
                frmc.Height = 225;
                frmc.MaximizeBox = false;  // 使最大化按钮失效
                frmc.MinimizeBox = false;  // 使最小化按钮失效

                string sURL = "http://" + Data.MISIP + "/mis/system_setup/change_pwd.asp?"
                                        + "tokenusername=" + Data.UserName 
                                        + "&tokenkey=" + Data.TokenKey("");
                frmc.webBrowser1.Navigate(sURL);
                frmc.Show();
            }
        }

        private void MainMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
           
        }

        /// <summary>
        /// Skin picker. On OK, Data.Window_Background_Image picks the source and applies it to
        /// every open form: empty uses the built-in BackImage, "system|name" loads the resource
        /// named after the '|', and a value containing ':' is loaded as a file path. The value is
        /// then saved to the local table. A resource name that is not found gives null, which
        /// clears the background.
        /// </summary>
        private void FormMain_SysBottomClick(object sender, CCWin.SkinControl.SysButtonEventArgs e)
        {
            FormSkin skin = new FormSkin();
            DialogResult dr = skin.ShowDialog();
            if (dr == DialogResult.OK)
            {
                if (Data.Window_Background_Image == "")
                {
                    foreach (Form frm in Application.OpenForms)
                    {
                        frm.BackgroundImage = Properties.Resources.BackImage;
                    }
                }
                if (Data.Window_Background_Image.IndexOf("system|") > -1)
                {
                    string[] parts = Data.Window_Background_Image.Split('|');
                    foreach (Form frm in Application.OpenForms)
                    {
                        frm.BackgroundImage = Properties.Resources.ResourceManager.GetObject(parts[1]) as Image;
                    }
                }
                if (Data.Window_Background_Image.IndexOf(":") > -1)
                {
                    try
                    {
                        foreach (Form frm in Application.OpenForms)
                        {
                            // A new Bitmap is created from the path for each form. A load error
                            // stops the loop, leaving the forms already handled updated.
                            frm.BackgroundImage = new Bitmap(Data.Window_Background_Image);
                        }
                    }
                    catch (Exception ex)
                    { 
                    
                    }
                }

                try
                {
                    // Saves the value in all_around_value row 100031 through the shared conn.
                    // Errors are ignored, and the finally block always closes the connection.
                    conn.Open();
                    string sql = "update all_around_value set text_1=? where inner_id=100031";
                    OleDbCommand cmd = new OleDbCommand(sql, conn);
                    cmd.Parameters.AddWithValue("@text_1", Data.Window_Background_Image);
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                { }
                finally {
                    conn.Close();
                }
  

            }
        }

        /// <summary>
        /// temp_username holds a meeting id here. from_flag 1 marks an incoming message: an open
        /// window only flashes, and a new one goes through a hide/show cycle. Other values bring
        /// the window forward.
        /// </summary>
        private void SendToMeetingId(string temp_username, string temp_name, int from_flag)
        {
            // Pings on every call, independent of the tick's cached status; an offline server
            // opens nothing.
            string MIS_status = Get_Ping_IP(textBox_ServerIp.Text);
            if (MIS_status != "offline")
            {
                string sTag = "Meeting|" + temp_username;
                if (temp_name == "")
                {
                    temp_name = "群会议";
                }

                bool isFrmOpen = false;
                foreach (Form frm in Application.OpenForms)
                {
                    // Windows are matched by a Name containing "FormMeeting" and a Tag containing
                    // "Meeting|" plus the id.
                    if (frm.Name.IndexOf("FormMeeting") > -1)
                    {
                        if (frm.Tag.ToString().IndexOf(sTag) > -1)
                        {
                            isFrmOpen = true;
                            if (from_flag == 1)
                            {
                                ((FormMeeting)frm).flash_window_start("");
                            }
                            else
                            {
                                frm.Visible = true;
                                frm.Activate();
                                frm.Show();
                            }
                            break;
                        }
                    }
                }

                if (!isFrmOpen)
                {
                    FormMeeting frmMeeting = new FormMeeting(QXin);
                    frmMeeting.Text = temp_name;
                    frmMeeting.Tag = sTag;
                    frmMeeting.Visible = true;
                    frmMeeting.ShowInTaskbar = true;
                    frmMeeting.Show();
                    if (from_flag == 1)
                    {
                        frmMeeting.Visible = false;
                        frmMeeting.Hide();
                        frmMeeting.Visible = true;
                        frmMeeting.Show();
                    }
                    frmMeeting.Activate();
                    frmMeeting.Focus();
                    // New windows send their server commands through this form's SendString.
                    frmMeeting.MsgServerCommand += new FormMeeting.Form2Handle(SendString);
                }
            }
        }

        /// <summary>
        /// Opens or flashes the chat window tagged "Chat|user", with from_flag meaning the same as
        /// in SendToMeetingId. A new window is bound to the contact's QXinUserUI from the user tree
        /// when its PCName contains "|user|". Otherwise a new QXinUserUI is built from temp_name,
        /// temp_pcname and temp_ip.
        /// </summary>
        private void SendToMsgUser(string temp_username, string temp_name, string temp_pcname, string temp_ip, int from_flag)
        {
            string MIS_status = Get_Ping_IP(textBox_ServerIp.Text);
            if (MIS_status != "offline")
            {
                string sTag = "Chat|" + temp_username;

                bool isFrmOpen = false;
                foreach (Form frm in Application.OpenForms)
                {
                    if (frm.Name.IndexOf("FormCommunicate") > -1)
                    {
                        if (frm.Tag.ToString().IndexOf(sTag) > -1)
                        {
                            isFrmOpen = true;
                            if (from_flag == 1)
                            {
                                ((FormCommunicate)frm).flash_window_start("");
                            }
                            else
                            {
                                frm.Visible = true;
                                frm.Activate();
                                frm.Show();
                            }
                            break;
                        }
                    }
                }

                if (!isFrmOpen)
                {
                    int userFound = 0;
                    // The loop continues after a match, so each node whose PCName matches gets its
                    // own window.
                    foreach (TreeNode node in tvUsersList.Nodes[0].Nodes)
                    {
                        QXinUserUI userUI = (QXinUserUI)node.Tag;
                        if (userUI.PCName.IndexOf("|" + temp_username + "|") > -1)
                        {
                            userFound = 1;
                            userUI.FormCommun = new FormCommunicate(QXin, userUI);
                            userUI.FormCommun.Tag = sTag;
                            userUI.FormCommun.Visible = true;
                            userUI.FormCommun.ShowInTaskbar = true;
                            userUI.FormCommun.Show();
                            if (from_flag == 1)
                            {
                                userUI.FormCommun.Visible = false;
                                userUI.FormCommun.Hide();
                                userUI.FormCommun.Visible = true;
                                userUI.FormCommun.Show();
                            }
                            userUI.FormCommun.Activate();
                            userUI.FormCommun.Focus();
                            userUI.FormCommun.MsgServerCommand += new FormCommunicate.Form2Handle(SendString);
                        }
                    }

                    if (userFound == 0)
                    {
                        // P2PUserListArray holds ';'-separated "name,pcname,ip,..." entries. The
                        // first entry containing "name,pcname," supplies field 2 as the IP. The
                        // outer test requires a ';' before the name, so only an entry preceded by
                        // ';' passes it.
                        if (Data.P2PUserListArray.IndexOf(";" + temp_name + "," + temp_pcname + ",") > -1)
                        {
                            string[] p2pUsers = Data.P2PUserListArray.Split(';');
                            foreach (string p2pUser in p2pUsers)
                            {
                                if (p2pUser.IndexOf(temp_name + "," + temp_pcname + ",") > -1)
                                {
                                    string[] p2pFields = p2pUser.Split(',');
                                    temp_ip = p2pFields[2];
                                    break;
                                }
                            }
                        }

                        QXinUserUI newUserUI = new QXinUserUI(temp_name, temp_pcname, temp_ip);
                        newUserUI.FormCommun = new FormCommunicate(QXin, newUserUI);
                        newUserUI.FormCommun.Tag = sTag;
                        newUserUI.FormCommun.Visible = true;
                        newUserUI.FormCommun.ShowInTaskbar = true;
                        newUserUI.FormCommun.Show();
                        if (from_flag == 1)
                        {
                            newUserUI.FormCommun.Visible = false;
                            newUserUI.FormCommun.Hide();
                            newUserUI.FormCommun.Visible = true;
                            newUserUI.FormCommun.Show();
                        }
                        newUserUI.FormCommun.Activate();
                        newUserUI.FormCommun.Focus();
                        newUserUI.FormCommun.MsgServerCommand += new FormCommunicate.Form2Handle(SendString);
                    }
                }
            }
        }

        /// <summary>
        /// Blinks the new-message tab by switching ImageIndex between 3 and 5 on each tick through
        /// NewMsgshark. When all four pending strings are empty, it stops both timers, restores the
        /// tray icon and resets the email and notice counters and button texts to "0" in black.
        /// </summary>
        private void NewMsgTimer_Tick(object sender, EventArgs e)
        {
            if (verify_cpu_sn == 1)
            { 
            
            
            }
            else
            {
                if (Data.NewMsg_Chat == "" && Data.NewMsg_meeting == "" && Data.NewMsg_Email == "" && Data.NewMsg_Notice == "")
                {
                    Notifytimer.Stop();
                    notifyIcon.Icon = Properties.Resources.cs_ico;
                    NewMsgTimer.Stop();
                    this.tabPage3.ImageIndex = 3;
                    btn_new_email.Text = "0";
                    new_email_num = "0";
                    btn_new_email.ForeColor = Color.Black;
                    btn_newmsg.Text = "0";
                    new_notice_num = "0";
                    btn_newmsg.ForeColor = Color.Black;
                }
                else
                {
                    if (NewMsgshark == true)
                    {
                        this.tabPage3.ImageIndex = 3;
                        this.NewMsgshark = false;
                    }
                    else
                    {
                        this.tabPage3.ImageIndex = 5;
                        this.NewMsgshark = true;
                    }
                }

            }
            
        }


        //杀掉进程
        private void KillProcess(string processName)
        {
            // Each matching process is first asked to close its main window and is killed only
            // when CloseMainWindow returns false. Any error, such as a process that has already
            // exited, is ignored.
            try
            {
                Process[] myproc = Process.GetProcessesByName(processName);
                if (myproc.Length > 0)
                {
                    for (int i = 0; i < myproc.Length; i++)
                    {
                        if (!myproc[i].CloseMainWindow())
                        {
                            myproc[i].Kill();
                        }

                    }
                }
            }
            catch
            {
            }
        }

        private void btn_note_more_Click(object sender, EventArgs e)
        {
            // The menu is placed at the button's position inside the form plus the form's screen
            // position, moved 135 px left and 50 px up.
            Menu_more_tool.Show(this.Left + btn_note_more.Left - 135, this.Top + btn_note_more.Top - 50);
        }

    }
}
