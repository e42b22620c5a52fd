/*
 * Keeps a music playlist for a Windows Media Player control in step with a music_list table in an
 * Access database file beside the executable. On load the table rows, ordered by id, fill the
 * ListView and the player's playlist. Each row's Tag holds the full file path, which is the key
 * for duplicate checks, playback matching and saving. Adding or deleting one row ends in
 * ModifyMusicListSort, which renumbers the rows and rewrites both the player playlist and the
 * table from the ListView; delete-all empties all three directly. PlayStateChange and the stop
 * menu item toggle a hidden text flag and the edit controls, and the add, delete and preview
 * handlers refuse to run while that flag reads playing.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;


namespace SYBELOR
{
    public partial class FormSoundPlayList : BaseForm
    {

    /// <summary>
    /// One connection object is shared by the load, save and delete-all paths; each opens it and
    /// closes it in a finally block, so it is closed between calls. exePath is static, so it is
    /// already set when this instance initializer builds the path, even though it is declared
    /// below.
    /// </summary>
    private OleDbConnection conn = new OleDbConnection("provider=Microsoft.Jet.OLEDB.4.0;data source=" + exePath + "\\jalnevik.mdb");  //用于配置文件读取等

        private static string exePath = Application.StartupPath;

        public FormSoundPlayList()
        {
            // Only the controls are built here; the rows are read later, in Load.
            InitializeComponent();

        }

        /// <summary>
        /// Runs when the form is first shown. A fresh player playlist is made before the rows are
        /// read, and each row is appended to it in the same order it is added to the ListView, so
        /// playlist position matches row index.
        /// </summary>
        private void FormSoundPlayList_Load(object sender, EventArgs e)
        {

            //创建新的Windows Media播放列表，列表名称为 jalnevik
            try
            {
                // A failure here is swallowed, so the rows below are appended to whatever playlist
                // the player already has.
                axWindowsMediaPlayer1.currentPlaylist = axWindowsMediaPlayer1.newPlaylist("jalnevik", "");
            }
            catch (Exception ex)
            { 
            }


            try
            {

                conn.Open();

                string sql = null;
                OleDbDataReader sdr = null;
                OleDbCommand comm;
                // Row numbers are counted here from 1, not read from the table, so gaps in id
                // never show.
                int j = 0; //用于记录序号

                sql = "select file_name,file_path,file_size from music_list order by id";
                comm = new OleDbCommand(sql, conn);
                sdr = comm.ExecuteReader();

                while (sdr.Read())
                {
                    j++;
                    // Columns are read by ordinal: 0 is the name, 2 the size text and 1 the path,
                    // which goes into the Tag rather than a visible column.
                    ListViewItem newItem = new ListViewItem( j.ToString() );
                    newItem.SubItems.Add(sdr.GetValue(0).ToString());
                    newItem.SubItems.Add(sdr.GetValue(2).ToString());
                    newItem.SubItems.Add("");
                    newItem.Tag = sdr.GetValue(1).ToString();

                    listViewMusic.Items.Add(newItem); //添加到ListView

                    //在播放列表中添加文件
                    axWindowsMediaPlayer1.currentPlaylist.appendItem(axWindowsMediaPlayer1.newMedia(sdr.GetValue(1).ToString()));

                }

                sdr.Close();
 

            }
            catch (Exception ex)
            {
                // A list read only in part is not the saved list, and the next edit would rewrite
                // music_list from it, so the window is dropped and the next open reads it again.
                MessageBox.Show("读取歌曲列表出错：" + ex.Message + "！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // BeginInvoke queues the Dispose so it runs after the Load handler returns, not
                // inside it.
                this.BeginInvoke(new MethodInvoker(this.Dispose));
            }
            finally
            {
                conn.Close();

            }

            // With this off, the row that PlayStateChange selects stays highlighted while focus is
            // on a button or the player.
            listViewMusic.HideSelection = false; //解决焦点问题

        }

        /// <summary>
        /// Closing is cancelled and the form only hidden, so the instance, its player and its list
        /// survive and can be shown again without running Load again.
        /// </summary>
        private void FormSoundPlayList_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Visible = false;
            e.Cancel = true;
        }

        private void btn_exit_window(object sender, EventArgs e)
        {
            // Hides the form the same way closing does; playback is not stopped.
            this.Visible = false;
        }

        private void btn_save_file_path_Click(object sender, EventArgs e)
        {

            // txt_play_state is a hidden text box used only as a playback flag. PlayStateChange
            // sets it to "播放" while playing, and the stop paths set it back to "停止". Every edit
            // action checks it so the list is not changed while the player runs.
            if (txt_play_state.Text == "播放")
            {
                MessageBox.Show("正在播放中，禁止进行其他操作，请先停止播放！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            OpenFileDialog fd = new OpenFileDialog();
            fd.Multiselect = true;  //设置可多选
            fd.Title = "请选择音频文件";
            fd.Filter = "音频文件(*.mp3;*.wma;*.wav;*.mid;*.cda;*.fla;*.flac;*.mod)|*.mp3;*.wma;*.wav;*.mid;*.cda;*.fla;*.flac;*.mod";

            //用于判断文件是否重复，重复则不再添加。
            int flag; 

            if (fd.ShowDialog() == DialogResult.OK)
            {

                string[] tmparr = fd.FileNames;
                int n = 0;

                foreach (string element in tmparr )
                {
                    // flag is reset for each chosen file, then set to 1 if any row's Tag equals
                    // that file's full path, in which case the file is skipped without a message.
                    flag = 0;


                    FileInfo finfo = new FileInfo(element); //取文件信息

                    foreach (ListViewItem lvi in listViewMusic.Items)  //若存在重复，flag=1
                    {
                        if ((lvi.Tag.ToString() ==  finfo.FullName &&
                            lvi.Tag.ToString()!="") )
                        {
                            flag = 1;
                        }

                    }


                    if (flag == 0)
                    {
                        // n counts only the files actually added, so these numbers are temporary;
                        // ModifyMusicListSort renumbers every row right after the loop.
                        n++;
                        //向列表中添加音乐文件
                        ListViewItem newItem = listViewMusic.Items.Add(n.ToString());
                        newItem.SubItems.Add(finfo.Name);

                        // Integer division picks the largest unit with a nonzero whole part:
                        // 5,500,000 bytes gives 5MB, 3,000 bytes gives 2KB, 500 bytes gives 500B.
                        // This text, not the byte count, is what is saved as file_size.
                        if (finfo.Length / 1024 / 1024 > 0)
                            newItem.SubItems.Add(finfo.Length / 1024 / 1024 + "MB");
                        else if (finfo.Length / 1024 > 0)
                            newItem.SubItems.Add(finfo.Length / 1024 + "KB");
                        else
                            newItem.SubItems.Add(finfo.Length + "B");

                        newItem.SubItems.Add(""); //添加状态栏

                        newItem.Checked = true;

                        newItem.Tag = finfo.FullName; //添加文件路径，后续保存到数据库

                    }

                }

                // Runs on every confirmed dialog, even when all chosen files were duplicates and
                // the list is unchanged.
                ModifyMusicListSort();


            }

        }

        /// <summary>
        /// Removes only the first selected row; with nothing selected no row goes, but the list is
        /// still saved again.
        /// </summary>
        private void MenuDelCurLine_Click(object sender, EventArgs e)
        {

            if (txt_play_state.Text == "播放")
            {
                MessageBox.Show("正在播放中，禁止进行其他操作，请先停止播放！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }


            int index = 0;
  
            //删除ListView项
            if (listViewMusic.SelectedItems.Count > 0)
            {
                index = listViewMusic.SelectedItems[0].Index;
                listViewMusic.Items[index].Remove();

            }

            ModifyMusicListSort();

        }

        /// <summary>
        /// Makes the player playlist and the music_list table mirror the ListView in its current
        /// order, refilling the playlist row by row alongside the inserts. Any database error is
        /// shown and swallowed, and the ListView keeps the edit either way.
        /// </summary>
        private void ModifyMusicListSort()
        {

            //刷新歌曲列表
            try
            {
                axWindowsMediaPlayer1.currentPlaylist = axWindowsMediaPlayer1.newPlaylist("jalnevik", "");
            }
            catch (Exception ex)
            {
                // If a new playlist cannot be made, the current one is emptied so the appends
                // below do not follow old entries.
                axWindowsMediaPlayer1.currentPlaylist.clear();
            }


            try
            {

                conn.Open();

                string sql = "";



                // The old rows are deleted only after every row of the list is inserted, so a
                // failed insert leaves the saved list in place. Ids then grow in list order, and
                // the load query's "order by id" brings the rows back in the same order.
                sql = "select max(id) from music_list";
                OleDbCommand comm = new OleDbCommand(sql, conn);
                OleDbDataReader sdr = comm.ExecuteReader();
                sdr.Read();
                // On an empty table max(id) is null, and the delete below then compares id with
                // null and removes nothing. Example: saved ids 1 to 3 and four rows in the list
                // give last_id 3, four inserts with higher ids, then a delete of ids 1 to 3.
                object last_id = sdr.GetValue(0);
                sdr.Close();


                int j = 0;
                foreach (ListViewItem myitem in listViewMusic.Items)
                {
                    j++;
                    // The first column is rewritten so numbering runs 1, 2, 3 in list order after
                    // any add or removal.
                    myitem.SubItems[0].Text = j.ToString();  //修改ListView序号

                    axWindowsMediaPlayer1.currentPlaylist.appendItem(axWindowsMediaPlayer1.newMedia(myitem.Tag.ToString()));


                    // OleDb binds ? placeholders by position, so the parameters must be added in
                    // the column order listed; the names given are not used for matching.
                    sql = "insert into music_list (file_name,file_path,file_size) values (?,?,?)";
                    comm = new OleDbCommand(sql, conn);
                    comm.Parameters.AddWithValue("@file_name", myitem.SubItems[1].Text);
                    comm.Parameters.AddWithValue("@file_path", myitem.Tag.ToString());
                    comm.Parameters.AddWithValue("@file_size", myitem.SubItems[2].Text);
                    comm.ExecuteNonQuery();

                }

                sql = "delete from music_list where id <= ?";
                comm = new OleDbCommand(sql, conn);
                comm.Parameters.AddWithValue("@id", last_id);
                comm.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                MessageBox.Show("保存出错：" + ex.Message + "！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                conn.Close();

            }


        }

        /// <summary>
        /// Assigning URL hands the selected path to the player; once playback starts,
        /// PlayStateChange marks that row and locks the edit controls.
        /// </summary>
        private void MenuOpenCurLine_Click(object sender, EventArgs e)
        {

            if (txt_play_state.Text == "播放")
            {
                MessageBox.Show("正在播放中，禁止进行其他操作，请先停止播放！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }


            int index = 0;

            if (listViewMusic.SelectedItems.Count > 0)
            {
                index = listViewMusic.SelectedItems[0].Index;
                axWindowsMediaPlayer1.URL = listViewMusic.Items[index].Tag.ToString();
            }

        }

        /// <summary>
        /// Not blocked while playing, and PlayStateChange never disables this menu item.
        /// </summary>
        private void MenuOpenCurPath_Click(object sender, EventArgs e)
        {
            int index = 0;

            if (listViewMusic.SelectedItems.Count > 0)
            {
                index = listViewMusic.SelectedItems[0].Index;

                string path = listViewMusic.Items[index].Tag.ToString();

                // The length passed drops the file name and one separator from the path: for
                // D:\Music\song.mp3, 17 - (8 + 1) = 8, the length of D:\Music.
                string folder = Data.Left(path, path.Length - (listViewMusic.Items[index].SubItems[1].Text.Length + 1));


                try
                {
                    // The folder is quoted so paths with spaces reach explorer as one argument.
                    System.Diagnostics.Process.Start("explorer.exe", "\"" + folder + "\"");
                }
                catch (Exception ex)
                {
                    MessageBox.Show("无法打开窗口，错误" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);

                }

            }

        }

        private void MenuAddNewServerFile_Click(object sender, EventArgs e)
        {
            // Shares the add handler, including its playback check.
            btn_save_file_path_Click(sender, e);
        }

        private void btn_del_current_line_Click(object sender, EventArgs e)
        {
            // Both routes run the same playback check and save.
            MenuDelCurLine_Click(sender, e);
        }

        /// <summary>
        /// Unlike the other edits this does not call ModifyMusicListSort; after confirmation it
        /// empties the ListView, the player's current playlist and the whole table directly.
        /// </summary>
        private void btn_del_all_lines_Click(object sender, EventArgs e)
        {

            if (txt_play_state.Text == "播放")
            {
                MessageBox.Show("正在播放中，禁止进行其他操作，请先停止播放！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            DialogResult result = MessageBox.Show("您确定要删除上面所有的歌曲吗？", "系统提醒",
                                  MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                    if (result == DialogResult.Cancel)
                    {
                        return;
                    }



            listViewMusic.Items.Clear();


            //刷新歌曲列表
            try
            {
                // A failure to clear the player playlist is ignored and the table delete still
                // runs.
                axWindowsMediaPlayer1.currentPlaylist.clear();
            }
            catch (Exception ex)
            {

            }



            try
            {

                conn.Open();

                string sql = "";

                sql = "delete from music_list";
                OleDbCommand comm = new OleDbCommand(sql, conn);
                comm.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                MessageBox.Show("删除出错：" + ex.Message + "！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                conn.Close();

            }

        }

        private void FormSoundPlayList_SizeChanged(object sender, EventArgs e)
        {

            // Enforces a 600 by 400 minimum by resetting Width or Height whenever a resize shrinks
            // them below it.
            if (this.Width < 600)
                this.Width = 600;
            if (this.Height < 400)
                this.Height = 400;

        }

        /// <summary>
        /// Only the playing and stopped states are acted on, matched by the enum name text; any
        /// other state leaves the list and controls as they are.
        /// </summary>
        private void axWindowsMediaPlayer1_PlayStateChange(object sender, AxWMPLib._WMPOCXEvents_PlayStateChangeEvent e)
        {

            int index;
            int flag;

            if (axWindowsMediaPlayer1.playState.ToString() == "wmppsPlaying" )
            {

                // Loop mode is taken from the checkbox each time playback starts; the checkbox is
                // then disabled, so it cannot change during play.
                if (chk_loop_play.Checked)
                { 
                    //启用循环功能
                    axWindowsMediaPlayer1.settings.setMode("loop", true);
                }
                else              
                { 
                    //禁用循环功能
                    axWindowsMediaPlayer1.settings.setMode("loop", false);
                }

                

                txt_play_state.Text = "播放";

                //播放时禁用某些按钮
                btn_save_file_path.Enabled = false;
                btn_del_current_line.Enabled = false;
                btn_del_all_lines.Enabled = false;
                chk_loop_play.Enabled = false;

                // The open-folder and stop menu items stay enabled, so stopping remains possible
                // from the menu.
                MenuAddNewServerFile.Enabled = false;
                MenuDelCurLine.Enabled = false;
                MenuOpenCurLine.Enabled = false;

                //更改播放状态

                flag = 0;  //用于判断选中的行是否与当前播放项一致，若相同则播放所选中的行  0=不相同，1=相同
                // The playing mark always moves to the row whose path matches the player's
                // sourceURL. If the selected row is already the playing file, the highlight is left
                // as it is; otherwise it moves to that row too.
                if (listViewMusic.SelectedItems.Count > 0)
                {
                    index = listViewMusic.SelectedItems[0].Index;
                    if (axWindowsMediaPlayer1.currentMedia.getItemInfo("sourceURL") == listViewMusic.Items[index].Tag.ToString())
                    {
                        flag = 1;
                    }
                }


                {

                    foreach (ListViewItem myiitem in listViewMusic.Items)
                    {
                        if (axWindowsMediaPlayer1.currentMedia.getItemInfo("sourceURL") == myiitem.Tag.ToString())
                        {
                            // The status column, index 3, shows the playing mark, and the matching
                            // row turns blue.
                            myiitem.SubItems[3].Text = "播放中";
                            myiitem.ForeColor = Color.Blue;

                            if (flag == 0) { myiitem.Selected = true; listViewMusic.Select(); }

                        }
                        else
                        {
                            myiitem.SubItems[3].Text = "";
                            myiitem.ForeColor = Color.Black;

                            if (flag == 0) myiitem.Selected = false;
                        }



                    }
                
                }



            }

            if (axWindowsMediaPlayer1.playState.ToString() == "wmppsStopped")
            {

                // Stopping clears every mark and selection, unlike the playing branch which keeps
                // a user selection that already matches.
                foreach (ListViewItem myiitem in listViewMusic.Items)
                {

                    myiitem.SubItems[3].Text = "";
                    myiitem.ForeColor = Color.Black;

                    myiitem.Selected = false;
                }

                // Resetting the flag re-opens the add, delete and preview handlers.
                txt_play_state.Text = "停止";

                btn_save_file_path.Enabled = true;
                btn_del_current_line.Enabled = true;
                btn_del_all_lines.Enabled = true;
                chk_loop_play.Enabled = true;


                MenuAddNewServerFile.Enabled = true;
                MenuDelCurLine.Enabled = true;
                MenuOpenCurLine.Enabled = true;

            }



        }

        /// <summary>
        /// Stops the player and repeats the reset of the stopped branch of PlayStateChange here. If
        /// stop throws, the reset below is skipped without any message.
        /// </summary>
        private void MenuStopMusic_Click(object sender, EventArgs e)
        {

            try
            {

                axWindowsMediaPlayer1.Ctlcontrols.stop();

                foreach (ListViewItem myiitem in listViewMusic.Items)
                {
                    myiitem.SubItems[3].Text = "";
                    myiitem.ForeColor = Color.Black;

                    myiitem.Selected = false;
                }

                txt_play_state.Text = "停止";

                btn_save_file_path.Enabled = true;
                btn_del_current_line.Enabled = true;
                btn_del_all_lines.Enabled = true;
                chk_loop_play.Enabled = true;


                MenuAddNewServerFile.Enabled = true;
                MenuDelCurLine.Enabled = true;
                MenuOpenCurLine.Enabled = true;
 
            }
            catch (Exception ex)
            {
 
            }

        }

        private void axWindowsMediaPlayer1_Enter(object sender, EventArgs e)
        {

        }



    }
}
