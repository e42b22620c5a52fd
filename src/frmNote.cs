/*
 * Keeps the user's quick notes. The first tab holds a web page for the work memo, and up to ten
 * more tabs hold plain-text pages stored in the memo_file table of an Access database beside the
 * executable. Loading turns each row into a tab with a multiline TextBox. Each page fills one of
 * ten numbered slots (tab_numN, oldStringN, txt_objN), chosen by its tab_num key. Selecting a tab
 * copies its Tag key into the hidden textBox1 and points txt_obj at that page's box; save, search,
 * rename and delete all read that state. Saves write only slots whose text differs from
 * oldStringN. A user close saves every slot and hides the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Diagnostics;

namespace SYBELOR
{
    public partial class frmNote : BaseForm
    {
        public frmNote()
        {
            // Only builds the designer controls. The note pages and their slots are filled later,
            // in frmNote_Load.
            InitializeComponent();
        }

        /// <summary>
        /// One connection is shared by every database step, and each step opens and closes it.
        /// exePath is static, so it is set before this instance initializer runs, even though it is
        /// declared below.
        /// </summary>
        private OleDbConnection conn = new OleDbConnection("provider=Microsoft.Jet.OLEDB.4.0;data source=" + exePath + "\\jalnevik.mdb");
        static string exePath = Application.StartupPath;//程序启动目录
        /// <summary>
        /// Start offset of the next search. It is kept between clicks and starts again at 0 when
        /// another tab is selected.
        /// </summary>
        int index = 0;
        /// <summary>
        /// The index of the tab last right-clicked, which the rename handler uses. Only
        /// tabControl_main_MouseDown sets it, and it starts at 0, the memo page.
        /// </summary>
        private int select_tab_i = 0;

        /// <summary>
        /// tab_numN is the key of slot N: "" while the slot is free, "txtNoteN" once taken.
        /// btn_new_file_Click refuses a new page only when all ten are non-empty. tab_num is a
        /// scratch key for the row or page being handled.
        /// </summary>
        private String tab_num = "", tab_num0 = "", tab_num1 = "", tab_num2 = "", tab_num3 = "", tab_num4 = "", tab_num5 = "", tab_num6 = "", tab_num7 = "", tab_num8 = "", tab_num9 = "";
        /// <summary>
        /// oldStringN is slot N's text as last loaded or saved, and SaveFile compares it with the
        /// box to decide whether to write. oldString is scratch during loading.
        /// </summary>
        string oldString = "", oldString0 = "", oldString1 = "", oldString2 = "", oldString3 = "", oldString4 = "", oldString5 = "", oldString6 = "", oldString7 = "", oldString8 = "", oldString9 = "";
        /// <summary>
        /// txt_objN is slot N's TextBox, or the hidden txtNote while the slot is free, so the
        /// TextBox casts in SaveFile always have a box to read. txt_obj is the box of the current
        /// page and the one searched.
        /// </summary>
        private object txt_obj, txt_obj0, txt_obj1, txt_obj2, txt_obj3, txt_obj4, txt_obj5, txt_obj6, txt_obj7, txt_obj8, txt_obj9;

        private void frmNote_Load(object sender, EventArgs e)
        {
            // Every slot starts on the empty hidden txtNote. For a slot with no row,
            // SaveFile("all") then reads "" against an oldString of "" and finds nothing to write.
            txt_obj0 = txtNote; txt_obj1 = txtNote; txt_obj2 = txtNote; txt_obj3 = txtNote; txt_obj4 = txtNote; txt_obj5 = txtNote; txt_obj6 = txtNote; txt_obj7 = txtNote; txt_obj8 = txtNote; txt_obj9 = txtNote;
            // The first tab's browser opens the server's memo editor at Data.MISIP, passing the
            // user name and a token from Data.TokenKey in the query string.
            webBrowser_memo.Navigate("http://" + Data.MISIP + "/mis/personal_memo/memo_edit_pc.asp?username=" + Data.UserName + "&tokenusername=" + Data.UserName + "&TokenKey=" + Data.TokenKey(""));
            //加载备忘录记事本文件
            try
            {
                // Opening inside the try sends a missing or unreadable database file to the catch
                // below.
                conn.Open();

                string strCmd = null;
                OleDbDataReader myReader = null;

                // Rows come back in file_sort order, and new pages store a file_sort taken from
                // their key, so tabs are rebuilt in a stable order.
                strCmd = "select tab_num,file_name,file_content,file_sort from memo_file order by file_sort";
                OleDbCommand myCmd = new OleDbCommand(strCmd, conn);
                myReader = myCmd.ExecuteReader();
                while (myReader.Read())
                {
                    int placed = 0;
                    // This key becomes both the box's Name and the tab's Tag. Later handlers match
                    // the Tag against the slot keys to find a page's box.
                    tab_num = myReader.GetValue(0).ToString();
                    string file_name = myReader.GetValue(1).ToString();
                    // Stored content passes through Data.Ntext2Html before display, and SaveFile
                    // passes box text through Data.Html2Ntext before writing. The slot keeps this
                    // displayed form, so an unedited page compares equal and is not rewritten.
                    oldString = Data.Ntext2Html(myReader.GetValue(2).ToString());
                    //动态生成textbox;
                    TextBox tx1 = new TextBox();//生成multi行的文本框 
                    tx1.AcceptsReturn = true;   //设置接收回车键 
                    tx1.AcceptsTab = true;      //设置接收tab键的响应 
                    tx1.Dock = DockStyle.Fill;
                    tx1.BorderStyle = BorderStyle.Fixed3D;
                    tx1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)134);
                    tx1.Location = new System.Drawing.Point(3, 3);
                    tx1.Multiline = true;
                    tx1.Text = oldString;
                    tx1.Name = tab_num;
                    tx1.ScrollBars = ScrollBars.Vertical;
                    tx1.Size = new System.Drawing.Size(728, 436);
                    // Each box takes the shared Ctrl+A handler, and its KeyDown goes straight to
                    // the form's Ctrl+S handler, so saving works while the box has focus.
                    tx1.KeyUp += new System.Windows.Forms.KeyEventHandler(txtNote_KeyUp);   //文本框响应事件
                    tx1.KeyDown += new System.Windows.Forms.KeyEventHandler(frmNote_KeyDown);   //文本框响应事件
                    // placed lets a row fill at most one slot. A row whose tab_num is none of txtNote0
                    // to txtNote9 still gets a tab, but no slot holds its box.
                    if ((tab_num == "txtNote0") && (placed == 0)) { tab_num0 = "txtNote0"; oldString0 = oldString; txt_obj0 = tx1; placed = 1; }
                    if ((tab_num == "txtNote1") && (placed == 0)) { tab_num1 = "txtNote1"; oldString1 = oldString; txt_obj1 = tx1; placed = 1; }
                    if ((tab_num == "txtNote2") && (placed == 0)) { tab_num2 = "txtNote2"; oldString2 = oldString; txt_obj2 = tx1; placed = 1; }
                    if ((tab_num == "txtNote3") && (placed == 0)) { tab_num3 = "txtNote3"; oldString3 = oldString; txt_obj3 = tx1; placed = 1; }
                    if ((tab_num == "txtNote4") && (placed == 0)) { tab_num4 = "txtNote4"; oldString4 = oldString; txt_obj4 = tx1; placed = 1; }
                    if ((tab_num == "txtNote5") && (placed == 0)) { tab_num5 = "txtNote5"; oldString5 = oldString; txt_obj5 = tx1; placed = 1; }
                    if ((tab_num == "txtNote6") && (placed == 0)) { tab_num6 = "txtNote6"; oldString6 = oldString; txt_obj6 = tx1; placed = 1; }
                    if ((tab_num == "txtNote7") && (placed == 0)) { tab_num7 = "txtNote7"; oldString7 = oldString; txt_obj7 = tx1; placed = 1; }
                    if ((tab_num == "txtNote8") && (placed == 0)) { tab_num8 = "txtNote8"; oldString8 = oldString; txt_obj8 = tx1; placed = 1; }
                    if ((tab_num == "txtNote9") && (placed == 0)) { tab_num9 = "txtNote9"; oldString9 = oldString; txt_obj9 = tx1; placed = 1; }

                    //动态生成TabPage
                    TabPage tb0 = new TabPage();
                    // Setting the page's Parent appends it after the designer's memo tab, and
                    // setting the box's Parent puts the box on that page.
                    tb0.Name = "Tab" + tab_num;
                    tb0.Tag = tab_num;
                    tb0.Text = file_name;
                    tb0.Parent = tabControl_main;
                    tx1.Parent = tb0;   //新生成的textbox指向所在的TabPage
                }
                myReader.Close();
            }
            catch (Exception ex)
            {
                // Any failure while opening or reading the database shows this message and then
                // ends the process, so the form never finishes loading.
                MessageBox.Show("本程序配置数据文件(" + Application.StartupPath + "\\jalnevik.mdb)遗失或版本太旧，请重新安装本程序！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Process.GetCurrentProcess().Kill();
                System.Environment.Exit(0);
                return;
            }
            finally
            {
                // Runs on both paths, so the shared connection is left closed for the next
                // handler.
                conn.Close();
            }
            //让第一个页面为工作备忘录
            txt_obj = txtNote;
            // Loaded pages were appended after the designer's tab, so index 0 is still the browser
            // page. Its "MemoNote" Tag is what hides search and blocks rename and delete for it.
            // txt_obj starts on the empty placeholder, so a search before any tab is chosen finds
            // no text and does nothing.
            tabControl_main.TabPages[0].Tag = "MemoNote";
            tabControl_main.TabPages[0].Text = "工作备忘录";
            tabControl_main.TabPages[0].Select();
            webBrowser_memo.Focus();
        }

        //保存文件
        private void SaveFile(string SaveFlag)
        {
            // First asks the memo web page to save itself by calling its save_from script, then
            // saves the note pages.
            webBrowser_memo.Document.InvokeScript("save_from");
            
            //获得当前页面的索引号
            tab_num = textBox1.Text.ToString();
            // The current page's key was copied into textBox1 by the last tab selection. flag
            // stops matching after a slot is found in "one" mode. AllowSave is set when any slot
            // changed, and changedN marks each changed slot.
            int flag = 0, AllowSave = 0, changed0 = 0, changed1 = 0, changed2 = 0, changed3 = 0, changed4 = 0, changed5 = 0, changed6 = 0, changed7 = 0, changed8 = 0, changed9 = 0;
            string str = "", str0 = "", str1 = "", str2 = "", str3 = "", str4 = "", str5 = "", str6 = "", str7 = "", str8 = "", str9 = "";
            // In "one" mode only the slot whose key equals tab_num is read. In "all" mode the
            // SaveFlag test is true on every line, so all ten are read whatever flag holds. For
            // example, with tab_num "txtNote3" and "one", only slot 3 is read, and only if its
            // text differs from oldString3 is it marked. With the memo page current, no key
            // matches and nothing is written.
            if (((tab_num == "txtNote0") && (flag == 0)) || (SaveFlag == "all")) { str = ((TextBox)txt_obj0).Text.ToString(); if (oldString0 != str) { AllowSave = 1; changed0 = 1; } oldString0 = str; str0 = str; flag = 1; }
            if (((tab_num == "txtNote1") && (flag == 0)) || (SaveFlag == "all")) { str = ((TextBox)txt_obj1).Text.ToString(); if (oldString1 != str) { AllowSave = 1; changed1 = 1; } oldString1 = str; str1 = str; flag = 1; }
            if (((tab_num == "txtNote2") && (flag == 0)) || (SaveFlag == "all")) { str = ((TextBox)txt_obj2).Text.ToString(); if (oldString2 != str) { AllowSave = 1; changed2 = 1; } oldString2 = str; str2 = str; flag = 1; }
            if (((tab_num == "txtNote3") && (flag == 0)) || (SaveFlag == "all")) { str = ((TextBox)txt_obj3).Text.ToString(); if (oldString3 != str) { AllowSave = 1; changed3 = 1; } oldString3 = str; str3 = str; flag = 1; }
            if (((tab_num == "txtNote4") && (flag == 0)) || (SaveFlag == "all")) { str = ((TextBox)txt_obj4).Text.ToString(); if (oldString4 != str) { AllowSave = 1; changed4 = 1; } oldString4 = str; str4 = str; flag = 1; }
            if (((tab_num == "txtNote5") && (flag == 0)) || (SaveFlag == "all")) { str = ((TextBox)txt_obj5).Text.ToString(); if (oldString5 != str) { AllowSave = 1; changed5 = 1; } oldString5 = str; str5 = str; flag = 1; }
            if (((tab_num == "txtNote6") && (flag == 0)) || (SaveFlag == "all")) { str = ((TextBox)txt_obj6).Text.ToString(); if (oldString6 != str) { AllowSave = 1; changed6 = 1; } oldString6 = str; str6 = str; flag = 1; }
            if (((tab_num == "txtNote7") && (flag == 0)) || (SaveFlag == "all")) { str = ((TextBox)txt_obj7).Text.ToString(); if (oldString7 != str) { AllowSave = 1; changed7 = 1; } oldString7 = str; str7 = str; flag = 1; }
            if (((tab_num == "txtNote8") && (flag == 0)) || (SaveFlag == "all")) { str = ((TextBox)txt_obj8).Text.ToString(); if (oldString8 != str) { AllowSave = 1; changed8 = 1; } oldString8 = str; str8 = str; flag = 1; }
            if (((tab_num == "txtNote9") && (flag == 0)) || (SaveFlag == "all")) { str = ((TextBox)txt_obj9).Text.ToString(); if (oldString9 != str) { AllowSave = 1; changed9 = 1; } oldString9 = str; str9 = str; flag = 1; }

            // The database is opened only when at least one slot changed, so Ctrl+S on an
            // unchanged page costs no database work.
            if (AllowSave == 1)
            {
                try
                {
                    conn.Open();
                    string strCmd = "";
                    // One timestamp in the culture's general date/time pattern ("G") is shared by
                    // every row written in this save.
                    string input_time = DateTime.Now.ToString("G");
                    OleDbCommand myCmd;

                    // Each changed slot gets its own UPDATE, keyed by that slot's fixed key, so
                    // rows map one-to-one onto slots.
                    if (changed0 == 1)
                    {
                        strCmd = "update memo_file set file_content='" + Data.Html2Ntext(str0) + "',input_time='" + input_time + "' where tab_num='txtNote0'";
                        myCmd = new OleDbCommand(strCmd, conn);
                        myCmd.ExecuteNonQuery();
                    }
                    if (changed1 == 1)
                    {
                        strCmd = "update memo_file set file_content='" + Data.Html2Ntext(str1) + "',input_time='" + input_time + "' where tab_num='txtNote1'";
                        myCmd = new OleDbCommand(strCmd, conn);
                        myCmd.ExecuteNonQuery();
                    }
                    if (changed2 == 1)
                    {
                        strCmd = "update memo_file set file_content='" + Data.Html2Ntext(str2) + "',input_time='" + input_time + "' where tab_num='txtNote2'";
                        myCmd = new OleDbCommand(strCmd, conn);
                        myCmd.ExecuteNonQuery();
                    }
                    if (changed3 == 1)
                    {
                        strCmd = "update memo_file set file_content='" + Data.Html2Ntext(str3) + "',input_time='" + input_time + "' where tab_num='txtNote3'";
                        myCmd = new OleDbCommand(strCmd, conn);
                        myCmd.ExecuteNonQuery();
                    }
                    if (changed4 == 1)
                    {
                        strCmd = "update memo_file set file_content='" + Data.Html2Ntext(str4) + "',input_time='" + input_time + "' where tab_num='txtNote4'";
                        myCmd = new OleDbCommand(strCmd, conn);
                        myCmd.ExecuteNonQuery();
                    }
                    if (changed5 == 1)
                    {
                        strCmd = "update memo_file set file_content='" + Data.Html2Ntext(str5) + "',input_time='" + input_time + "' where tab_num='txtNote5'";
                        myCmd = new OleDbCommand(strCmd, conn);
                        myCmd.ExecuteNonQuery();
                    }
                    if (changed6 == 1)
                    {
                        strCmd = "update memo_file set file_content='" + Data.Html2Ntext(str6) + "',input_time='" + input_time + "' where tab_num='txtNote6'";
                        myCmd = new OleDbCommand(strCmd, conn);
                        myCmd.ExecuteNonQuery();
                    }
                    if (changed7 == 1)
                    {
                        strCmd = "update memo_file set file_content='" + Data.Html2Ntext(str7) + "',input_time='" + input_time + "' where tab_num='txtNote7'";
                        myCmd = new OleDbCommand(strCmd, conn);
                        myCmd.ExecuteNonQuery();
                    }
                    if (changed8 == 1)
                    {
                        strCmd = "update memo_file set file_content='" + Data.Html2Ntext(str8) + "',input_time='" + input_time + "' where tab_num='txtNote8'";
                        myCmd = new OleDbCommand(strCmd, conn);
                        myCmd.ExecuteNonQuery();
                    }
                    if (changed9 == 1)
                    {
                        strCmd = "update memo_file set file_content='" + Data.Html2Ntext(str9) + "',input_time='" + input_time + "' where tab_num='txtNote9'";
                        myCmd = new OleDbCommand(strCmd, conn);
                        myCmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    // The return still runs the finally, so the connection is closed after a
                    // failed write too.
                    MessageBox.Show("保存出错：" + ex.Message + "！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        //保存文件事件
        private void frmNote_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every slot is saved on any close. A close started by the user is then cancelled and
            // the form only hidden, so its pages and slots stay live; other close reasons let the
            // form close after the save.
            SaveFile("all");
            if (e.CloseReason == CloseReason.UserClosing)
            {
                this.Visible = false;
                e.Cancel = true;
            }
        }

        //设置快捷键
        private void frmNote_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+S saves only the current page, unlike closing, which saves all.
            if (e.Control && e.KeyCode == Keys.S) { SaveFile("one"); }
        }

        //搜索事件
        private void btn_Search_Click(object sender, EventArgs e)
        {
            // Needs both a search key and text in the current box. Searching is skipped while the
            // hidden placeholder is current, because its text is empty.
            if (txt_search_key.Text.ToString() != "" && ((TextBox)txt_obj).Text.ToString() != "")
            {
                // The search starts at index. After a hit, index moves one past the match start,
                // so overlapping hits are found. For example, key "aa" in "aaaa" hits at 0, 1,
                // then 2. An offset past the end of a text since shortened by editing searches
                // from the end, so it misses and starts over.
                index = ((TextBox)txt_obj).Text.IndexOf(txt_search_key.Text, Math.Min(index, ((TextBox)txt_obj).Text.Length));
                // With no further match, the offset goes back to 0 and the selection is cleared,
                // so the next click searches from the top again.
                if (index < 0)
                {
                    index = 0;
                    ((TextBox)txt_obj).SelectionStart = 0;
                    ((TextBox)txt_obj).SelectionLength = 0;
                    MessageBox.Show("已搜索到文档结尾！", "搜索结束", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    ((TextBox)txt_obj).SelectionStart = index;
                    ((TextBox)txt_obj).SelectionLength = txt_search_key.Text.Length;
                    ((TextBox)txt_obj).Focus();
                    ((TextBox)txt_obj).Select(index, txt_search_key.Text.Length);
                    ((TextBox)txt_obj).ScrollToCaret();
                    index += 1;
                }
            }
        }
        private void txt_search_key_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the key box runs the same search as clicking the icon, and so continues
            // from the saved offset.
            if (e.KeyCode == Keys.Enter) btn_Search_Click(sender, e);
        }

        //新建TabPage
        private void btn_new_file_Click(object sender, EventArgs e)
        {
            // Set once a free slot is taken, so only the lowest free slot is used.
            int flag = 0;
            // Ten pages is the limit, because there are only ten slots. A slot freed by delete
            // lets creation work again.
            if ((tab_num0 != "") && (tab_num1 != "") && (tab_num2 != "") && (tab_num3 != "") && (tab_num4 != "") && (tab_num5 != "") && (tab_num6 != "") && (tab_num7 != "") && (tab_num8 != "") && (tab_num9 != ""))
            {
                MessageBox.Show("最多只允许创建10个页面，请删除部分页面或直接更改页面！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else
            {
                //动态生成textbox;
                TextBox tx0 = new TextBox();
                tx0.AcceptsReturn = true;   //设置接收回车键 
                tx0.AcceptsTab = true;      //设置接收tab键的响应 
                tx0.Dock = DockStyle.Fill;
                tx0.BorderStyle = BorderStyle.Fixed3D;
                tx0.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)134);
                tx0.Location = new System.Drawing.Point(3, 3);
                tx0.Multiline = true;
                tx0.Text = "";
                tx0.ScrollBars = ScrollBars.Vertical;
                tx0.Size = new System.Drawing.Size(728, 436);
                tx0.KeyUp += new System.Windows.Forms.KeyEventHandler(txtNote_KeyUp);   //文本框响应事件
                tx0.KeyDown += new System.Windows.Forms.KeyEventHandler(frmNote_KeyDown);   //文本框响应事件

                // The first empty key wins. For example, with slots 0 and 1 taken and slot 2 freed
                // by an earlier delete, the new page becomes txtNote2. txt_obj is pointed at the
                // new box so search works on it at once.
                if ((tab_num0 == "") && (flag == 0)) { tab_num0 = "txtNote0"; tab_num = tab_num0; txt_obj = tx0; txt_obj0 = tx0; flag = 1; }
                if ((tab_num1 == "") && (flag == 0)) { tab_num1 = "txtNote1"; tab_num = tab_num1; txt_obj = tx0; txt_obj1 = tx0; flag = 1; }
                if ((tab_num2 == "") && (flag == 0)) { tab_num2 = "txtNote2"; tab_num = tab_num2; txt_obj = tx0; txt_obj2 = tx0; flag = 1; }
                if ((tab_num3 == "") && (flag == 0)) { tab_num3 = "txtNote3"; tab_num = tab_num3; txt_obj = tx0; txt_obj3 = tx0; flag = 1; }
                if ((tab_num4 == "") && (flag == 0)) { tab_num4 = "txtNote4"; tab_num = tab_num4; txt_obj = tx0; txt_obj4 = tx0; flag = 1; }
                if ((tab_num5 == "") && (flag == 0)) { tab_num5 = "txtNote5"; tab_num = tab_num5; txt_obj = tx0; txt_obj5 = tx0; flag = 1; }
                if ((tab_num6 == "") && (flag == 0)) { tab_num6 = "txtNote6"; tab_num = tab_num6; txt_obj = tx0; txt_obj6 = tx0; flag = 1; }
                if ((tab_num7 == "") && (flag == 0)) { tab_num7 = "txtNote7"; tab_num = tab_num7; txt_obj = tx0; txt_obj7 = tx0; flag = 1; }
                if ((tab_num8 == "") && (flag == 0)) { tab_num8 = "txtNote8"; tab_num = tab_num8; txt_obj = tx0; txt_obj8 = tx0; flag = 1; }
                if ((tab_num9 == "") && (flag == 0)) { tab_num9 = "txtNote9"; tab_num = tab_num9; txt_obj = tx0; txt_obj9 = tx0; flag = 1; }
                tx0.Name = tab_num;

                //动态生成TabPage
                TabPage tb0 = new TabPage();
                tb0.Name = "Tab" + tab_num;
                tb0.Tag = tab_num;
                // Data.Right(tab_num, 1) supplies the title suffix here and the file_sort value in
                // the insert below, both taken from the slot key.
                tb0.Text = "未命名 " + Data.Right(tab_num, 1);
                tb0.Parent = tabControl_main;
                tx0.Parent = tb0;   //新生成的textbox指向所在的TabPage
                tx0.Show();
                // Selecting the new tab raises SelectedIndexChanged, which copies the new key into
                // textBox1 and updates the title and search offset.
                this.tabControl_main.SelectedTab = tb0;
                txt_search_key.Visible = true;
                pic_search.Visible = true;

                try
                {
                    conn.Open();
                    string strCmd = "";
                    // The row is inserted with empty content and the page's title as its name.
                    // Later saves only UPDATE rows, so this insert is what gives the slot a row to
                    // write to.
                    strCmd = "insert into memo_file (tab_num,file_name,file_content,input_time,file_sort) values ('" + tab_num + "','" + tb0.Text.ToString() + "','','" + DateTime.Now.ToString("G") + "'," + Data.Right(tab_num, 1) + ")";
                    OleDbCommand myCmd = new OleDbCommand(strCmd, conn);
                    myCmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("保存出错：" + ex.Message + "！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                finally
                {
                    conn.Close();
                }
            }
        }
        //全选文本框
        private void txtNote_KeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+A with no other modifier selects all text in whichever note box sent the key.
            if ((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.A))
            {
                ((TextBox)sender).SelectAll();
            }
        }

        /// <summary>
        /// A right-click on a tab header prepares that tab for the context menu: it selects the
        /// tab, sets which menu items apply, and records its index and key for rename and delete.
        /// </summary>
        private void tabControl_main_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Only a click inside a header rectangle matches. A right-click elsewhere leaves
                // the earlier selection and menu state as they were.
                for (int i = 0; i < tabControl_main.TabPages.Count; i++)
                {
                    if (tabControl_main.GetTabRect(i).Contains(new Point(e.X, e.Y)))
                    {
                        // The memo page cannot be renamed or deleted and has no search. Every
                        // other page enables both menu items and shows the search controls.
                        if (tabControl_main.TabPages[i].Tag.ToString() == "MemoNote") { menu_change_page_name.Enabled = false; Menu_del_page.Enabled = false; txt_search_key.Visible = false; pic_search.Visible = false; }
                        else { menu_change_page_name.Enabled = true; Menu_del_page.Enabled = true; txt_search_key.Visible = true; pic_search.Visible = true; }
                        // If the tab was not already selected, this raises SelectedIndexChanged,
                        // which does much of the same mapping. The lines below still set the state
                        // when the tab was already selected and no event fires.
                        this.tabControl_main.SelectedTab = tabControl_main.TabPages[i];
                        // Rename reads this index, so it must name the same tab whose key goes
                        // into textBox1 below.
                        select_tab_i = i;
                        this.Text = "快捷记事本 - " + tabControl_main.TabPages[select_tab_i].Text;
                        textBox1.Text = tabControl_main.TabPages[select_tab_i].Tag.ToString();
                        if (tab_num0 == textBox1.Text.ToString()) txt_obj = txt_obj0;
                        if (tab_num1 == textBox1.Text.ToString()) txt_obj = txt_obj1;
                        if (tab_num2 == textBox1.Text.ToString()) txt_obj = txt_obj2;
                        if (tab_num3 == textBox1.Text.ToString()) txt_obj = txt_obj3;
                        if (tab_num4 == textBox1.Text.ToString()) txt_obj = txt_obj4;
                        if (tab_num5 == textBox1.Text.ToString()) txt_obj = txt_obj5;
                        if (tab_num6 == textBox1.Text.ToString()) txt_obj = txt_obj6;
                        if (tab_num7 == textBox1.Text.ToString()) txt_obj = txt_obj7;
                        if (tab_num8 == textBox1.Text.ToString()) txt_obj = txt_obj8;
                        if (tab_num9 == textBox1.Text.ToString()) txt_obj = txt_obj9;
                        break;
                    }
                }
            }
        }

        private void Menu_new_page_Click(object sender, EventArgs e)
        {
            // Reuses the button handler, which does not read its sender or event arguments.
            btn_new_file_Click(null, null);
        }

        private void menu_change_page_name_Click(object sender, EventArgs e)
        {
            // An empty result leaves the name unchanged in the tab, the title and the database.
            string return_txt = Input.InputBox.ShowInputBox("请输入新名称", "当前名称：\n\n" + tabControl_main.TabPages[select_tab_i].Text);
            if (return_txt != "")
            {
                tabControl_main.TabPages[select_tab_i].Text = return_txt;
                this.Text = "快捷记事本 - " + return_txt;
                try
                {
                    conn.Open();
                    string strCmd = "";
                    // OleDb binds ? placeholders by position, not by name, so the parameters must
                    // be added in this order: file_name, then tab_num.
                    strCmd = "update memo_file set file_name=? where tab_num=?";
                    OleDbCommand myCmd = new OleDbCommand(strCmd, conn);
                    myCmd.Parameters.AddWithValue("@file_name", return_txt);
                    // The key comes from textBox1, which the right-click set for the same tab as
                    // select_tab_i.
                    myCmd.Parameters.AddWithValue("@tab_num", textBox1.Text.ToString());
                    myCmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("保存出错：" + ex.Message + "！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        private void tabControl_main_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on every selection change, including those made by code, and keeps the title,
            // current key and search state in step with the visible tab.
            this.Text = "快捷记事本 - " + this.tabControl_main.SelectedTab.Text;
            textBox1.Text = this.tabControl_main.SelectedTab.Tag.ToString();
            index = 0;   // the search offset belongs to the page it was found on
            // Search is hidden on the browser page, which has no note box.
            if (textBox1.Text.ToString() == "MemoNote") { txt_search_key.Visible = false; pic_search.Visible = false; }
            else { txt_search_key.Visible = true; pic_search.Visible = true; }
            // The page's key picks its slot box as the target for search. Keys are distinct, so at
            // most one line matches.
            if (tab_num0 == textBox1.Text.ToString()) txt_obj = txt_obj0;
            if (tab_num1 == textBox1.Text.ToString()) txt_obj = txt_obj1;
            if (tab_num2 == textBox1.Text.ToString()) txt_obj = txt_obj2;
            if (tab_num3 == textBox1.Text.ToString()) txt_obj = txt_obj3;
            if (tab_num4 == textBox1.Text.ToString()) txt_obj = txt_obj4;
            if (tab_num5 == textBox1.Text.ToString()) txt_obj = txt_obj5;
            if (tab_num6 == textBox1.Text.ToString()) txt_obj = txt_obj6;
            if (tab_num7 == textBox1.Text.ToString()) txt_obj = txt_obj7;
            if (tab_num8 == textBox1.Text.ToString()) txt_obj = txt_obj8;
            if (tab_num9 == textBox1.Text.ToString()) txt_obj = txt_obj9;
        }

        private void Menu_del_page_Click(object sender, EventArgs e)
        {
            // The selected tab is the one that was right-clicked, because the right-click selected
            // it before the menu was used.
            textBox1.Text = this.tabControl_main.SelectedTab.Tag.ToString();
            // The browser page is refused here as well as through its disabled menu item.
            if (textBox1.Text.ToString() == "MemoNote")
            {
                MessageBox.Show("初始页面必须保留，禁止删除！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                DialogResult r = MessageBox.Show("您确定要删除本页面吗？\n\n本操作将彻底删除本页面并且无法恢复，请慎重操作。", "确认删除", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (r == DialogResult.OK)
                {
                    //删除数据
                    try
                    {
                        conn.Open();
                        string strCmd = "";
                        // The row is deleted first. If that fails, the return leaves the tab and
                        // its slot untouched.
                        strCmd = "delete from memo_file where tab_num='" + textBox1.Text.ToString() + "'";
                        OleDbCommand myCmd = new OleDbCommand(strCmd, conn);
                        myCmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("删除出错：" + ex.Message + "！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    finally
                    {
                        conn.Close();
                    }

                    // Freeing the slot puts its key back to "" so a new page can take it, and puts
                    // its box back to the hidden placeholder so SaveFile can still cast and read
                    // it.
                    if (textBox1.Text.ToString() == "txtNote0") { tab_num0 = ""; txt_obj0 = txtNote; }
                    if (textBox1.Text.ToString() == "txtNote1") { tab_num1 = ""; txt_obj1 = txtNote; }
                    if (textBox1.Text.ToString() == "txtNote2") { tab_num2 = ""; txt_obj2 = txtNote; }
                    if (textBox1.Text.ToString() == "txtNote3") { tab_num3 = ""; txt_obj3 = txtNote; }
                    if (textBox1.Text.ToString() == "txtNote4") { tab_num4 = ""; txt_obj4 = txtNote; }
                    if (textBox1.Text.ToString() == "txtNote5") { tab_num5 = ""; txt_obj5 = txtNote; }
                    if (textBox1.Text.ToString() == "txtNote6") { tab_num6 = ""; txt_obj6 = txtNote; }
                    if (textBox1.Text.ToString() == "txtNote7") { tab_num7 = ""; txt_obj7 = txtNote; }
                    if (textBox1.Text.ToString() == "txtNote8") { tab_num8 = ""; txt_obj8 = txtNote; }
                    if (textBox1.Text.ToString() == "txtNote9") { tab_num9 = ""; txt_obj9 = txtNote; }
                    TabPage deltabpage = this.tabControl_main.SelectedTab;
                    // The page, and the box on it, leave the tab control only after the row and
                    // the slot are gone.
                    this.tabControl_main.TabPages.Remove(deltabpage);
                }
            }
        }

    }
}
