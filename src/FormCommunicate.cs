/*
 * Runs the chat window for one contact: typing notices, file sending and receiving, face images
 * and screen captures in the HTML message editor, and a message-history side panel. Files to send
 * go to lvSendList for direct transfer (tagged with SendFileInfo) or to LV_offline_send_file for
 * server relay (tagged with the full path). The text of label_P2P, which follows the selected tab,
 * decides which list a drag-and-drop fills. Transfers run on worker threads that call QXin with
 * IPSendTo and report progress through ProgressBarShow delegates. lvSendList.Enabled is false
 * while a send runs, and the receive handlers refuse to start in that state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Net.NetworkInformation;
using System.Drawing.Imaging;
using CCWin.SkinControl;
using System.Web;

namespace SYBELOR
{
    public partial class FormCommunicate : BaseForm
    {
        private RichTextBox rtbRecv;
        private RichTextBox rtbSend;
        private ListView lvFiles;
        private SkinProgressBar pbRecvFile;
        private SkinLabel label_P2P;
        private ListView lvSendList;
        private SkinLabel tbSendTips;
        private SkinLabel lbRecvTips;
        private SkinButton btSend;
        private SkinButton btRecvFile;
        private SkinButton btRejectFile;
        private SkinButton button_send_file;
        private SkinButton button_send_folder;
        private SkinLabel label_shortcut_tips;
        private SkinTabControl tabControl_main;
        private SkinButton btSendFile;
        private WebBrowser webBrowser_msg_history;
        private SkinButton btn_show_msg_log;
        private SkinButton btn_cut_pictrue_more;
        private SkinContextMenuStrip Menu_cut_pictrue;
        private ToolStripMenuItem MenuItem_hide_me;
        private ToolStripMenuItem MenuItem_show_me;
        private SkinButton btn_upload_file;
        private SkinContextMenuStrip Menu_upload;
        private ListView LV_offline_send_file;
        private SkinButton btn_switch_short_key;
        private SkinContextMenuStrip Menu_short_key;
        private ToolStripMenuItem MenuItemEnter;
        private ToolStripMenuItem MenuItemCtrlEnter;
        private WebBrowser webBrowser_send_msg;
        private SkinProgressBar progressBar_send_server_file;
        private SkinButton btn_show_msg_log_more;
        private WebBrowser webBrowser_show_msg;
        private SkinTextBox txt_send_file_msg;
        private Panel panel_send_msg_input;
        private Panel panel_recieve_files;
        private SkinProgressBar pbSendFile;
        private TextBox txt_sendto_IP;
        private TextBox txt_sendto_username;
        private SkinButton btn_refresh;
        private SkinButton btn_font;
        private Panel panel_font;
        private SkinLabel label_send_file_ext;

        /// <summary>
        /// Runner whose methods carry messages and files; every call in this form passes IPSendTo
        /// as the peer.
        /// </summary>
        private QXinRunner QXin;
        /// <summary>
        /// Peer's name, PC name and IP, joined to look the peer up in Data.P2PUserListArray before
        /// a direct transfer is allowed.
        /// </summary>
        private QXinUser UserSendTo;
        private string IPSendTo;     //对方主机的IP地址
        /// <summary>
        /// Worker created by btSendFile_Click and aborted and cleared by btCancelSend_Click; it is
        /// not cleared when a send finishes normally.
        /// </summary>
        private Thread ThreSend;
        /// <summary>
        /// Incremented once per direct send in btSendFile_Click before it is passed to
        /// Data.get_format_msg.
        /// </summary>
        private int show_max_table_id = 0;/*用于记录对话历史条数*/
        /// <summary>
        /// 0 for the narrow layout without the history panel, 1 with it; btn_show_msg_log_Click
        /// flips it and reads it to choose the next layout.
        /// </summary>
        private int extend_window_staus = 0;//用于记录是否是扩展最小化发送还是扩展大窗口*/
        /// <summary>
        /// Set to 1 by btn_upload_file_Click before the upload menu opens.
        /// </summary>
        private int send_file_flag = 0;/*用于判断上传文件请求地址是P2P对话传送文件，还是离线中转*/
        /// <summary>
        /// Built by btSendFile_Click: an HTML form with a numbered list joined by &lt;br&gt;, and a
        /// plain form joined by 、.
        /// </summary>
        private string send_p2p_file_str = "";
        private string send_p2p_file_clear_str = "";

        /// <summary>
        /// Created lazily by the FaceForm property so the popup and its Selected handler are set up
        /// only once.
        /// </summary>
        public ImagePopup _faceForm = null;
        /// <summary>
        /// Full path of the face image most recently picked in the popup.
        /// </summary>
        private string imgName;

        //发送文件（夹）进度条刷新（委托进度条控件）
        private void ProgressSendShow(int max, int value, string CurFileName)
        {
            // Called by QXin through the ProgressBarShow delegate with the bar range, the current
            // position and the name of the file being sent.
            pbSendFile.Maximum = max;
            pbSendFile.Value = value;
            tbSendTips.Text = "正在发送：" + CurFileName;
        }

        //通知对方接收文件
        private void btRecvFile_Click(object sender, EventArgs e)
        {
            // The third column holds the status, so files already marked 已接收 are unchecked and are
            // not requested a second time.
            foreach (ListViewItem temp_LVLog in lvFiles.Items)
            {
                if ((temp_LVLog.SubItems[2].Text == "已接收") && temp_LVLog.Checked == true)
                {
                    temp_LVLog.Checked = false;
                }
            }
            // Receiving starts only when something is checked and no local send is running. If
            // nothing is checked and no send runs, the click does nothing.
            if (lvFiles.CheckedItems.Count != 0 && lvSendList.Enabled == true)
            {
                string temp_path = "";
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                // Cancelling the folder dialog returns before any control changes, so the window
                // stays ready to receive.
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                temp_path = dlg.SelectedPath;
                // The worker gets the items checked when the folder is chosen.
                ListViewItem[] items = new ListViewItem[lvFiles.CheckedItems.Count];
                // CheckedItems tracks the ListView as it changes, so the worker gets a fixed array
                // taken at this moment.
                lvFiles.CheckedItems.CopyTo(items, 0);
                Thread ThreRecv = new Thread(() =>
                {
                    // RecvFile runs to completion on the worker before RecvFileEnd gets the chosen
                    // folder.
                    QXin.RecvFile(IPSendTo, items, temp_path, new QXinRunner.ProgressBarShow(ProgressRecvShow));
                    RecvFileEnd(temp_path);
                });
                // The window switches to its receiving state before the thread starts, so a second
                // click cannot launch another receive.
                btRecvFile.Enabled = false;
                btRejectFile.Text = "中断接收";
                lbRecvTips.Visible = true;
                pbRecvFile.Visible = true;
                ThreRecv.Start();
            }
            else
            {
                if (lvSendList.Enabled != true) { MessageBox.Show("请先取消本地发送文件，再接收文件。"); }
            }
        }

        //通知对方接收文件通用模块
        private void btRecvFileFuction(string str)
        {
            // Same rules as btRecvFile_Click, but files go to the auto-save folder and no dialog
            // is shown.
            if (lvFiles.CheckedItems.Count != 0 && lvSendList.Enabled == true)
            {
                // A missing auto-save folder is created. If that throws, the user is warned and
                // sent to the settings window, and nothing is received.
                if (!Directory.Exists(Data.ChatWindowAutoSavePath))
                {
                    try
                    {
                        Directory.CreateDirectory(Data.ChatWindowAutoSavePath);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("默认保存的文件夹不存在，请先设置默认文件夹！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        bool sform = false;
                        // An open SystemSettingForm, found by its Name, is reused and switched to
                        // tab index 6. A new one is opened only when none is found.
                        foreach (Form openform in Application.OpenForms)
                        {
                            if (openform.Name == "SystemSettingForm")
                            {
                                openform.Visible = true;
                                ((SystemSettingForm)openform).tabControl1.SelectedTab = ((SystemSettingForm)openform).tabControl1.TabPages[6];
                                openform.Activate();
                                sform = true;
                                break;
                            }
                        }
                        if (sform == false)
                        {
                            SystemSettingForm frm = new SystemSettingForm();
                            frm.tabControl1.SelectedTab = frm.tabControl1.TabPages[6];
                            frm.Show();
                        }
                        return;
                    }
                }
                string temp_path = "";
                // Each receive gets its own subfolder named with a 14-digit timestamp from year
                // down to second. Two receives in the same second share one folder.
                temp_path = Data.ChatWindowAutoSavePath + "\\" + DateTime.Now.ToString("yyyyMMddHHmmss");
                if (!Directory.Exists(temp_path))
                {
                    Directory.CreateDirectory(temp_path);
                }
                // Snapshot of the checked items for the worker, as in btRecvFile_Click.
                ListViewItem[] items = new ListViewItem[lvFiles.CheckedItems.Count];
                lvFiles.CheckedItems.CopyTo(items, 0);

                Thread ThreRecv = new Thread(() =>
                {
                    QXin.RecvFile(IPSendTo, items, temp_path, new QXinRunner.ProgressBarShow(ProgressRecvShow));
                    RecvFileEnd(temp_path);
                });
                // The UI moves to the receiving state before the worker starts.
                btRecvFile.Enabled = false;
                btRejectFile.Text = "中断接收";
                lbRecvTips.Visible = true;
                pbRecvFile.Visible = true;
                ThreRecv.Start();
            }
            else
            {
                if (lvSendList.Enabled != true) { MessageBox.Show("请先取消本地发送文件，再接收文件。"); }
            }
        }

        private void rtbSend_TextChanged(object sender, EventArgs e)
        {
            // Every change that leaves text in the box sends IPMSG_WRITING again. Clearing the box
            // sends IPMSG_UNWRITING.
            if (rtbSend.Text.Length!=0)
                QXin.SendCommonMsg(IPMsgType.IPMSG_WRITING, IPSendTo);
            else
                QXin.SendCommonMsg(IPMsgType.IPMSG_UNWRITING, IPSendTo);
        }

        //响应消息窗口拖拽文件，打开发送列表对话窗口
        private void FormCommunicate_DragDrop(object sender, DragEventArgs e)
        {
            // Drops on the window of the contact named admin are ignored.
            if (txt_sendto_username.Text.ToString() == "admin") { return; }
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // The IP is refreshed first, because the direct-transfer test below compares
                // addresses.
                update_IP("");//更新IP地址
                // Direct transfer needs all of these: ";Name,PCName,IP" appears in
                // P2PUserListArray, the contact is not the user's own name plus "CS", and neither
                // address is 127.0.0.1. If any of them fails, the offline-transfer menu handler
                // runs before the files are sorted.
                if (!(Data.P2PUserListArray.IndexOf(";" + UserSendTo.Name + "," + UserSendTo.PCName + "," + UserSendTo.IPAddress) >= 0 && txt_sendto_username.Text.ToString() != Data.UserName + "CS" && UserSendTo.IPAddress.ToString() != "127.0.0.1" && txt_sendto_IP.Text.ToString() != "127.0.0.1"))
                {
                    离线中转发送文件ToolStripMenuItem_Click(sender, e);
                }
                string[] fileName = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (string file in fileName)
                {
                    FileInfo fi = new FileInfo(file);
                    // The mode label's text, not the selected tab, decides which list gets each
                    // dropped path.
                    if (label_P2P.Text.ToString() == "在线直达模式")/*P2P 在线直达块*/
                    {
                        tabControl_main.SelectedTab = tabControl_main.TabPages[2];//切换到在线P2P直达频道框
                        ListViewItem lvi = lvSendList.Items.Add(fi.Name);
                        // Only an entry with the Directory attribute gets an empty size column.
                        if ((fi.Attributes & System.IO.FileAttributes.Directory) != System.IO.FileAttributes.Directory)
                        {
                            // Integer division truncates. 5,000,000 bytes gives 5000000/1024/1024
                            // = 4, shown as "4MB". 2,000 bytes gives 0 MB and then 1, shown as
                            // "1KB". 500 bytes is shown as "500B".
                            if (fi.Length / 1024 / 1024 > 0)        //文件以MB为单位
                            {
                                lvi.SubItems.Add((fi.Length / 1024 / 1024) + "MB");
                            }
                            else if (fi.Length / 1024 > 0)          //文件以KB为单位
                            {
                                lvi.SubItems.Add((fi.Length / 1024) + "KB");
                            }
                            else lvi.SubItems.Add(fi.Length + "B");
                        }
                        else
                        { lvi.SubItems.Add(""); }
                        lvi.SubItems.Add("待发送");
                        // Each entry gets a fresh pack number from QXinRunner.NewPackNo, stored
                        // with the full path in the tag that btSendFile_Click reads back.
                        lvi.Tag = new SendFileInfo(fi.FullName, QXinRunner.NewPackNo, "0");
                        lvi.Checked = true;
                    }
                    else/*离线中转文件块*/
                    {
                        tabControl_main.SelectedTab = tabControl_main.TabPages[1];//切换到离线中转文件框
                        // The lowercased extension must be one of the comma-separated entries of
                        // UploadFileExt. For example, "report.docx" is checked as "docx".
                        string ff = fi.Extension.TrimStart('.').ToLower();
                        // Directories and unlisted extensions are dropped here without a message.
                        // Commas are added at both ends so "doc" does not match a "docx" entry.
                        if ((fi.Attributes & System.IO.FileAttributes.Directory) != System.IO.FileAttributes.Directory && ("," + Data.UploadFileExt + ",").IndexOf("," + ff + ",") > -1)
                        {/*如果携带文件是可以发送的，则加入队列*/
                            ListViewItem lvi = LV_offline_send_file.Items.Add(fi.Name);
                            if (fi.Length / 1024 / 1024 > 0)        //文件以MB为单位
                            {
                                lvi.SubItems.Add((fi.Length / 1024 / 1024) + "MB");
                            }
                            else if (fi.Length / 1024 > 0)          //文件以KB为单位
                            {
                                lvi.SubItems.Add((fi.Length / 1024) + "KB");
                            }
                            else lvi.SubItems.Add(fi.Length + "B");
                            lvi.SubItems.Add("待发送");
                            // Offline entries carry only the full path as their tag, unlike the
                            // SendFileInfo used for direct sends.
                            lvi.Tag = fi.FullName;
                            lvi.Checked = true;
                        }
                    }
                }
                // When auto-send is "1", the matching send handler runs at once with null sender
                // and arguments.
                if (Data.ChatWindowAutoSendFile == "1") { 
                    if (label_P2P.Text.ToString() == "在线直达模式") { btSendFile_Click(null, null); }
                    else { btn_send_server_file_Click(null, null); }
                }
            }
        }

        private void FormCommunicate_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get an effect. Any other data keeps the default effect, so the drop
            // is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.All;
            }
        }

        private void btCancelSend_Click(object sender, EventArgs e)
        {
            // The pick and send buttons are re-enabled whether or not anything is cancelled.
            button_send_file.Enabled = true;
            button_send_folder.Enabled = true;
            btSendFile.Enabled = true;
            //取消文件发送
            if (lvSendList.CheckedItems.Count != 0)
            {
                // Removing an item changes CheckedItems, so the loop always takes index 0 until
                // nothing checked is left.
                while (lvSendList.CheckedItems.Count != 0)
                {
                    lvSendList.Items.Remove(lvSendList.CheckedItems[0]);
                }
                // Aborting makes the worker throw ThreadAbortException, which btSendFile_Click
                // catches without a message.
                if (ThreSend != null)
                {
                    ThreSend.Abort();
                    ThreSend = null;
                    GC.Collect();
                    QXin.Collect();
                }

                tbSendTips.Text = "文件发送列表";
                lvSendList.Enabled = true;
                pbSendFile.Visible = false;

                #region 通知对方取消发送

                try
                {
                    // The peer is told about the cancel with IPMSG_CANCELFILE. If that throws, the
                    // handler returns quietly.
                    QXin.SendCommonMsg(IPMsgType.IPMSG_CANCELFILE, IPSendTo);

                }
                catch (System.Exception)
                {
                    return;
                }
                #endregion
            }
            else
            {
                // With nothing checked, the click checks every item, so a second click removes
                // them all.
                foreach (ListViewItem temp_LVLog in lvSendList.Items)
                {
                    temp_LVLog.Checked = true;
                }
            }
        }

        //保证RichTextBox出现滚动条时能自动滚动到最底部
        private void rtbRecv_TextChanged(object sender, EventArgs e)
        {
            rtbRecv.Select(rtbRecv.Text.Length, 0);
            rtbRecv.ScrollToCaret();
        }

        //以发送文件方式发送
        private void button_send_file_Click(object sender, EventArgs e)
        {
            OpenFileDialog sfd = new OpenFileDialog();
            sfd.Multiselect = true;
            sfd.Title = "请选择文件";
            sfd.Filter = "所有文件(*.*)|*.*";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                string[] files = sfd.FileNames;
                foreach (string file in files)
                {
                    FileInfo fi = new FileInfo(file);
                    // New entries are added after existing ones, and sizes use the same MB/KB/B
                    // truncation as drag-and-drop.
                    ListViewItem lvi = lvSendList.Items.Add(fi.Name);
                    if ((fi.Attributes & System.IO.FileAttributes.Directory) != System.IO.FileAttributes.Directory)
                    {
                        if (fi.Length / 1024 / 1024 > 0)        //文件以MB为单位
                        {
                            lvi.SubItems.Add((fi.Length / 1024 / 1024) + "MB");
                        }
                        else if (fi.Length / 1024 > 0)          //文件以KB为单位
                        {
                            lvi.SubItems.Add((fi.Length / 1024) + "KB");
                        }
                        else lvi.SubItems.Add(fi.Length + "B");

                    }
                    else
                    { lvi.SubItems.Add(""); }
                    lvi.SubItems.Add("待发送");
                    lvi.Checked = true;
                    // The SendFileInfo tag is what btSendFile_Click collects, so every entry in
                    // lvSendList must carry one.
                    lvi.Tag = new SendFileInfo(fi.FullName, QXinRunner.NewPackNo, "0");
                }
            }
        }

        //发送文件夹
        private void button_send_folder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "请选择文件夹路径";
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                string folder = fbd.SelectedPath;
                // FileInfo on a folder path still gives the full path and a Directory attribute,
                // which the send path relies on.
                FileInfo fi = new FileInfo(folder);
                // Unlike files, the folder entry shows its full path and leaves the size column
                // empty.
                ListViewItem lvi = lvSendList.Items.Add(folder);
                lvi.SubItems.Add("");
                lvi.SubItems.Add("待发送");
                lvi.Tag = new SendFileInfo(fi.FullName, QXinRunner.NewPackNo, "0");

                // Every item in the list is rechecked, not only the new folder.
                foreach (ListViewItem temp_LVLog in lvSendList.Items)
                {
                    temp_LVLog.Checked = true;
                }
            }
        }

        private void lvSendList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While no send runs, any change of selection rechecks all items, so an item cannot
            // stay unchecked through a selection change.
            if (lvSendList.Enabled == true)
            {
                foreach (ListViewItem temp_LVLog in lvSendList.Items)
                {
                    temp_LVLog.Checked = true;
                }
            }
        }

        private void btn_show_msg_log_Click(object sender, EventArgs e)
        {
            // Flips between the narrow and the wide layout. In the wide layout each control shifts
            // left by the 240-pixel panel width; for a form 800 wide, tabControl_main narrows from
            // 784 to 544 and the panel sits at Left 557.
            if (extend_window_staus == 1)
            {
                // The choice is stored in Data.ChatWindowShowMsgHistory as well as in the local
                // flag.
                Data.ChatWindowShowMsgHistory = 0;
                extend_window_staus = 0;
                tabControl_main.Width = this.Width - 16;
                panel_send_msg_input.Width = this.Width - 16;
                btn_refresh.Left = this.Width - 56;
                btn_show_msg_log_more.Left = this.Width - 33;
                btn_show_msg_log.Left = this.Width - 84;
                label_shortcut_tips.Left = this.Width - 235;
                btSend.Left = this.Width - 89;
                btn_switch_short_key.Left = this.Width - 27;
                panel_recieve_files.Visible = false;
            }
            else
            {
                Data.ChatWindowShowMsgHistory = 1;
                extend_window_staus = 1;
                tabControl_main.Width = this.Width - 16 - 240;
                panel_send_msg_input.Width = this.Width - 16 - 240;
                btn_refresh.Left = this.Width - 56 - 240;
                btn_show_msg_log_more.Left = this.Width - 33 - 240;
                btn_show_msg_log.Left = this.Width - 84 - 240;
                label_shortcut_tips.Left = this.Width - 235 - 240;
                btSend.Left = this.Width - 89 - 240;
                btn_switch_short_key.Left = this.Width - 27 - 240;
                panel_recieve_files.Visible = true;
                panel_recieve_files.Left = this.Width - 243;
                panel_recieve_files.Top = 45;
                // Opening the panel reloads the history page from Data.MISIP for this contact,
                // with the user name and a token; the query values are concatenated without
                // encoding.
                webBrowser_msg_history.Navigate("http://" + Data.MISIP + "/mis/pc_desk/csharp_msgcontrol.asp?pc=yes&lookfor=yes&msg_sort=私人对话&contact_user=" + txt_sendto_username.Text.ToString() + "&username=" + Data.UserName + "&tokenusername=" + Data.UserName + "&TokenKey=" + Data.TokenKey(""));
            }
        }
        private void btn_upload_file_Click(object sender, EventArgs e)
        {
            panel_font.Visible = false;
            // Records that the upload request is for server relay before the menu is shown.
            send_file_flag = 1;/*判断是离线中转文件方式*/
            Menu_upload.Show(this.Left + btn_upload_file.Left + 5, this.Top + btn_upload_file.Bottom);
        }

        private void btn_cut_pictrue_more_Click(object sender, EventArgs e)
        {
            Menu_cut_pictrue.Show(this.Left + btn_cut_pictrue_more.Left, this.Top + btn_cut_pictrue_more.Bottom);
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The label follows the tab title only for these two titles; any other tab leaves the
            // mode unchanged. Other handlers compare these exact label strings.
            if (tabControl_main.SelectedTab.Text.ToString() == "离线中转文件")
            {
                label_P2P.Text = "离线中转模式";
                label_P2P.ForeColor = Color.Green;
            }
            if (tabControl_main.SelectedTab.Text.ToString() == "在线直达文件(夹)")
            {
                label_P2P.Text = "在线直达模式";
                label_P2P.ForeColor = Color.FromArgb(192, 0, 0);
            }
        }
        private void btn_add_offline_file_Click(object sender, EventArgs e)
        {
            // The allowed types are shown before the dialog opens; the label is hidden again if
            // every picked file is accepted.
            label_send_file_ext.ForeColor = System.Drawing.Color.DodgerBlue;
            label_send_file_ext.Text = "可发送文件类型：" + Data.UploadFileExt + "\r\n如果以上没有你需要发送的文件类型，请联系管理员添加。";
            label_send_file_ext.Visible = true;
            OpenFileDialog sfd = new OpenFileDialog();
            sfd.Multiselect = true;
            sfd.Title = "请选择文件";
            sfd.Filter = "所有文件(*.*)|*.*";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                string[] files = sfd.FileNames;
                // s becomes 1 once any file is rejected, and temp_s collects the rejected
                // extensions, each preceded by 、.
                int s = 0; string temp_s = "";
                foreach (string file in files)
                {
                    FileInfo fi = new FileInfo(file);
                    // Same extension check as in drag and drop.
                    string ff = fi.Extension.TrimStart('.').ToLower();
                    if ((fi.Attributes & System.IO.FileAttributes.Directory) != System.IO.FileAttributes.Directory && ("," + Data.UploadFileExt + ",").IndexOf("," + ff + ",") > -1)
                    {/*如果携带文件是可以发送的，则加入队列*/
                        ListViewItem lvi = LV_offline_send_file.Items.Add(fi.Name);
                        if (fi.Length / 1024 / 1024 > 0)        //文件以MB为单位
                        {
                            lvi.SubItems.Add((fi.Length / 1024 / 1024) + "MB");
                        }
                        else if (fi.Length / 1024 > 0)          //文件以KB为单位
                        {
                            lvi.SubItems.Add((fi.Length / 1024) + "KB");
                        }
                        else lvi.SubItems.Add(fi.Length + "B");
                        lvi.SubItems.Add("待发送");
                        lvi.Tag = fi.FullName;
                    }
                    else
                    {/*如果携带文件不可发送，则记录其类型*/
                        // Takes a four-character tail of the name, or a three-character tail when
                        // the second character of the four is a dot. So "a.exe" gives ".exe" and
                        // "a.js" gives ".js".
                        s = 1; string temp_ff = "、" + Data.Right(fi.Name, 4).ToLower();
                        if (Data.Left(Data.Right(temp_ff, 3), 1) == ".") { temp_ff = "、" + Data.Right(fi.Name, 3).ToLower(); }
                        // Removing the extension before appending it keeps each one listed once,
                        // for example "、.exe、.js" rather than a repeat of ".exe".
                        temp_s = temp_s.Replace(temp_ff, "") + temp_ff;
                    }
                }

                if (s == 0) { label_send_file_ext.Visible = false; }
                else
                {
                    // Drops the leading 、 so the list starts with the first extension.
                    temp_s = Data.Right(temp_s, temp_s.Length - 1);
                    label_send_file_ext.ForeColor = System.Drawing.Color.Red;
                    label_send_file_ext.Text = "禁止发送此类型文件：" + temp_s + "\r\n如果需要发送以上类型文件，请联系管理员添加。";
                }
                // Accepted files are not checked one by one here; this loop checks every offline
                // entry, older ones included.
                foreach (ListViewItem temp_LVLog in LV_offline_send_file.Items)
                {
                    temp_LVLog.Checked = true;
                }
            }
        }
        private void Menu_upload_server_Click(object sender, EventArgs e)
        {
            // Shows the offline tab, runs the server-mode handler and then opens the file dialog,
            // in that order.
            tabControl_main.SelectedTab = tabControl_main.TabPages[1];//切换到离线中转文件框
            btn_server_Click(sender, e);//切换至离线中转模式
            btn_add_offline_file_Click(sender, e);
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            update_IP("");//更新IP地址
            // Same direct-transfer test as in drag-and-drop. If it fails, the user is warned and
            // the offline upload path runs instead.
            if (!(Data.P2PUserListArray.IndexOf(";" + UserSendTo.Name + "," + UserSendTo.PCName + "," + UserSendTo.IPAddress) >= 0 && txt_sendto_username.Text.ToString() != Data.UserName + "CS" && UserSendTo.IPAddress.ToString() != "127.0.0.1" && txt_sendto_IP.Text.ToString() != "127.0.0.1"))
            {
                MessageBox.Show("无法启动在线直达发送文件模式，对方与您不在同一个局域网或对方未开启信息通PC客户端！已自动切换为离线方式发送...", "无法启动", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Menu_upload_server_Click(sender, e);
            }
            else
            {
                // Direct path: shows the online tab, sets direct mode, then opens the file picker.
                tabControl_main.SelectedTab = tabControl_main.TabPages[2];//切换到p2p在线
                btn_p2p_Click(sender, e);//切换至在线直达模式
                button_send_file_Click(sender, e);//选择文件
            }
        }

        private void btn_switch_short_key_Click(object sender, EventArgs e)
        {
            // The shortcut menu opens 195 pixels left of the button, relative to the form's
            // position.
            Menu_short_key.Show(this.Left + btn_switch_short_key.Left - 195, this.Top + btn_switch_short_key.Bottom);
        }
        private void MenuItemEnter_Click(object sender, EventArgs e)
        {
            // "0" means Enter sends and "1" means Ctrl+Enter sends; the two menu checks are kept
            // exclusive.
            Data.ChatSubmitKeyFlag = "0";
            label_shortcut_tips.Text = "（Enter 快捷发送）";
            MenuItemEnter.Checked = true;
            MenuItemCtrlEnter.Checked = false;
        }

        private void MenuItemCtrlEnter_Click(object sender, EventArgs e)
        {
            Data.ChatSubmitKeyFlag = "1";
            label_shortcut_tips.Text = "（Ctrl+Enter 快捷发送）";
            MenuItemEnter.Checked = false;
            MenuItemCtrlEnter.Checked = true;
        }

        private void pictureBox_user_head_Click(object sender, EventArgs e)
        {
            FormPersonInf form_Header = new FormPersonInf();
            // The profile page gets the contact name, the user name and a token, and opens modally
            // near the form's top-left corner.
            form_Header.webBrowser_Person_Info.Navigate("http://" + Data.MISIP + "/mis/address_book/show_person_inf_mini.asp?username=" + txt_sendto_username.Text.ToString() + "&tokenusername=" + Data.UserName + "&tokenkey=" + Data.TokenKey(""));
            form_Header.Location = new Point(this.Left + 10, this.Top + 50);
            form_Header.ShowDialog();
        }

        private void btn_shrink_msg_bottom_Click(object sender, EventArgs e)
        {
            // Uses the same toggle as the history button, so both controls stay in step with
            // extend_window_staus.
            btn_show_msg_log_Click(sender, e);
        }

        private void btSendFile_Click(object sender, EventArgs e)
        {
            // Sending needs at least one checked item and no send already running.
            if (lvSendList.CheckedItems.Count != 0 && lvSendList.Enabled == true)
            {
                // The list is filled on the window's thread, from the items checked when the worker
                // starts.
                List<SendFileInfo> fileList = new List<SendFileInfo>();
                // The buttons are disabled before the thread is built, and again after it starts
                // along with the list.
                button_send_file.Enabled = false;
                button_send_folder.Enabled = false;
                btSendFile.Enabled = false;
                ThreSend = new Thread(() =>
                {
                    string temp_send_file_text = "", temp_send_file_text_show = "";
                    try
                    {
                        // The ListView belongs to the window's thread, so it is read through
                        // Invoke. For checked "a.txt" and "b.txt", the HTML text is
                        // "<br>1、a.txt<br>2、b.txt" and the plain text is "a.txt、b.txt、".
                        this.Invoke(new MethodInvoker(delegate
                        {
                            int a = 0;
                            foreach (ListViewItem item in lvSendList.CheckedItems)
                            {
                                a++;
                                temp_send_file_text = temp_send_file_text + "<br>" + a + "、" + item.Text.ToString();
                                temp_send_file_text_show = temp_send_file_text_show + item.Text.ToString() + "、";
                                fileList.Add((SendFileInfo)item.Tag);
                            }
                            show_max_table_id = show_max_table_id + 1;
                            send_p2p_file_str = "发送P2P文件：" + temp_send_file_text + "<br><br>等待对方接收中...";/*加分行*/
                            send_p2p_file_clear_str = "发送P2P文件：" + temp_send_file_text_show + "等待对方接收中...";
                            // The formatted message for this send goes into txt_send_file_msg,
                            // using the counter just incremented.
                            txt_send_file_msg.Text = Data.get_format_msg(Data.UserName, Data.MyName, DateTime.Now, Data.MyCardID, send_p2p_file_str, "right", show_max_table_id, "0", "msg");
                        }));
                        // The broadcast address takes the broadcast method; any other address
                        // takes a send to that one peer.
                        if (IPSendTo == QXin.IPBroadCast)
                        {
                            QXin.BroadCastFilesItem(IPSendTo, fileList.ToArray(), new QXinRunner.ProgressBarShow(ProgressSendShow));
                        }
                        else
                        { QXin.SendFilesItem(IPSendTo, fileList.ToArray(), new QXinRunner.ProgressBarShow(ProgressSendShow)); }
                        // After the transfer returns, checked items are removed and the list and
                        // tips go back to their idle state.
                        this.Invoke(new MethodInvoker(delegate
                        {
                            foreach (ListViewItem item in lvSendList.CheckedItems)
                            {
                                lvSendList.Items.Remove(item);
                            }
                            tbSendTips.Text = "文件发送列表";
                            lvSendList.Enabled = true;
                            pbSendFile.Visible = false;
                        }));
                    }
                    catch (ThreadAbortException) { }    //取消发送
                    catch (Exception es)
                    {
                        MessageBox.Show("上传出错：" + es.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                });
                // A background thread does not keep the process alive when the window closes.
                ThreSend.IsBackground = true;
                ThreSend.Start();
                button_send_file.Enabled = false;
                button_send_folder.Enabled = false;
                btSendFile.Enabled = false;
                // Disabling the list marks a send as running; the receive handlers and
                // lvSendList_SelectedIndexChanged check this.
                lvSendList.Enabled = false;
                pbSendFile.Visible = true;
                pbSendFile.Value = 0;
            }
        }

        public ImagePopup FaceForm
        {
            get
            {
                // The popup is built and its Selected event wired on first use only; later reads
                // return the same instance.
                if (_faceForm == null)
                {
                    _faceForm = new ImagePopup();
                    _faceForm.ImagePath = "Face\\";
                    _faceForm.CustomImagePath = "Face\\Custom\\";
                    _faceForm.CanManage = true;
                    _faceForm.ShowDemo = true;
                    _faceForm.Init(24, 24, 8, 8, 12, 8);
                    _faceForm.Selected += new SelectFaceHnadler(_faceForm_AddFace);
                }
                return _faceForm;
            }
        }

        /// <summary>
        /// Custom faces are uploaded to the user's server temp folder under a timestamped name and
        /// shown from there. Built-in faces are referenced by their path relative to the Face
        /// folder. A custom file that no longer exists leaves picture_path empty, so nothing is
        /// inserted.
        /// </summary>
        private void _faceForm_AddFace(object sender, SelectFaceArgs e)
        {
            string picture_path = "";
            int temp_flag = 0;
            imgName = e.Img.FullName;

            if (imgName.IndexOf("Custom" + Path.DirectorySeparatorChar) > -1)
            {
                if (File.Exists(imgName))
                {
                    temp_flag = 1;
                    // The new name keeps the last four characters of the original path as its
                    // extension.
                    picture_path = "captrue" + DateTime.Now.ToString("yyyyMMddHHmmss") + Data.Right(imgName, 4);
                    Upload_Request("http://" + Data.MISIP + "/mis/app_callback/receive_file.aspx", imgName, Data.UrlEncode("\\webfile\\" + Data.UserName + "\\temp\\" + picture_path), progressBar_send_server_file, "0", "picture");
                }
            }
            else
            {
               // Strips the startup Face folder prefix, so "<startup>\Face\1.gif" becomes "1.gif"
               // for the emoticon URL.
               picture_path = imgName.Replace(Path.Combine(System.Windows.Forms.Application.StartupPath, "Face") + Path.DirectorySeparatorChar, "");
            }
            try
            {
                if (picture_path != "")
                {
                    // The image goes into the editor by appending a script element that calls the
                    // page's insertHtml; temp_flag chooses the server temp path or the emoticon
                    // path.
                    HtmlElement script = webBrowser_send_msg.Document.CreateElement("script");
                    script.SetAttribute("type", "text/javascript");
                    if (temp_flag == 0)
                    {
                        script.SetAttribute("text", "insertHtml('<img src=\"/MIS/simple_editor/emot/" + picture_path + "\" align=\"absmiddle\" border=\"0\" style=\"border:none;\">');");
                    }
                    else
                    {
                        script.SetAttribute("text", "insertHtml('<img src=\"/files/webfile/" + Data.UserName + "/temp/" + picture_path + "\" style=\"max-width:400px;border:1px #DEDEDE solid;border-radius:3px;\" border=\"0\" style=\"border:none;\">');");
                    }
                    webBrowser_send_msg.Document.Body.AppendChild(script);
                }
            }
            catch (Exception es)
            {
                MessageBox.Show("图片插入失败：" + es.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btn_face_pictrue_Click(object sender, EventArgs e)
        {
            panel_font.Visible = false;
            // The popup is placed from the font button's left edge and 187 pixels above the bottom
            // of the message browser.
            FaceForm.Left = this.Left + btn_font.Left;
            FaceForm.Top = this.Top + webBrowser_show_msg.Bottom - 187;
            FaceForm.Show();
        }

        private void btn_cut_picture_Click(object sender, EventArgs e)
        {
            panel_font.Visible = false;
            int temp_win_top = this.Top;
            // Unless CutPictureFlag is "1", the window moves to Top -1200 during the capture so it
            // is not in the picture.
            if (Data.CutPictureFlag != "1") { this.Top = -1200; }
            SCREEN_CAPTURE.FrmCapture frm = new SCREEN_CAPTURE.FrmCapture();
            DialogResult a = frm.ShowDialog();
            // The position is restored afterwards, except when the capture dialog returns Retry.
            if (Data.CutPictureFlag != "1" && a != DialogResult.Retry) { this.Top = temp_win_top; }
            // The capture result is read from a fixed file in the startup folder; if it is absent,
            // nothing is uploaded or inserted.
            string file_path = System.Windows.Forms.Application.StartupPath + "\\jalnevik.png";
            if (File.Exists(file_path))
            {
                String filename = "captrue" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
                Upload_Request("http://" + Data.MISIP + "/mis/app_callback/receive_file.aspx", file_path, Data.UrlEncode("\\webfile\\" + Data.UserName + "\\temp\\" + filename), progressBar_send_server_file, "0", "picture");
                HtmlElement script = webBrowser_send_msg.Document.CreateElement("script");
                script.SetAttribute("type", "text/javascript");
                script.SetAttribute("text", "insertHtml('<img src=\"/files/webfile/" + Data.UserName + "/temp/" + filename + "\" style=\"max-width:400px;cursor:pointer;border:1px #DEDEDE solid;border-radius:3px;\" border=\"0\">');");
                webBrowser_send_msg.Document.Body.AppendChild(script);
                // Deleting the file after upload and insertion keeps a later capture from reusing
                // an old image.
                File.Delete(file_path);
            }
        }

        private void Menu_cut_pictrue_Opening(object sender, CancelEventArgs e)
        {
            
        }

        private void MenuItem_hide_me_Click(object sender, EventArgs e)
        {
            // "0" hides the window during capture and "1" keeps it; the menu checks are kept
            // exclusive and the capture starts at once.
            Data.CutPictureFlag = "0";
            MenuItem_hide_me.Checked = true;
            MenuItem_show_me.Checked = false;
            btn_cut_picture_Click(sender, e);
        }
        private void MenuItem_show_me_Click(object sender, EventArgs e)
        {
            Data.CutPictureFlag = "1";
            MenuItem_hide_me.Checked = false;
            MenuItem_show_me.Checked = true;
            btn_cut_picture_Click(sender, e);
        }
    }
}
