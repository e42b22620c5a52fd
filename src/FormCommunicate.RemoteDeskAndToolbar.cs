/*
 * Handlers for a chat window with one contact. They search the message history in an embedded
 * browser, send remote-desktop requests or invitations to the contact, and manage
 * favourite-contact status through HTTP calls to the MIS server. They also toggle the
 * file-transfer panel layout and route links that would open new browser windows. The formatting
 * toolbar injects script calls into the compose browser; the font combos only act once
 * btn_font_Click has set msg_input_flag to 1. Both remote-desktop handlers call update_IP before
 * reading UserSendTo and sending to IPSendTo. The invite path chains MakePassword, EncryptVNC and
 * HexStringToByteArray into a registry write, then launches WinVNC.exe, then sends the plain
 * password to the contact.
 */
using System;
using System.Net;
using System.Drawing;
using System.Text;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using SYBELOR.Properties;

namespace SYBELOR
{
    public partial class FormCommunicate : BaseForm
    {
        // 在聊天记录中搜索
        private void btn_search_msg_Click(object sender, EventArgs e)
        {
            // An empty box sends nothing. The search text is URL-encoded; the user names go into the
            // URL as they are.
            if (txt_search_msg.Text.ToString() != "")
            {
                // 显示聊天记录
                webBrowser_msg_history.Navigate("http://" + Data.MISIP + "/mis/pc_desk/csharp_msgcontrol.asp?pc=yes&lookfor=yes&msg_sort=私人对话&contact_user=" + txt_sendto_username.Text.ToString() + "&username=" + Data.UserName + "&TokenKey=" + Data.TokenKey("") + "&sql_content=" + Data.UrlEncode(txt_search_msg.Text.ToString()));
            }
        }
        // 发送远程协助请求
        private void btn_remote_help_Click(object sender, EventArgs e)
        {
            // The menu's screen position is the form's Left/Top plus the button's Left/Bottom
            // inside the form, raised by 5 pixels, so it opens near the remote-help button.
            Menu_remote_help.Show(this.Left + btn_remote_help.Left, this.Top + btn_remote_help.Bottom - 5);
        }
        private void 设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SystemSettingForm frmSys = new SystemSettingForm();
            // Opens the settings dialog modally on the eighth tab (index 7), so the dialog needs
            // at least eight tab pages or this indexer throws.
            frmSys.tabControl1.SelectedTab = frmSys.tabControl1.TabPages[7];
            frmSys.ShowDialog();
        }
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // 请求远程桌面控制
            if (txt_sendto_username.Text.ToString() == Data.UserName)
            {
                // A request to one's own user name is refused before any IP refresh or network
                // message takes place.
                MessageBox.Show("您无法连接到自己的远程桌面！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // 先更新用户的IP地址
            update_IP("");
            // 先定义一个标志为否
            int f = 0;
            // 对方IP地址不是本机回环地址时，发送请求连接的消息
            if (UserSendTo.IPAddress.ToString() != "127.0.0.1")
            {
                // A '|' in the contact's PCName is the only test for a usable peer; a loopback
                // address or a PCName without '|' leaves f at 0 and shows the warning below.
                if (UserSendTo.PCName.IndexOf("|") > -1)
                {
                    f = 1;
                    // Pipe-separated fields: command, own user name, target user name, department
                    // and display name joined with no separator, then an empty field. For example,
                    // users u1 and u2 give "RequestRemoteDesk|u1|u2|DeptName||".
                    string send_str = "RequestRemoteDesk|" + Data.UserName + "|" + txt_sendto_username.Text.ToString() + "|" + Data.UserDept + Data.MyName + "||";
                    QXin.SendMsg(send_str, IPSendTo);
                }
            }
            // 如果对方与自己不在同一局域网内
            if (f == 0)
            {
                MessageBox.Show("对方与您不在同一个局域网内或未使用本客户端，无法启用远程桌面功能！", "系统提示",
                             MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // 判断对话框是否已经打开
            bool isOpenForm = false;
            // Only one request window is kept: an open form whose Name is "FormRequestRemoteDesk"
            // is brought forward instead of a second one being created.
            foreach (Form Tempfrm in Application.OpenForms)
            {
                if (Tempfrm.Name.ToString() == "FormRequestRemoteDesk")
                {
                    Tempfrm.Activate();//把当前窗口提到最前面
                    Tempfrm.Show();
                    isOpenForm = true;
                    break;
                }
            }
            if (!isOpenForm)
            {
                FormRequestRemoteDesk frm = new FormRequestRemoteDesk();
                // Tag carries the target user name to the new request form; the caption carries
                // the contact's display name.
                frm.Tag = txt_sendto_username.Text.ToString();
                frm.Text = "请求远程桌面 - " + txt_sendto_name.Text.ToString();
                frm.Show();
            }
        }

        private void MenuInviteControl_Click(object sender, EventArgs e)
        {
            // 远程控制对方桌面
            if (txt_sendto_username.Text.ToString() == Data.UserName)
            {
                // Inviting oneself is refused before the registry is touched or WinVNC.exe is
                // started.
                MessageBox.Show("您无法邀请自己控制自己的远程桌面！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // 先更新用户的IP地址
            update_IP("");
            int f = 0;
            if (UserSendTo.IPAddress.ToString() != "127.0.0.1")
            {
                if (UserSendTo.PCName.IndexOf("|") > -1)
                {
                    // Everything in this block runs only for a LAN peer that passes the PCName
                    // test: password generation, registry setup, launching WinVNC.exe and sending
                    // the invitation.
                    f = 1;

                    // 产生8位字母数字密码
                    string cryptpassword = MakePassword(8);
                    //对密码进行DES加密
                    string strPass = EncryptVNC(cryptpassword).ToLower();

                    //注册表设置
                    RegistryKey reg_hkcu = Registry.CurrentUser;
                    // EncryptVNC returns 16 hex characters, which become 8 bytes here. The
                    // registry stores this binary form, while the contact receives the plain text.
                    byte[] vncbuffer = HexStringToByteArray(strPass);

                    RegistryKey new_Registry_reg;
                    try
                    {
                        // CreateSubKey is called for each level, parent first, so that the
                        // writable OpenSubKey on the WinVNC3 path below finds the key even on
                        // first use.
                        reg_hkcu.CreateSubKey("SOFTWARE\\ORL");
                        reg_hkcu.CreateSubKey("SOFTWARE\\ORL\\VNCHooks");
                        reg_hkcu.CreateSubKey("SOFTWARE\\ORL\\WinVNC3");
                        new_Registry_reg = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ORL\WinVNC3", true);
                        // The Password value is written as REG_BINARY from the 8 encrypted bytes.
                        // The DWORD settings after it are written on every invite and overwrite
                        // earlier values.
                        new_Registry_reg.SetValue("Password", vncbuffer, RegistryValueKind.Binary);
                        new_Registry_reg.SetValue("AutoPortSelect", 1, RegistryValueKind.DWord);
                        new_Registry_reg.SetValue("HTTPConnect", 0, RegistryValueKind.DWord);
                        new_Registry_reg.SetValue("IdleTimeout", 0, RegistryValueKind.DWord);
                        new_Registry_reg.SetValue("InputsEnabled", 1, RegistryValueKind.DWord);
                        new_Registry_reg.SetValue("LocalInputsDisabled", 0, RegistryValueKind.DWord);
                        new_Registry_reg.SetValue("LockSetting", 0, RegistryValueKind.DWord);
                        new_Registry_reg.SetValue("OnlyPollConsole", 1, RegistryValueKind.DWord);
                        new_Registry_reg.SetValue("OnlyPollOnEvent", 0, RegistryValueKind.DWord);
                        new_Registry_reg.SetValue("PollForeground", 1, RegistryValueKind.DWord);
                        new_Registry_reg.SetValue("PollFullScreen", 1, RegistryValueKind.DWord);
                        new_Registry_reg.SetValue("PollUnderCursor", 0, RegistryValueKind.DWord);
                        new_Registry_reg.SetValue("QuerySetting", 2, RegistryValueKind.DWord);
                        new_Registry_reg.SetValue("QueryTimeout", 10, RegistryValueKind.DWord);
                        new_Registry_reg.SetValue("RemoveWallpaper", 1, RegistryValueKind.DWord);
                        new_Registry_reg.SetValue("SocketConnect", 1, RegistryValueKind.DWord);
                    }
                    catch (Exception cge)
                    {
                        // A failure to create or write any registry key stops the invite here,
                        // before WinVNC.exe starts and before any message is sent.
                        MessageBox.Show("错误：" + cge.Message, "系统提示",
                                              MessageBoxButtons.OK,
                                              MessageBoxIcon.Error);
                        return;
                    }

                    // 运行WinVNC.exe
                    string winvnc_exe = Application.StartupPath + @"\winvnc\WinVNC.exe";
                    try
                    {
                        // Process.Start throws if the file cannot be started, for example when it
                        // is missing. The handler then returns without sending the invitation.
                        System.Diagnostics.Process.Start(winvnc_exe);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("远程桌面后台服务程序丢失，请重新安装SYBELOR！", "打开失败",
                                              MessageBoxButtons.OK,
                                              MessageBoxIcon.Error);
                        return;
                    }

                    
                    //设置连接密码
                    // InviteRemoteDesk|id（自己）|id（对方）|名称|密码|
                    string send_str = "InviteRemoteDesk|" + Data.UserName + "|" + txt_sendto_username.Text.ToString() + "|" + Data.UserDept + Data.MyName + "|" + cryptpassword + "|";
                    QXin.SendMsg(send_str, IPSendTo);
                }
            }
            // 如果对方与自己不在同一局域网内
            if (f == 0)
            {
                MessageBox.Show("对方与您不在同一个局域网内或未使用本客户端，无法启用远程桌面功能！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The flag is reset only after the invitation was sent; every failure path returns
            // above without touching it.
            Data.AlreadyControlDeskFlag = 0;

            bool isOpenForm = false;
            // A form whose Name is "InviteRemoteDesk" is reused if one is open, so repeated
            // invites keep a single status window.
            foreach (Form Tempfrm in Application.OpenForms)
            {
                if (Tempfrm.Name.ToString() == "InviteRemoteDesk")
                {
                    Tempfrm.Activate();//把当前窗口提到最前面
                    Tempfrm.Show();
                    isOpenForm = true;
                    break;
                }
            }
            if (!isOpenForm)
            {
                InviteRemoteDesk frm = new InviteRemoteDesk();
                frm.Tag = txt_sendto_username.Text.ToString();
                frm.Text = "邀请对方控制自己电脑 - " + txt_sendto_name.Text.ToString();
                frm.Show();
            }
        }

        // 结束进程
        private void KillProcess(string processName)
        {
            // The outer try covers GetProcessesByName; the inner try lets each process fail on its
            // own.
            try
            {
                System.Diagnostics.Process[] myproc = System.Diagnostics.Process.GetProcessesByName(processName);
                if (myproc.Length > 0)
                {
                    for (int i = 0; i < myproc.Length; i++)
                    {
                        // CloseMainWindow returns false when the process has no main window or
                        // cannot take the close message. Only then is the process killed. One that
                        // cannot be ended does not stop the others.
                        try
                        {
                            if (!myproc[i].CloseMainWindow())
                            {
                                myproc[i].Kill();
                            }
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }

        //生成随机字母加数字
        internal static string MakePassword(int pwdLength)
        {
            // Each character is drawn independently from a cryptographic generator. A length of 0
            // or less returns an empty string.
            string pwdchar = "";
            string allchar = "abcdefghijklmnopqrstuvwxyz0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            int iRandNum;

            using (System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                byte[] rndBytes = new byte[4];
                for (int i = 0; i < pwdLength; i++)
                {
                    rng.GetBytes(rndBytes);
                    // Four random bytes are read as an unsigned integer and reduced modulo 62. For
                    // example, 100 % 62 = 38, and allchar[38] is 'C' (indices 0–25 are lowercase,
                    // 26–35 digits, 36–61 uppercase).
                    iRandNum = (int)(BitConverter.ToUInt32(rndBytes, 0) % (uint)allchar.Length);
                    pwdchar += allchar[iRandNum];
                }
            }
            return pwdchar;
        }

        //给函数进行DES加密
        public static string EncryptVNC(string password)
        {
            // The input is forced to exactly 8 characters, one DES block, because padding is
            // disabled below and TransformBlock is given the whole array.
            if (password.Length > 8)
            {
                password = password.Substring(0, 8);
            }

            if (password.Length < 8)
            {
                // Short input is padded with NUL characters, so "abc" becomes "abc" followed by
                // five '\0'. DecryptVNC returns these NULs as part of its result.
                password = password.PadRight(8, '\0');
            }

            // Static key for the VNC password (placeholder)
            byte[] fixedKey = { 1, 2, 3, 4, 5, 6, 7, 8 };

            // ASCII encoding gives one byte per character; any non-ASCII character becomes '?'.
            // The byte array therefore stays 8 long.
            byte[] pwdBytes = new System.Text.ASCIIEncoding().GetBytes(password);
            byte[] outBytes = new byte[pwdBytes.Length];

            char[] conv = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8',
                                  '9', 'A', 'B', 'C', 'D', 'E', 'F' };
            byte[] key = new byte[8];

            // Reverse bits of the bytes in this array
            for (int i = 0; i < 8; i++)
            {
                // Each key byte has its bit order mirrored: bit 0 goes to bit 7, bit 1 to bit 6,
                // and so on. For example, 0x01 becomes 0x80 and 0x03 becomes 0xC0. DecryptVNC
                // repeats the same step so both sides use the same key.
                key[i] = (byte)(((fixedKey[i] & 0x01) << 7) | ((fixedKey[i] & 0x02) << 5) |
                                ((fixedKey[i] & 0x04) << 3) | ((fixedKey[i] & 0x08) << 1) |
                                ((fixedKey[i] & 0x10) >> 1) | ((fixedKey[i] & 0x20) >> 3) |
                                ((fixedKey[i] & 0x40) >> 5) | ((fixedKey[i] & 0x80) >> 7));
            }

            fixedKey = key;

            // ECB mode with no padding encrypts the single block on its own. The null IV passed to
            // CreateEncryptor is therefore not needed.
            System.Security.Cryptography.DES des = new System.Security.Cryptography.DESCryptoServiceProvider();
            des.Padding = System.Security.Cryptography.PaddingMode.None;
            des.Mode = System.Security.Cryptography.CipherMode.ECB;

            System.Security.Cryptography.ICryptoTransform desEncryptor = des.CreateEncryptor(fixedKey, null);

            // One 8-byte input block gives 8 output bytes in outBytes.
            desEncryptor.TransformBlock(pwdBytes, 0, pwdBytes.Length, outBytes, 0);

            string result = string.Empty;

            // Each byte becomes two uppercase hex digits, high nibble first: 0x3A gives "3A". The
            // result is 16 characters long.
            for (int i = 0; i < outBytes.Length; i++)
            {
                result += conv[outBytes[i] >> 4];
                result += conv[outBytes[i] & 0x0F];
            }

            // The hex text is returned lowercase. HexStringToByteArray and ToByteArray both accept
            // either case.
            return result.Trim().ToLower();
        }

        //解密VNC密码
        public static string DecryptVNC(string password)
        {

            // Anything shorter than 16 hex characters, one encrypted block, returns an empty
            // string without decrypting.
            if (password.Length < 16)
                return string.Empty;


            // Static key for the VNC password (placeholder)
            byte[] fixedKey = { 1, 2, 3, 4, 5, 6, 7, 8 };

            // The hex text is turned back into bytes, two characters per byte; 16 characters give
            // one 8-byte block.
            byte[] pwdBytes = ToByteArray(password);
            byte[] outBytes = new byte[pwdBytes.Length];

            byte[] key = new byte[8];

            // Reverse bits of the bytes in this array
            for (int i = 0; i < 8; i++)
            {
                // Same bit-mirroring of the key as in EncryptVNC. Decryption only undoes
                // EncryptVNC if both derive the identical key.
                key[i] = (byte)(((fixedKey[i] & 0x01) << 7) | ((fixedKey[i] & 0x02) << 5) |
                                ((fixedKey[i] & 0x04) << 3) | ((fixedKey[i] & 0x08) << 1) |
                                ((fixedKey[i] & 0x10) >> 1) | ((fixedKey[i] & 0x20) >> 3) |
                                ((fixedKey[i] & 0x40) >> 5) | ((fixedKey[i] & 0x80) >> 7));
            }

            fixedKey = key;

            System.Security.Cryptography.DES des = new System.Security.Cryptography.DESCryptoServiceProvider();
            des.Padding = System.Security.Cryptography.PaddingMode.None;
            des.Mode = System.Security.Cryptography.CipherMode.ECB;

            System.Security.Cryptography.ICryptoTransform desDecryptor = des.CreateDecryptor(fixedKey, null);

            desDecryptor.TransformBlock(pwdBytes, 0, pwdBytes.Length, outBytes, 0);

            // The decrypted bytes are read as ASCII with no trimming, so NUL padding added by
            // EncryptVNC stays at the end of the returned string.
            return System.Text.Encoding.ASCII.GetString(outBytes);

        }

        //把16进制密码转成Byet数组
        public static byte[] ToByteArray(string HexString)
        {
            // Expects an even number of hex digits with no prefix. With an odd length, the last
            // Substring call runs past the end and throws; a non-hex pair makes Convert.ToByte
            // throw.
            int NumberChars = HexString.Length;

            byte[] bytes = new byte[NumberChars / 2];

            for (int i = 0; i < NumberChars; i += 2)

                bytes[i / 2] = Convert.ToByte(HexString.Substring(i, 2), 16);

            return bytes;

        }

        //把16进制字符串（可带0x前缀）转成Byte数组
        public static byte[] HexStringToByteArray(string hexString)
        {
            int startindex = 0;
            // A leading "0x" or "0X" is skipped. For example, "0x1aff" gives startindex 2 and the
            // two bytes 0x1A and 0xFF. The input needs at least two characters for this check to
            // index.
            if (hexString[0] == '0' && (hexString[1] == 'x' || hexString[1] == 'X'))
                startindex = 2;

            // The array is sized from the digits after the prefix, two digits per byte.
            byte[] byteArray = new byte[(hexString.Length - startindex) / 2];
            for (int i = startindex, j = hexString.Length; i < j; i += 2)
                byteArray[(i - startindex) / 2] = Convert.ToByte(hexString.Substring(i, 2), 16);
            return byteArray;
        }

        // 展开显示文件传输
        private void btn_show_more_file_Click(object sender, EventArgs e)
        {
            // The Visible state of btn_add_offline_file is the current layout mode. When it is
            // shown, the offline-file controls are hidden and the meeting file list moves to the
            // top of the panel.
            if (btn_add_offline_file.Visible)
            {
                btn_add_offline_file.Visible = false;
                lblState.Visible = false;
                progressBar_send_server_file.Visible = false;
                label_send_server_file.Visible = false;
                btn_send_server_file.Visible = false;
                btn_cancel_server_file.Visible = false;
                LV_offline_send_file.Visible = false;
                // In collapsed mode the list starts at 23 pixels and takes the panel height minus
                // 27, filling the space freed by the hidden controls.
                Label_meeting_file_list.Top = 4;
                btn_show_more_file.Top = 1;
                Panel_meeting_file_list.Top = 23;
                Panel_meeting_file_list.Height = panel_offline_send_file.Height - 27;
                btn_show_more_file.Image = SYBELOR.Properties.Resources.Minus;
            }
            else
            {
                btn_add_offline_file.Visible = true;
                lblState.Visible = true;
                // The progress bar stays hidden in both modes; this toggle never shows it.
                progressBar_send_server_file.Visible = false;
                label_send_server_file.Visible = true;
                btn_send_server_file.Visible = true;
                btn_cancel_server_file.Visible = true;
                LV_offline_send_file.Visible = true;
                // In expanded mode the list moves down to 162 pixels, below the offline-file list,
                // and its height shrinks by 166 to match.
                Label_meeting_file_list.Top = 143;
                btn_show_more_file.Top = 140;
                Panel_meeting_file_list.Top = 162;
                Panel_meeting_file_list.Height = panel_offline_send_file.Height - 166;
                btn_show_more_file.Image = SYBELOR.Properties.Resources.Minus_up;
            }
        }

        // 在浏览器类中控制新连接打开方式
        private void webBrowser_show_msg_NewWindow(object sender, CancelEventArgs e)
        {
            // The link's address is read from the browser's StatusText instead of the event
            // arguments.
            string sUrl = ((WebBrowser)sender).StatusText;

            // This is true only when sUrl is null or empty, since null + "CS" is also "CS". Such a
            // new window is cancelled with no further action.
            if (sUrl + "CS" == "CS")
            {
                e.Cancel = true;
                return;
            }
            // The extension test uses the last three characters, lowercased. Matching is by
            // substring in the comma lists, so "photo.jpeg" gives "peg", which is found inside
            // "jpeg", and "page.aspx" gives "spx", found inside "aspx".
            string theext = Data.Right(sUrl, 3).ToLower();

            string pic_ext = @"png,jpg,jpeg,bmp,gif,wmf";// 图片类型文件
            string html_ext = @"htm,html,asp,jsp,php,aspx";// 网页类型文件

            if (pic_ext.IndexOf(theext) > -1)
            {
                // The picture's address is stored in Data.WebDownlaodURL before the viewer opens.
                Data.WebDownlaodURL = sUrl;
                // 图片类型
                FormCompanyInfo frmPic = new FormCompanyInfo();
                frmPic.Name = "SYBELOR";
                frmPic.Text = "SYBELOR - 图片查看";
                frmPic.Icon = SYBELOR.Properties.Resources.company_report;
                // Pictures are shown through a server page that receives the image link
                // URL-encoded, not by loading the image directly.
                string showUrl = "http://" + Data.MISIP + "/mis/pc_desk/picview.asp?pic_url=" + Data.UrlEncode(sUrl);
                frmPic.webBrowser1.ScrollBarsEnabled = true;// 允许滚动条
                frmPic.webBrowser1.Navigate(showUrl);
                frmPic.Width = 640;
                frmPic.Height = 480;
                frmPic.btn_save_pic.Visible = true;
                frmPic.Show();
                // The position is set after Show, centred in the primary screen's working area.
                // For example, a 1920×1040 area and a 640×480 form give (640, 280).
                frmPic.Location = new System.Drawing.Point((Screen.PrimaryScreen.WorkingArea.Width - frmPic.Width) / 2,
                                                      (Screen.PrimaryScreen.WorkingArea.Height - frmPic.Height) / 2);
            }
            else
            {
                
                // 网页类型
                if (Data.UploadFileExt.IndexOf(theext) > -1 && html_ext.IndexOf(theext) < 0)
                {
                    // 下载文件
                    Data.WebDownlaodURL = sUrl;
                    FormWebDownload f_download = new FormWebDownload();
                    f_download.Show();
                }
                else
                {
                    // 打开网页
                    FormCompanyInfo frmPic = new FormCompanyInfo();
                    frmPic.Name = "SYBELOR";
                    frmPic.Text = "SYBELOR";
                    frmPic.Icon = SYBELOR.Properties.Resources.cs_ico;
                    frmPic.Width = 640;
                    frmPic.Height = 480;
                    frmPic.Show();
                    frmPic.webBrowser1.ScrollBarsEnabled = true;// 允许滚动条
                    frmPic.webBrowser1.Navigate(sUrl);
                    frmPic.Location = new System.Drawing.Point((Screen.PrimaryScreen.WorkingArea.Width - frmPic.Width) / 2,
                                                          (Screen.PrimaryScreen.WorkingArea.Height - frmPic.Height) / 2);
                }
            }
            // Every new-window request is cancelled, including those handled above, so links never
            // open in the browser's own popup.
            e.Cancel = true;
        }

        // 查看个人资料
        private void 查看个人资料ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reuses the click handler of the contact's head picture.
            pictureBox_user_head_Click(sender, e);
        }
        // 在线QQ交谈
        private void 在线QQ交谈ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The contact's QQ number from txt_sendto_qq is inserted as it is into the chat link
            // and opened with the system's default handler.
            string url = "http://wpa.qq.com/msgrd?v=3&uin=" + txt_sendto_qq.Text.ToString() + "&site=qq&menu=yes";
            System.Diagnostics.Process.Start(url);
        }
        // 添加为常用联系人
        private void MenuItem_add_favorite_Click(object sender, EventArgs e)
        {
            string strReturn = "";
            // The server is told to add the contact as a favourite. Its plain-text reply decides
            // the outcome below.
            string url = "http://" + Data.MISIP + "/mis/pc_desk/save_msg_favorite.aspx?tokenusername=" + Data.UserName + "&hardware=" + Data.CPUSerialNumber + "&act_flag=add_favorite&act_username=" + txt_sendto_username.Text.ToString();
            try
            {
                strReturn = Data.HttpGet(url, "");
            }
            catch (Exception err1)
            {
                MessageBox.Show("操作错误：" + err1.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // "save_error", "already_exist" and "over_users_limited" are the only replies treated
            // as failures; any other text counts as success.
            if (strReturn == "save_error")
            {
                MessageBox.Show("操作错误：保存失败。", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (strReturn == "already_exist")
            {
                MessageBox.Show("操作失败：对方已经存在于您的常用联系人中。", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Even though adding failed, the contact is already a favourite on the server, so
                // the menu items are switched to match.
                MenuItem_add_favorite.Enabled = false;
                MenuItem_clear_favorite.Enabled = true;
            }
            else if (strReturn == "over_users_limited")
            {
                MessageBox.Show("操作失败：您的常用联系人数量已经到达最大值50人，无法加入。", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MenuItem_add_favorite.Enabled = false;
                MenuItem_clear_favorite.Enabled = true;
                MessageBox.Show("操作成功。", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        // 从常用联系人中清除
        private void MenuItem_clear_favorite_Click(object sender, EventArgs e)
        {
            string strReturn = "";
            // The same server page with act_flag del_favorite removes the contact from favourites.
            string url = "http://" + Data.MISIP + "/mis/pc_desk/save_msg_favorite.aspx?tokenusername=" + Data.UserName + "&hardware=" + Data.CPUSerialNumber + "&act_flag=del_favorite&act_username=" + txt_sendto_username.Text.ToString();
            try
            {
                strReturn = Data.HttpGet(url, "");
            }
            catch (Exception err1)
            {
                MessageBox.Show("操作错误：" + err1.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Here only "save_error" counts as failure; any other reply flips the menu items back
            // to allow adding.
            if (strReturn == "save_error")
            {
                MessageBox.Show("操作错误：保存失败。", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MenuItem_add_favorite.Enabled = true;
                MenuItem_clear_favorite.Enabled = false;
                MessageBox.Show("操作成功。", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        // 打开默认文件接收目录
        private void 打开默认接收目录ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Explorer is started with the auto-save path as its argument; a start failure is
                // reported but not retried.
                System.Diagnostics.Process.Start("explorer.exe", Data.ChatWindowAutoSavePath);
            }
            catch (Exception err1)
            {
                MessageBox.Show("无法打开窗口，错误" + err1.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // 快捷工具条显示选项
        private void btn_font_Click(object sender, EventArgs e)
        {
            // msg_input_flag is raised the first time the toolbar opens. The font-family and
            // font-size handlers do nothing until it is 1, so changes to those combos before that
            // are ignored.
            if (msg_input_flag == 0)
            {
                msg_input_flag = 1;
            }
            // Clicking the button again toggles the panel. When shown, it sits 32 pixels above the
            // button, aligned to its left edge.
            if (panel_font.Visible)
            {
                panel_font.Visible = false;
            }
            else
            {
                panel_font.Left = btn_font.Left;
                panel_font.Top = btn_font.Top - 32;
                panel_font.Visible = true;
            }
        }

        // 隐藏快捷工具条
        private void FormCommunicate_Click(object sender, EventArgs e)
        {
            // A click on the form's own surface closes the formatting panel.
            panel_font.Visible = false;
        }

        // 加粗
        private void btn_font_bold_Click(object sender, EventArgs e)
        {
            // Formatting is applied by appending a script element whose text calls FormatText in
            // the compose page. This depends on the loaded page defining that function.
            HtmlElement sHead = webBrowser_send_msg.Document.CreateElement("script");
            sHead.SetAttribute("type", "text/javascript");
            sHead.SetAttribute("text", "FormatText('bold','');");
            webBrowser_send_msg.Document.Body.AppendChild(sHead);
            panel_font.Visible = false;
        }
        // 倾斜
        private void btn_font_italic_Click(object sender, EventArgs e)
        {
            HtmlElement sHead = webBrowser_send_msg.Document.CreateElement("script");
            sHead.SetAttribute("type", "text/javascript");
            sHead.SetAttribute("text", "FormatText('italic','');");
            webBrowser_send_msg.Document.Body.AppendChild(sHead);
            panel_font.Visible = false;
        }
        // 下划线
        private void btn_font_underline_Click(object sender, EventArgs e)
        {
            HtmlElement sHead = webBrowser_send_msg.Document.CreateElement("script");
            sHead.SetAttribute("type", "text/javascript");
            sHead.SetAttribute("text", "FormatText('underline','');");
            webBrowser_send_msg.Document.Body.AppendChild(sHead);
            panel_font.Visible = false;
        }
        // 选择颜色
        private void btn_font_fgcolor_Click(object sender, EventArgs e)
        {
            ColorDialog MyDialog = new ColorDialog();
            // A fixed set of custom colours is preloaded, and AllowFullOpen is false, so the
            // custom-colour editor cannot be opened.
            MyDialog.CustomColors = new int[] { 6916092, 15195440, 16107657, 1836924, 3758726,
                        12566463, 7526079, 7405793, 6945974, 241502, 2296476,
                        5130294, 3102017, 7324121, 14993507, 11730944 };
            MyDialog.AllowFullOpen = false;
            if (MyDialog.ShowDialog() == DialogResult.OK)
            {
                Color ccolor = MyDialog.Color;
                HtmlElement sHead = webBrowser_send_msg.Document.CreateElement("script");
                sHead.SetAttribute("type", "text/javascript");
                // ToArgb formatted as X8 gives AARRGGBB, and the six right-hand characters drop
                // the alpha. Pure red, 0xFFFF0000, becomes "FF0000".
                sHead.SetAttribute("text", "FormatText('forecolor','" + Data.Right(ccolor.ToArgb().ToString("X8"), 6) + "');");
                webBrowser_send_msg.Document.Body.AppendChild(sHead);
            }
            panel_font.Visible = false;
        }
        // 选择背景色
        private void btn_font_fbcolor_Click(object sender, EventArgs e)
        {
            ColorDialog MyDialog = new ColorDialog();
            MyDialog.CustomColors = new int[] { 6916092, 15195440, 16107657, 1836924, 3758726,
                        12566463, 7526079, 7405793, 6945974, 241502, 2296476,
                        5130294, 3102017, 7324121, 14993507, 11730944 };
            MyDialog.AllowFullOpen = false;
            if (MyDialog.ShowDialog() == DialogResult.OK)
            {
                Color ccolor = MyDialog.Color;
                HtmlElement sHead = webBrowser_send_msg.Document.CreateElement("script");
                sHead.SetAttribute("type", "text/javascript");
                // Same colour handling as the text colour, but the FormatText command is
                // 'backColor'.
                sHead.SetAttribute("text", "FormatText('backColor','" + Data.Right(ccolor.ToArgb().ToString("X8"), 6) + "');");
                webBrowser_send_msg.Document.Body.AppendChild(sHead);
            }
            panel_font.Visible = false;
        }

        // 设置字体
        private void combo_font_family_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The "字体" placeholder entry is skipped, as is any change made before the toolbar was
            // first opened. The chosen name is placed into the CSS string as it is.
            if (combo_font_family.Text.ToString() != "字体" && msg_input_flag == 1)
            {
                HtmlElement sHead = webBrowser_send_msg.Document.CreateElement("script");
                sHead.SetAttribute("type", "text/javascript");
                sHead.SetAttribute("text", "setFontStyle('font-family:" + combo_font_family.Text.ToString() + ";');");
                webBrowser_send_msg.Document.Body.AppendChild(sHead);
                panel_font.Visible = false;
            }
        }
        // 设置字体大小
        private void combo_font_size_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The same two checks apply to font size, with "字号" as the placeholder entry.
            if (combo_font_size.Text.ToString() != "字号" && msg_input_flag == 1)
            {
                HtmlElement sHead = webBrowser_send_msg.Document.CreateElement("script");
                sHead.SetAttribute("type", "text/javascript");
                sHead.SetAttribute("text", "setFontStyle('font-size:" + combo_font_size.Text.ToString() + ";');");
                webBrowser_send_msg.Document.Body.AppendChild(sHead);
                panel_font.Visible = false;
            }
        }
        // 清除格式
        private void btn_clear_html_Click(object sender, EventArgs e)
        {
            HtmlElement sHead = webBrowser_send_msg.Document.CreateElement("script");
            sHead.SetAttribute("type", "text/javascript");
            // 'removeFormat' clears formatting through the same FormatText call in the compose
            // page.
            sHead.SetAttribute("text", "FormatText('removeFormat','');");
            webBrowser_send_msg.Document.Body.AppendChild(sHead);
            panel_font.Visible = false;
        }

        // 退出聊天
        private void btn_exit_Click(object sender, EventArgs e)
        {
            string get_str = "";
            try
            {
                // If the document or the "msg_input" element is missing, the exception path closes
                // the window without asking.
                get_str = webBrowser_send_msg.Document.GetElementById("msg_input").InnerHtml.ToString();
            }
            catch (Exception)
            {
                this.Close();
                return;
            }

            // 判断是否还有消息没发送
            string get_str_low = get_str.ToLower();
            string clear_str = Data.ClearHtml(get_str_low);
            // Spaces, &nbsp;, <br> and full-width spaces are removed so blank-looking input counts
            // as empty.
            clear_str = clear_str.Replace(" ", "");
            clear_str = clear_str.Replace("&nbsp;", "");
            clear_str = clear_str.Replace("<br>", "");
            clear_str = clear_str.Replace("　", "");
            // The window closes silently only when no text remains after stripping and there is no
            // "img" in the HTML. A message containing only a picture still triggers the
            // confirmation.
            if (clear_str == "" && get_str_low.IndexOf("img") == -1)
            {
                this.Close();
            }
            else
            {
                // The prompt shows the unsent text after stripping. Cancel keeps the window open.
                DialogResult rlt3 = MessageBox.Show("对话框中的内容" + clear_str + "还未发送，您确定要退出本对话框吗？", "确认退出", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (rlt3 == DialogResult.OK)
                {
                    this.Close();
                }
            }
        }

        private void Menu_upload_Opening(object sender, CancelEventArgs e)
        {

        }
        #region C#窗体回调WEB页面中的JS函数

        public delegate void Form2Handle(string s);

        #endregion

        #region 开启广播
        private static string exePath = Application.StartupPath;
        private static bool IsBroadCastCreate = false;

        
        #endregion
    }
}
