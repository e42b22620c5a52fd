/*
 * Shows a top-most popup in the lower-right corner that displays one pending reminder at a time,
 * taken from four text slots on Data: chat, meeting, email and notice. Init picks the first
 * non-empty slot in that order, places and shows the form, and starts timerClose. timerClose waits
 * while the mouse is over the form, then fades the form out and parks it off-screen. The arrow
 * buttons move Current_Tag around the four slots, skipping empty ones, and each shown slot writes
 * its target into the link's LinkData. Clicking the link or "打开全部" acts on that target, clears the
 * matching Data slots and starts timer_refresh_msg, which after a short count sets
 * Data.update_window_tab_flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYBELOR
{
    /*
     *  描 述：右下角显示消息界面
     */ 
    public class FormNewMsg : BaseForm
    {
        #region 成员变量

        /// <summary>
        /// Drives both the visible wait and the fade-out; timerClose_Tick reads isClose to tell
        /// which of the two phases it is in.
        /// </summary>
        private System.Windows.Forms.Timer timerClose;
        private System.Windows.Forms.Panel panel_new_msg;
        private System.Windows.Forms.PictureBox pictureBox1;
        public System.Windows.Forms.LinkLabel linkLabel_newmsg;
        private System.Windows.Forms.Label label_open_all;
        private CCWin.SkinControl.SkinButton btn_pre;
        private CCWin.SkinControl.SkinButton btn_next;
        /// <summary>
        /// Started after a message is acted on; its 500 ms ticks are counted in refresh_ticks
        /// before Data.update_window_tab_flag is set.
        /// </summary>
        private System.Windows.Forms.Timer timer_refresh_msg;

        /// <summary>
        /// Both timers are created with this container, so disposing it releases them along with
        /// the form.
        /// </summary>
        private IContainer components = null;
        //当前消息类型，默认聊天
        private string Current_Tag = "chat";
        //timer_refresh_msg 已走的次数
        private int refresh_ticks = 0;
        
        //是否关闭
        bool isClose = false;

        #endregion
    
        #region 初始化加载

        /// <summary>
        /// 初始化加载
        /// </summary>
        public FormNewMsg()
        {
            InitializeComponent();
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 初始化窗口界面

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNewMsg));
            this.timerClose = new System.Windows.Forms.Timer(this.components);
            this.panel_new_msg = new System.Windows.Forms.Panel();
            this.linkLabel_newmsg = new System.Windows.Forms.LinkLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label_open_all = new System.Windows.Forms.Label();
            this.btn_pre = new CCWin.SkinControl.SkinButton();
            this.btn_next = new CCWin.SkinControl.SkinButton();
            this.timer_refresh_msg = new System.Windows.Forms.Timer(this.components);
            this.panel_new_msg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // timerClose
            // 
            this.timerClose.Interval = 6000;
            this.timerClose.Tick += new System.EventHandler(this.timerClose_Tick);
            // 
            // panel_new_msg
            // 
            this.panel_new_msg.AutoScroll = true;
            this.panel_new_msg.BackColor = System.Drawing.Color.Transparent;
            this.panel_new_msg.Controls.Add(this.linkLabel_newmsg);
            this.panel_new_msg.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_new_msg.Location = new System.Drawing.Point(4, 28);
            this.panel_new_msg.Name = "panel_new_msg";
            this.panel_new_msg.Size = new System.Drawing.Size(272, 60);
            this.panel_new_msg.TabIndex = 1;
            // 
            // linkLabel_newmsg
            // 
            this.linkLabel_newmsg.AutoSize = true;
            this.linkLabel_newmsg.Cursor = System.Windows.Forms.Cursors.Hand;
            this.linkLabel_newmsg.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabel_newmsg.Location = new System.Drawing.Point(3, 3);
            this.linkLabel_newmsg.MaximumSize = new System.Drawing.Size(250, 0);
            this.linkLabel_newmsg.Name = "linkLabel_newmsg";
            this.linkLabel_newmsg.Padding = new System.Windows.Forms.Padding(10);
            this.linkLabel_newmsg.Size = new System.Drawing.Size(85, 32);
            this.linkLabel_newmsg.TabIndex = 1;
            this.linkLabel_newmsg.TabStop = true;
            this.linkLabel_newmsg.Text = "linkLabel1";
            this.linkLabel_newmsg.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_newmsg_LinkClicked);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(7, 91);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(266, 1);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // label_open_all
            // 
            this.label_open_all.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label_open_all.AutoSize = true;
            this.label_open_all.BackColor = System.Drawing.Color.Transparent;
            this.label_open_all.Cursor = System.Windows.Forms.Cursors.Hand;
            this.label_open_all.ForeColor = System.Drawing.Color.Blue;
            this.label_open_all.Location = new System.Drawing.Point(18, 99);
            this.label_open_all.Name = "label_open_all";
            this.label_open_all.Size = new System.Drawing.Size(53, 12);
            this.label_open_all.TabIndex = 3;
            this.label_open_all.Text = "打开全部";
            this.label_open_all.Click += new System.EventHandler(this.label_open_all_Click);
            this.label_open_all.MouseLeave += new System.EventHandler(this.label_open_all_MouseLeave);
            this.label_open_all.MouseHover += new System.EventHandler(this.label_open_all_MouseHover);
            // 
            // btn_pre
            // 
            this.btn_pre.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_pre.BackColor = System.Drawing.Color.Transparent;
            this.btn_pre.BackRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btn_pre.BaseColor = System.Drawing.Color.Transparent;
            this.btn_pre.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btn_pre.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_pre.DownBack = ((System.Drawing.Image)(Properties.Resources.allbtn_down));
            this.btn_pre.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.btn_pre.Image = ((System.Drawing.Image)(resources.GetObject("btn_pre.Image")));
            this.btn_pre.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.btn_pre.ImageSize = new System.Drawing.Size(16, 16);
            this.btn_pre.Location = new System.Drawing.Point(221, 95);
            this.btn_pre.MouseBack = ((System.Drawing.Image)(Properties.Resources.allbtn_highlight));
            this.btn_pre.Name = "btn_pre";
            this.btn_pre.NormlBack = null;
            this.btn_pre.RoundStyle = CCWin.SkinClass.RoundStyle.All;
            this.btn_pre.Size = new System.Drawing.Size(22, 22);
            this.btn_pre.TabIndex = 38;
            this.btn_pre.UseVisualStyleBackColor = false;
            this.btn_pre.Click += new System.EventHandler(this.btn_pre_Click);
            // 
            // btn_next
            // 
            this.btn_next.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_next.BackColor = System.Drawing.Color.Transparent;
            this.btn_next.BackRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.btn_next.BaseColor = System.Drawing.Color.Transparent;
            this.btn_next.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btn_next.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_next.DownBack = ((System.Drawing.Image)(Properties.Resources.allbtn_down));
            this.btn_next.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.btn_next.Image = ((System.Drawing.Image)(resources.GetObject("btn_next.Image")));
            this.btn_next.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.btn_next.ImageSize = new System.Drawing.Size(16, 16);
            this.btn_next.Location = new System.Drawing.Point(245, 95);
            this.btn_next.MouseBack = ((System.Drawing.Image)(Properties.Resources.allbtn_highlight));
            this.btn_next.Name = "btn_next";
            this.btn_next.NormlBack = null;
            this.btn_next.RoundStyle = CCWin.SkinClass.RoundStyle.All;
            this.btn_next.Size = new System.Drawing.Size(22, 22);
            this.btn_next.TabIndex = 39;
            this.btn_next.UseVisualStyleBackColor = false;
            this.btn_next.Click += new System.EventHandler(this.btn_next_Click);
            // 
            // timer_refresh_msg
            // 
            this.timer_refresh_msg.Interval = 500;
            this.timer_refresh_msg.Tick += new System.EventHandler(this.timer_refresh_msg_Tick);
            // 
            // FormNewMsg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(280, 120);
            this.Controls.Add(this.btn_next);
            this.Controls.Add(this.btn_pre);
            this.Controls.Add(this.label_open_all);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel_new_msg);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormNewMsg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "点晴MIS新消息提醒";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormNewMsg_FormClosing);
            this.panel_new_msg.ResumeLayout(false);
            this.panel_new_msg.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region 初始化加载界面数值

        /// <summary>
        /// 初始化加载界面数值
        /// </summary>
        /// <param name="alertType"></param>
        /// <param name="message"></param>
        public void Init(string alertType, string message)
        {
            //如果有聊天及时回复收到的消息，优先显示
            
            int isOpen = 0;
           
            // Slots are tried in the order chat, meeting, email, notice, and isOpen stops later
            // slots once one is shown. If all four are empty, the label text and Current_Tag keep
            // what they held before, and the form is still shown.
            if (Data.NewMsg_Chat != "")
            {
                Current_Tag = "chat";
                this.linkLabel_newmsg.Text = Data.NewMsg_Chat;
                // LinkData is what linkLabel_newmsg_LinkClicked acts on: the plain tag for chat
                // and meeting, and a web address for email and notice.
                this.linkLabel_newmsg.Links[0].LinkData = "chat";
                isOpen = 1;
            }
            //如果没有聊天及时消息才要判断提醒通知
            if (Data.NewMsg_meeting != "" && isOpen == 0)
            {
                Current_Tag = "meeting";
                this.linkLabel_newmsg.Text = Data.NewMsg_meeting;
                this.linkLabel_newmsg.Links[0].LinkData = "meeting";
                isOpen = 1;
            }
            //如果没有聊天及时消息和会议提醒消息才要判断邮件提醒
            if (Data.NewMsg_Email != "" && isOpen == 0)
            {
                Current_Tag = "email";
                this.linkLabel_newmsg.Text = Data.NewMsg_Email;
                this.linkLabel_newmsg.Links[0].LinkData = "http://" + Data.MISIP + "/mis/pc_desk/local_show_new_msg.asp?tokenusername=" + Data.UserName + "&tokenkey=" + Data.TokenKey("");
                isOpen = 1;
            }
            //如果没有聊天及时消息和会议提醒消息和邮件提醒消息才要判断通知提醒
            if (Data.NewMsg_Notice != "" && isOpen == 0)
            {
                Current_Tag = "notice";
                this.linkLabel_newmsg.Text = Data.NewMsg_Notice;
                this.linkLabel_newmsg.Links[0].LinkData = "http://" + Data.MISIP + "/mis/pc_desk/local_show_new_msg.asp?tokenusername=" + Data.UserName + "&tokenkey=" + Data.TokenKey("");
                isOpen = 1;
            }

            // Places the form 6 pixels in from the right and bottom of the primary screen's
            // working area; for example, a 300-pixel-wide form on a 1920-pixel-wide working area
            // gets x = 1920 - 300 - 6 = 1614.
            this.Location = new Point(Screen.PrimaryScreen.WorkingArea.Width - this.Width - 6, Screen.PrimaryScreen.WorkingArea.Height - this.Height - 6);
            this.Opacity = 0.9;
            // Resetting isClose makes a reshow start with the waiting phase again, instead of
            // carrying on a fade from an earlier showing.
            this.isClose = false;
            this.Visible = true;
            if (Data.TimingAlertWindowAutoClose == "1")
            {
                // The setting is multiplied by 100 to get milliseconds, so a value of 30 gives
                // 3000 ms. isClose is set at once, so the first tick already starts fading. The
                // interval is never switched to 200 on this path, so each 0.1 fade step also waits
                // this interval.
                this.timerClose.Interval = Data.TimingAlertWindowAutoCloseTime * 100;
                this.isClose = true;
            }
            else
            {
                // Without auto-close, the first tick comes after 6 seconds, and timerClose_Tick
                // then shortens the interval for the fade.
                this.timerClose.Interval = 6000;
            }
            this.timerClose.Start();
        }
        
        #endregion
    
        #region 自动隐藏窗口倒计时

        /// <summary>
        /// 自动隐藏窗口倒计时
        /// </summary>
        private void timerClose_Tick(object sender, EventArgs e)
        {
            // While the mouse pointer is inside the form's screen bounds the tick does nothing, so
            // both the wait and a fade already under way pause until the pointer leaves; the timer
            // keeps running meanwhile.
            if (new Rectangle(this.Location, new Size(this.Width, this.Height)).Contains(Control.MousePosition))
            {

            }
            else
            {
                // The first tick with the pointer outside the form switches from the long wait to
                // fast ticks and marks the fade phase.
                if (!this.isClose)
                {
                    // This overwrites the designer's 6000 ms, and Init sets the wait again on the
                    // next showing.
                    this.timerClose.Interval = 200;
                    this.timerClose.Start();
                    this.isClose = true;
                }
                else
                {
                    // Each later tick lowers opacity by 0.1 from the 0.9 set in Init, so the form
                    // vanishes after about nine ticks.
                    this.Opacity -= 0.1;
                    if (this.Opacity <= 0)
                    {
                        this.timerClose.Stop();
                        // Moving the form left by its own width puts it off-screen before it is
                        // hidden.
                        this.Location = new Point(this.Size.Width * -1, this.Location.Y);
                        this.Visible = false;
                    }
                }
            }
        }

        #endregion

        #region 鼠标在‘打开全部’上方文字变色

        /// <summary>
        /// 鼠标在‘打开全部’上方文字变色
        /// </summary>
        private void label_open_all_MouseHover(object sender, EventArgs e)
        {
            this.label_open_all.ForeColor = Color.Red;
        }

        #endregion

        #region 鼠标离开‘打开全部’恢复颜色

        /// <summary>
        /// 鼠标离开‘打开全部’恢复颜色
        /// </summary>
        private void label_open_all_MouseLeave(object sender, EventArgs e)
        {
            this.label_open_all.ForeColor = Color.Blue;
        }

        #endregion

        #region 点击消息，跳转到相应的提醒界面

        /// <summary>
        /// 点击消息，跳转到相应的提醒界面
        /// </summary>
        private void linkLabel_newmsg_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            //将点击过的链接颜色 改变
            this.linkLabel_newmsg.Links[this.linkLabel_newmsg.Links.IndexOf(e.Link)].Visited = true;
            // LinkData was set by Init or the arrow buttons; a value that is not a string becomes
            // null here, and then only the final all-empty check runs.
            string linkData = e.Link.LinkData as string;
            if (!string.IsNullOrEmpty(linkData))
            {
                //判断是跳转到网页
                if (linkData.IndexOf("http://") > -1)
                {
                    //清空提示信息
                    Data.NewMsg_Email = "";
                    // Email and notice both point at the same page, so opening it clears both
                    // slots, not only the one shown.
                    Data.NewMsg_Notice = "";

                    // BrowerOpenFlag "1" hands the address to the system's default handler; any
                    // other value runs the program path in Data.MyBrowserSite with the address as
                    // its argument. A failure to start either one is reported in a message box,
                    // and the handler carries on.
                    try
                    {
                        //如果选择调用默认的浏览器
                        if (Data.BrowerOpenFlag == "1")
                        {
                            //Start方法实际上表示启动Process中的一个进程资源,然后把 Process 中属性对应的程序装入到该进程资源中，最后将该进程资源和Process组件关联.
                            System.Diagnostics.Process.Start(linkData);
                        }
                        //没有选择默认的浏览器
                        else
                        {
                            System.Diagnostics.Process.Start(Data.MyBrowserSite, linkData);

                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("无法打开窗口，错误" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // With the current slot now empty, this moves to the next slot that still has
                    // text; for example, if only a meeting remains, it is shown next.
                    btn_next_Click(null, null);
                }
                //聊天提醒
                if (linkData == "chat")
                {
                    // The _Alert flag is set to "1" and the slot is emptied, so the text is not
                    // shown again. refresh_ticks is reset so the refresh count starts over even if
                    // the timer was already running.
                    Data.NewMsg_Chat_Alert = "1";
                    Data.NewMsg_Chat = "";
                    refresh_ticks = 0;
                    this.timer_refresh_msg.Start();
                    btn_next_Click(null, null);
                }
                //会议提醒
                if (linkData == "meeting")
                {
                    // Same steps as for chat, applied to the meeting slot.
                    Data.NewMsg_meeting_Alert = "1";
                    Data.NewMsg_meeting = "";
                    refresh_ticks = 0;
                    this.timer_refresh_msg.Start();
                    btn_next_Click(null, null);
                }
            }
            // Runs after every click, including one with no LinkData: when all four slots are
            // empty, the form is hidden the same way the fade ends.
            string msg = Data.NewMsg_Chat + Data.NewMsg_meeting + Data.NewMsg_Email + Data.NewMsg_Notice;
            if (msg == "")
            {
                this.timerClose.Stop();
                this.Location = new Point(this.Size.Width * -1, this.Location.Y);
                this.Visible = false;
            }
        }

        #endregion

        #region 点击‘向下’按钮，显示下一条信息

        /// <summary>
        /// 点击‘向下’按钮，显示下一条信息
        /// </summary>
        private void btn_next_Click(object sender, EventArgs e)
        {
            // Maps Current_Tag to the slot after it in the cycle chat, meeting, email, notice and
            // back to chat. The separate ifs do not cascade, because only Next_Tag changes in
            // them.
            string Next_Tag = "";
            if (Current_Tag == "chat")
            {
                Next_Tag = "meeting";
            }
            if (Current_Tag == "meeting")
            {
                Next_Tag = "email";
            }
            if (Current_Tag == "email")
            {
                Next_Tag = "notice";
            }
            if (Current_Tag == "notice")
            {
                Next_Tag = "chat";
            }
            int isOpen = 0;

            // From Next_Tag, the search falls forward through empty slots as far as notice, but
            // not past it.
            if (Next_Tag == "chat")
            {
                if (Data.NewMsg_Chat != "")
                {
                    Current_Tag = "chat";
                    this.linkLabel_newmsg.Text = Data.NewMsg_Chat;
                    this.linkLabel_newmsg.Links[0].LinkData = "chat";
                    isOpen = 1;
                }
                else
                {
                    Next_Tag = "meeting";
                }
            }
            //如果没有聊天及时消息才要判断提醒通知
            if (Next_Tag == "meeting" && isOpen == 0)
            {
                if (Data.NewMsg_meeting != "")
                {
                    Current_Tag = "meeting";
                    this.linkLabel_newmsg.Text = Data.NewMsg_meeting;
                    this.linkLabel_newmsg.Links[0].LinkData = "meeting";
                    isOpen = 1;
                }
                else
                {
                    Next_Tag = "email";
                }
            }
            //如果没有聊天及时消息和会议提醒消息才要判断邮件提醒
            if (Next_Tag == "email" && isOpen == 0)
            {
                if (Data.NewMsg_Email != "")
                {
                    Current_Tag = "email";
                    this.linkLabel_newmsg.Text = Data.NewMsg_Email;
                    this.linkLabel_newmsg.Links[0].LinkData = "http://" + Data.MISIP + "/mis/pc_desk/local_show_new_msg.asp?tokenusername=" + Data.UserName + "&tokenkey=" + Data.TokenKey("");
                    isOpen = 1;
                }
                else
                {
                    Next_Tag = "notice";
                }
            }
            //如果没有聊天及时消息和会议提醒消息和邮件提醒消息才要判断通知提醒
            if (Next_Tag == "notice" && isOpen == 0)
            {
                if (Data.NewMsg_Notice != "")
                {
                    this.linkLabel_newmsg.Text = Data.NewMsg_Notice;
                    this.linkLabel_newmsg.Links[0].LinkData = "http://" + Data.MISIP + "/mis/pc_desk/local_show_new_msg.asp?tokenusername=" + Data.UserName + "&tokenkey=" + Data.TokenKey("");
                    isOpen = 1;
                }
                // Current_Tag becomes notice even when the notice slot is empty, so the recursive
                // call below starts its search from chat.
                Current_Tag = "notice";
            }
            // Nothing from here to the last item: go round again from the first while any is left.
            if (isOpen == 0 && Data.NewMsg_Chat + Data.NewMsg_meeting + Data.NewMsg_Email + Data.NewMsg_Notice != "")
            {
                // The recursion ends because some slot has text and the second call searches all
                // four from chat. Example: when chat is showing and only chat is left, the first
                // call finds meeting, email and notice empty and sets notice, then the second call
                // shows chat again.
                btn_next_Click(sender, e);
            }
        }

        #endregion

        #region 点击‘向上’按钮，显示上一条信息

        /// <summary>
        /// 点击‘向上’按钮，显示上一条信息
        /// </summary>
        private void btn_pre_Click(object sender, EventArgs e)
        {
            // Mirrors btn_next_Click going backwards: notice, email, meeting, chat and back to
            // notice.
            string pre_Tag = "";
            if (Current_Tag == "notice")
            {
                pre_Tag = "email";
            }
            if (Current_Tag == "email")
            {
                pre_Tag = "meeting";
            }
            if (Current_Tag == "meeting")
            {
                pre_Tag = "chat";
            }
            if (Current_Tag == "chat")
            {
                pre_Tag = "notice";
            }
            int isOpen = 0;

            if (pre_Tag == "notice")
            {
                if (Data.NewMsg_Notice != "")
                {
                    Current_Tag = "notice";
                    this.linkLabel_newmsg.Text = Data.NewMsg_Notice;
                    this.linkLabel_newmsg.Links[0].LinkData = "http://" + Data.MISIP + "/mis/pc_desk/local_show_new_msg.asp?tokenusername=" + Data.UserName + "&tokenkey=" + Data.TokenKey("");
                    isOpen = 1;
                }
                else
                {
                    pre_Tag = "email";
                }
            }
            if (pre_Tag == "email" && isOpen == 0)
            {
                if (Data.NewMsg_Email != "")
                {
                    Current_Tag = "email";
                    this.linkLabel_newmsg.Text = Data.NewMsg_Email;
                    this.linkLabel_newmsg.Links[0].LinkData = "http://" + Data.MISIP + "/mis/pc_desk/local_show_new_msg.asp?tokenusername=" + Data.UserName + "&tokenkey=" + Data.TokenKey("");
                    isOpen = 1;
                }
                else
                {
                    pre_Tag = "meeting";
                }
            }
            if (pre_Tag == "meeting" && isOpen == 0)
            {
                if (Data.NewMsg_meeting != "")
                {
                    Current_Tag = "meeting";
                    this.linkLabel_newmsg.Text = Data.NewMsg_meeting;
                    this.linkLabel_newmsg.Links[0].LinkData = "meeting";
                    isOpen = 1;
                }
                else
                {
                    pre_Tag = "chat";
                }
            }
            if (pre_Tag == "chat" && isOpen == 0)
            {
                if (Data.NewMsg_Chat != "")
                {
                    this.linkLabel_newmsg.Text = Data.NewMsg_Chat;
                    this.linkLabel_newmsg.Links[0].LinkData = "chat";
                    isOpen = 1;
                }
                // There is no second pass here. If nothing from pre_Tag down to chat has text,
                // Current_Tag still becomes chat and the label keeps its earlier text, so the next
                // press searches all four again from notice.
                Current_Tag = "chat";
            }
        }

        #endregion

        #region 点击‘全部打开’，打开相应的网页提醒界面

        /// <summary>
        /// 点击‘全部打开’，打开相应的网页提醒界面
        /// </summary>
        private void label_open_all_Click(object sender, EventArgs e)
        {
            //清空提示信息,聊天
            if (Data.NewMsg_Chat != "")
            {
                // Chat and meeting have no web page here; setting their _Alert flags to "1" marks
                // them as handled before their text is cleared below.
                Data.NewMsg_Chat_Alert = "1";
            }
            //清空提示信息,会议
            if (Data.NewMsg_meeting != "")
            {
                Data.NewMsg_meeting_Alert = "1";
            }
            //判断是否存在邮件预览及通知预览
            if (Data.NewMsg_Email != "" || Data.NewMsg_Notice != "")
            {
                // One page covers both email and notice, so it is opened once whichever of them is
                // pending. It uses the same browser choice and error message as the link click.
                string linkData = "http://" + Data.MISIP + "/mis/pc_desk/local_show_new_msg.asp?tokenusername=" + Data.UserName + "&tokenkey=" + Data.TokenKey("");

                try
                {
                    //如果选择调用默认的浏览器
                    if (Data.BrowerOpenFlag == "1")
                    {
                        //Start方法实际上表示启动Process中的一个进程资源,然后把 Process 中属性对应的程序装入到该进程资源中，最后将该进程资源和Process组件关联.
                        System.Diagnostics.Process.Start(linkData);
                    }
                    //没有选择默认的浏览器
                    else
                    {
                        System.Diagnostics.Process.Start(Data.MyBrowserSite, linkData);

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("无法打开窗口，错误" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Hides the form before clearing, then clears all four slots whichever one was shown;
            // the refresh count restarts afterwards.
            this.timerClose.Stop();
            this.Location = new Point(this.Size.Width * -1, this.Location.Y);
            this.Visible = false;

            //清空提示信息
            Data.NewMsg_Chat = "";
            Data.NewMsg_meeting = "";
            Data.NewMsg_Email = "";
            Data.NewMsg_Notice = "";
            refresh_ticks = 0;
            this.timer_refresh_msg.Start();
        }

        #endregion

        #region 自己点击‘X’关闭窗体

        /// <summary>
        /// 自己点击‘X’关闭窗体
        /// </summary>
        private void FormNewMsg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs for every close reason. The form is always hidden, but only a user close is
            // cancelled, so other reasons, such as application shutdown, still close it.
            this.timerClose.Stop();
            this.Location = new Point(this.Size.Width * -1, this.Location.Y);
            this.Visible = false;
            // The user's close is turned into hiding, so the same instance stays alive for the next
            // Init. Init recomputes Location, so parking the form off-screen here does not affect
            // the next showing.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
            }
        }

        #endregion

        #region 刷新提醒消息

        /// <summary>
        /// 刷新提醒消息
        /// </summary>
        private void timer_refresh_msg_Tick(object sender, EventArgs e)
        {
            // With 500 ms ticks, refresh_ticks goes from 0 to 1 and from 1 to 2 on the first two
            // ticks. The third tick, about 1.5 s after Start, stops the timer and sets the flag. A
            // restart while the timer runs resets the count, so the flag waits another three
            // ticks.
            if (refresh_ticks > 1)
            {
                this.timer_refresh_msg.Stop();
                Data.update_window_tab_flag = 1;
            }
            else
            {
                refresh_ticks = refresh_ticks + 1;
            }
        }

        #endregion
    }
}
