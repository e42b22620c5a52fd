/*
 * Loads local settings from the Jet database file into Data and the server boxes, then checks the
 * account against the office web server over HTTP. On a login_ok reply with at least seven fields
 * it fills Data with the user's details. Shown starts an automatic login through the same click
 * handler when both command-line values are present, and falls back to manual entry if that fails.
 * After a successful login the server addresses are written back to the same table so the next
 * start shows them, and DialogResult OK closes the form.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace SYBELOR
{
    /*
     *  描 述：登录窗口。读取 jalnevik.mdb 的 all_around_value 设置到 Data，
     *        向办公网站服务器核对账号密码（/mis/pc_desk/csharp_user_login.aspx），成功后填写 Data 中的登录用户。
     *        命令行传入 "账号@#@密码SHA1" 时自动登录。
     *        服务器回答：login_ok|姓名|部门|人员编号|可上传文件类型|授权|今日首次登录时间，或 login_error|原因；
     *        授权不是 "licensed" 时为免费体验用户。
     */
    public class FrmLogin : BaseForm
    {
        private System.Windows.Forms.Label label_MISIP;
        private System.Windows.Forms.TextBox txt_MISIP;
        private System.Windows.Forms.Label label_ServerIp;
        private System.Windows.Forms.TextBox txt_ServerIp;
        private System.Windows.Forms.Label label_ServerPort;
        private System.Windows.Forms.TextBox txt_ServerPort;
        private System.Windows.Forms.Label label_UserName;
        private System.Windows.Forms.TextBox txt_UserName;
        private System.Windows.Forms.Label label_PassWord;
        private System.Windows.Forms.TextBox txt_PassWord;
        private System.Windows.Forms.Button btn_login;
        private System.Windows.Forms.Button btn_cancel;

        /// <summary>
        /// One connection serves the whole form; it is opened and closed around each read or update
        /// rather than kept open.
        /// </summary>
        private OleDbConnection conn = new OleDbConnection("provider=Microsoft.Jet.OLEDB.4.0;data source=" + Application.StartupPath + "\\jalnevik.mdb");

        public FrmLogin()
        {
            InitializeComponent();
            // Settings load first so the address boxes are filled before any automatic login reads
            // them in Shown.
            read_settings();
            txt_UserName.Text = Data.auto_login_username;
        }

        //读取本机设置
        private void read_settings()
        {
            try
            {
                conn.Open();
                OleDbCommand cmd = new OleDbCommand("select inner_id,text_1,text_2 from all_around_value", conn);
                OleDbDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    string t1 = dr.GetValue(1).ToString();
                    string t2 = dr.GetValue(2).ToString();
                    // Each row is keyed by inner_id; ids not listed are skipped, so a missing row
                    // leaves the Data default in place.
                    switch (Convert.ToInt32(dr.GetValue(0)))
                    {
                        case 100023: to_int(t1, ref Data.ChatWindowWidth); to_int(t2, ref Data.ChatWindowHeight); break;
                        case 100031: Data.Window_Background_Image = t1; break;
                        case 100101: to_int(t1, ref Data.ExitConfirm); break;
                        case 100102: Data.AcceptIPMsg = t1; break;
                        case 100103: Data.NewMsgCloseJITAlert = t1; break;
                        case 100104: Data.ResearchStyle = t1; break;
                        case 100105: Data.NewMsgAutoAlertFlag = t1; to_int(t2, ref Data.NewMsgAutoAlertIntervalTime); break;
                        case 100106: Data.NewMsgAutoAlertSound = t1; break;
                        case 100107: Data.NewMsgAutoAlertWindow = t1; break;
                        case 100108: Data.NewMsgAutoAlertWindowShake = t1; break;
                        case 100109: Data.TimingAlertWindowAutoClose = t1; to_int(t2, ref Data.TimingAlertWindowAutoCloseTime); break;
                        case 100110: Data.BrowerOpenFlag = t1; Data.MyBrowserSite = t2; break;
                        case 100111: Data.TimingAlertSound = t1; Data.TimingAlertSoundFilePath = t2; break;
                        case 100112: Data.TimingHourMusicFilePath = t1; break;
                        case 100113: to_int(t1, ref Data.TimingReportStartTime); to_int(t2, ref Data.TimingReportEndTime); break;
                        case 100114: Data.TimingCloseMyPC = t1; Data.TimingCloseMyPCTime = t2; break;
                        case 100115: Data.MISNoActAutoLockFlag = t1; to_int(t2, ref Data.MISNoActAutoLockTime); break;
                        case 100116: Data.MISNoActAutoLockStyle = t1; break;
                        // An empty save path keeps the existing default instead of overwriting it
                        // with nothing.
                        case 100117: if (t1 != "") { Data.ChatWindowAutoSavePath = t1; } Data.ChatWindowAutoSendFile = t2; break;
                        case 100118: Data.ChatSubmitKeyFlag = t1; Data.CutPictureFlag = t2; break;
                        case 100121: txt_MISIP.Text = t1; break;
                        case 100122: txt_ServerIp.Text = t1; txt_ServerPort.Text = t2; break;
                    }
                }
                dr.Close();
            }
            catch (Exception ex)
            {
                // Any failure while reading lands here, including a bad id value; rows handled
                // before the failure stay applied.
                MessageBox.Show("本程序配置数据文件(" + Application.StartupPath + "\\jalnevik.mdb)遗失或版本太旧，请重新安装本程序！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Overwrites value only when text parses as an int: "800" sets 800, while "" or "abc"
        /// leave the old value.
        /// </summary>
        private static void to_int(string text, ref int value)
        {
            int i;
            if (int.TryParse(text, out i))
            {
                value = i;
            }
        }

        //命令行传入账号和密码时自动登录
        private void FrmLogin_Shown(object sender, EventArgs e)
        {
            if (Data.auto_login_username != "" && Data.auto_login_password != "")
            {
                // The handler is called directly rather than through the button; a successful
                // login sets DialogResult OK, which closes the dialog.
                btn_login_Click(sender, e);
                //自动登录失败时改为手工输入密码登录
                if (this.DialogResult != DialogResult.OK)
                {
                    // Clearing both values makes the next click read the text boxes instead.
                    Data.auto_login_username = "";
                    Data.auto_login_password = "";
                }
            }
        }

        private void btn_login_Click(object sender, EventArgs e)
        {
            bool auto_login = (Data.auto_login_username != "" && Data.auto_login_password != "");
            // Automatic login needs both values; otherwise the typed user name, trimmed, and the
            // typed password are used.
            string username = auto_login ? Data.auto_login_username : txt_UserName.Text.Trim();
            string password = auto_login ? Data.auto_login_password : txt_PassWord.Text;
            if (username == "" || password == "")
            {
                MessageBox.Show("用户名和密码不能为空！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (txt_MISIP.Text.Trim() == "")
            {
                MessageBox.Show("请填写服务器地址！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Data.MISIP = txt_MISIP.Text.Trim();
            string result = "";
            try
            {
                // The command-line password is sent unchanged, while a typed one is hashed with
                // Data.SHA1_Hash first; the user name and hardware id are URL-encoded.
                result = Data.HttpGet("http://" + Data.MISIP + "/mis/pc_desk/csharp_user_login.aspx?username=" + Data.UrlEncode(username)
                    + "&password=" + (auto_login ? password : Data.SHA1_Hash(password)) + "&hardware=" + Data.UrlEncode(Data.CPUSerialNumber), "");
            }
            catch (Exception ex)
            {
                // Network errors stop here with the form still open, so the user can correct the
                // address and try again.
                MessageBox.Show("无法连接服务器：" + ex.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            string[] info = result.Trim().Split('|');
            // Split always yields at least one element, so info[0] can be read; a short or non-ok
            // reply fails, and "login_error|reason" shows its second field while a reply with no
            // bar is shown whole.
            if (info[0] != "login_ok" || info.Length < 7)
            {
                MessageBox.Show("登录失败：" + (info.Length > 1 ? info[1] : result), "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Data.UserName = username;
            // This holds whatever password was used: the typed text, or the hashed value during
            // automatic login.
            Data.UserPassWord = password;
            Data.MyName = info[1];
            Data.UserDept = info[2];
            Data.MyCardID = info[3];
            // An empty type list keeps the existing Data.UploadFileExt.
            if (info[4] != "")
            {
                Data.UploadFileExt = info[4];
            }
            //只有明确的授权回答才是正式用户，其余都按免费体验计
            Data.free_user_flag = (info[5] == "licensed") ? 0 : 1;
            DateTime first_time;
            // An unparsable time falls back to the current local time.
            Data.today_first_login_time = DateTime.TryParse(info[6], out first_time) ? first_time : DateTime.Now;
            // The message server values come from the boxes after trimming only.
            Data.MsgServerIP = txt_ServerIp.Text.Trim();
            Data.MsgServerPort = txt_ServerPort.Text.Trim();
            //记住服务器地址，命令行自动登录时使用
            try
            {
                // Writing rows 100121 and 100122 lets read_settings fill the address boxes next
                // time; a failure here is ignored and the login still succeeds.
                conn.Open();
                OleDbCommand cmd = new OleDbCommand("update all_around_value set text_1=? where inner_id=100121", conn);
                cmd.Parameters.AddWithValue("@text_1", Data.MISIP);
                cmd.ExecuteNonQuery();
                cmd = new OleDbCommand("update all_around_value set text_1=?,text_2=? where inner_id=100122", conn);
                cmd.Parameters.AddWithValue("@text_1", Data.MsgServerIP);
                cmd.Parameters.AddWithValue("@text_2", Data.MsgServerPort);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
            }
            finally
            {
                conn.Close();
            }
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.label_MISIP = new System.Windows.Forms.Label();
            this.txt_MISIP = new System.Windows.Forms.TextBox();
            this.label_ServerIp = new System.Windows.Forms.Label();
            this.txt_ServerIp = new System.Windows.Forms.TextBox();
            this.label_ServerPort = new System.Windows.Forms.Label();
            this.txt_ServerPort = new System.Windows.Forms.TextBox();
            this.label_UserName = new System.Windows.Forms.Label();
            this.txt_UserName = new System.Windows.Forms.TextBox();
            this.label_PassWord = new System.Windows.Forms.Label();
            this.txt_PassWord = new System.Windows.Forms.TextBox();
            this.btn_login = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_MISIP
            // 
            this.label_MISIP.BackColor = System.Drawing.Color.Transparent;
            this.label_MISIP.Location = new System.Drawing.Point(20, 43);
            this.label_MISIP.Name = "label_MISIP";
            this.label_MISIP.Size = new System.Drawing.Size(80, 20);
            this.label_MISIP.Text = "服务器地址：";
            // 
            // txt_MISIP
            // 
            this.txt_MISIP.Location = new System.Drawing.Point(100, 40);
            this.txt_MISIP.Name = "txt_MISIP";
            this.txt_MISIP.Size = new System.Drawing.Size(200, 21);
            this.txt_MISIP.TabIndex = 4;
            // 
            // label_ServerIp
            // 
            this.label_ServerIp.BackColor = System.Drawing.Color.Transparent;
            this.label_ServerIp.Location = new System.Drawing.Point(20, 73);
            this.label_ServerIp.Name = "label_ServerIp";
            this.label_ServerIp.Size = new System.Drawing.Size(80, 20);
            this.label_ServerIp.Text = "消息服务器：";
            // 
            // txt_ServerIp
            // 
            this.txt_ServerIp.Location = new System.Drawing.Point(100, 70);
            this.txt_ServerIp.Name = "txt_ServerIp";
            this.txt_ServerIp.Size = new System.Drawing.Size(130, 21);
            this.txt_ServerIp.TabIndex = 5;
            // 
            // label_ServerPort
            // 
            this.label_ServerPort.BackColor = System.Drawing.Color.Transparent;
            this.label_ServerPort.Location = new System.Drawing.Point(235, 73);
            this.label_ServerPort.Name = "label_ServerPort";
            this.label_ServerPort.Size = new System.Drawing.Size(15, 20);
            this.label_ServerPort.Text = ":";
            // 
            // txt_ServerPort
            // 
            this.txt_ServerPort.Location = new System.Drawing.Point(250, 70);
            this.txt_ServerPort.Name = "txt_ServerPort";
            this.txt_ServerPort.Size = new System.Drawing.Size(50, 21);
            this.txt_ServerPort.TabIndex = 6;
            // 
            // label_UserName
            // 
            this.label_UserName.BackColor = System.Drawing.Color.Transparent;
            this.label_UserName.Location = new System.Drawing.Point(20, 113);
            this.label_UserName.Name = "label_UserName";
            this.label_UserName.Size = new System.Drawing.Size(80, 20);
            this.label_UserName.Text = "用户名：";
            // 
            // txt_UserName
            // 
            this.txt_UserName.Location = new System.Drawing.Point(100, 110);
            this.txt_UserName.Name = "txt_UserName";
            this.txt_UserName.Size = new System.Drawing.Size(200, 21);
            this.txt_UserName.TabIndex = 0;
            // 
            // label_PassWord
            // 
            this.label_PassWord.BackColor = System.Drawing.Color.Transparent;
            this.label_PassWord.Location = new System.Drawing.Point(20, 143);
            this.label_PassWord.Name = "label_PassWord";
            this.label_PassWord.Size = new System.Drawing.Size(80, 20);
            this.label_PassWord.Text = "密  码：";
            // 
            // txt_PassWord
            // 
            this.txt_PassWord.Location = new System.Drawing.Point(100, 140);
            this.txt_PassWord.Name = "txt_PassWord";
            this.txt_PassWord.PasswordChar = '*';
            this.txt_PassWord.Size = new System.Drawing.Size(200, 21);
            this.txt_PassWord.TabIndex = 1;
            // 
            // btn_login
            // 
            this.btn_login.Location = new System.Drawing.Point(130, 180);
            this.btn_login.Name = "btn_login";
            this.btn_login.Size = new System.Drawing.Size(80, 26);
            this.btn_login.TabIndex = 2;
            this.btn_login.Text = "登录";
            this.btn_login.Click += new System.EventHandler(this.btn_login_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.Location = new System.Drawing.Point(220, 180);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(80, 26);
            this.btn_cancel.TabIndex = 3;
            this.btn_cancel.Text = "取消";
            // 
            // FrmLogin
            // 
            this.AcceptButton = this.btn_login;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(330, 225);
            this.Controls.Add(this.label_MISIP);
            this.Controls.Add(this.txt_MISIP);
            this.Controls.Add(this.label_ServerIp);
            this.Controls.Add(this.txt_ServerIp);
            this.Controls.Add(this.label_ServerPort);
            this.Controls.Add(this.txt_ServerPort);
            this.Controls.Add(this.label_UserName);
            this.Controls.Add(this.txt_UserName);
            this.Controls.Add(this.label_PassWord);
            this.Controls.Add(this.txt_PassWord);
            this.Controls.Add(this.btn_login);
            this.Controls.Add(this.btn_cancel);
            this.MaximizeBox = false;
            this.Name = "FrmLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SYBELOR 登录";
            this.Shown += new System.EventHandler(this.FrmLogin_Shown);
            this.ResumeLayout(false);
        }
    }
}
