/*
 * Click handlers for the main form's menus and tray icon, each of which opens a page on the MIS
 * web server whose host comes from Data.MISIP. Most handlers build a URL that carries
 * Data.UserName and the value of Data.TokenKey(""). Depending on Data.BrowerOpenFlag, they pass it
 * to the system default browser or to the browser at Data.MyBrowserSite, and they show any launch
 * failure in an error box. The others load a page into webBrowser1 of a FormCompanyInfo window,
 * first searching Application.OpenForms by Name so an open window is reused rather than
 * duplicated. The tray-icon handler shows or creates a FormNewMsg window while Data holds any
 * new-message text.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace SYBELOR
{
    public partial class FormMain : BaseForm
    {
        /// <summary>
        /// Menu entry that forwards to the notepad menu handler, so both entry points behave the
        /// same; sender and e are passed on unchanged.
        /// </summary>
        private void MenuItemNote_Click(object sender, EventArgs e)
        {
            记事本NToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Same forwarding for the calculator entry, so there is one place that decides how the
        /// calculator is started.
        /// </summary>
        private void MenuItemCalcu_Click(object sender, EventArgs e)
        {
            计算器CToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Opens the meeting notice summary page in an external browser.
        /// </summary>
        private void 单位会议通知ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The URL is rebuilt on every click, so a changed Data.MISIP, user name or token takes
            // effect on the next click without restarting the form.
            String FileUrl = "http://" + Data.MISIP + "/mis/meeting/meetingsummarylook.asp?tokenusername=" +
                            Data.UserName + "&tokenkey=" + Data.TokenKey("");
            // Process.Start can throw, for example when the program at Data.MyBrowserSite does not
            // exist; the catch turns any such exception into an error box instead of leaving it
            // unhandled in the click event.
            try
            {
                // A flag of "1" passes the bare URL to Process.Start, which lets the shell open
                // the default browser; any other value, null included, runs the program at
                // Data.MyBrowserSite with the URL as its single argument.
                if (Data.BrowerOpenFlag == "1")  //使用系统默认浏览器
                    Process.Start(FileUrl);
                else
                    Process.Start(Data.MyBrowserSite, FileUrl);


            }
            catch (Exception ex)
            {
                MessageBox.Show("无法打开窗口，错误" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the notice list page with the same build-then-launch steps as the meeting handler.
        /// </summary>
        private void 公文通知浏览ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the page path differs from the meeting handler; the tokenusername and tokenkey
            // parameters are appended the same way.
            String FileUrl = "http://" + Data.MISIP + "/mis/notice/noticelook.asp?tokenusername=" +
                            Data.UserName + "&tokenkey=" + Data.TokenKey("");
            try
            {
                if (Data.BrowerOpenFlag == "1")  //使用系统默认浏览器
                    Process.Start(FileUrl);
                else
                    Process.Start(Data.MyBrowserSite, FileUrl);


            }
            catch (Exception ex)
            {
                MessageBox.Show("无法打开窗口，错误" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the work report list page in an external browser.
        /// </summary>
        private void 工作报告提交ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String FileUrl = "http://" + Data.MISIP + "/mis/work_report/work_report_list.asp?tokenusername=" +
                            Data.UserName + "&tokenkey=" + Data.TokenKey("");
            try
            {
                if (Data.BrowerOpenFlag == "1")  //使用系统默认浏览器
                    Process.Start(FileUrl);
                else
                    Process.Start(Data.MyBrowserSite, FileUrl);


            }
            catch (Exception ex)
            {
                MessageBox.Show("无法打开窗口，错误" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the user's own folder on the web file server.
        /// </summary>
        private void 我的个人文档ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The path parameter ends in the user name, e.g. user u01 gives
            // path=/files/webfile/u01, so each user lands in a folder named after them; the name
            // also goes into tokenusername.
            String FileUrl = "http://" + Data.MISIP + "/mis/web_file_server/index.asp?path=/files/webfile/" + Data.UserName +
                "&tokenusername=" + Data.UserName + "&tokenkey=" + Data.TokenKey("");
            try
            {
                if (Data.BrowerOpenFlag == "1")  //使用系统默认浏览器
                    Process.Start(FileUrl);
                else
                    Process.Start(Data.MyBrowserSite, FileUrl);


            }
            catch (Exception ex)
            {
                MessageBox.Show("无法打开窗口，错误" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the shared document index; unlike the personal handler, no path parameter is sent.
        /// </summary>
        private void 单位共享文档ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String FileUrl = "http://" + Data.MISIP + "/mis/web_file_server/share_file_index.asp?tokenusername=" +
                            Data.UserName + "&tokenkey=" + Data.TokenKey("");
            try
            {
                if (Data.BrowerOpenFlag == "1")  //使用系统默认浏览器
                    Process.Start(FileUrl);
                else
                    Process.Start(Data.MyBrowserSite, FileUrl);


            }
            catch (Exception ex)
            {
                MessageBox.Show("无法打开窗口，错误" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens, or brings back, a single mail compose window hosted in a FormCompanyInfo.
        /// </summary>
        private void 发邮件ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Records whether the loop found an open compose window, so that at most one is
            // created per click.
            Boolean bool_exist = false;
            FormCompanyInfo myForm;
            foreach (System.Windows.Forms.Form frm in Application.OpenForms)
            {
                // Windows are told apart by Name, not by type, because the compose, memo and
                // address book windows are all FormCompanyInfo instances; the first match is made
                // visible even if it was hidden, then focused.
                if (frm.Name == "sendemail")
                {
                    frm.Visible = true;
                    frm.Activate();
                    bool_exist = true;
                    break;
                }
            }
            if (!bool_exist)
            {
                myForm = new FormCompanyInfo();
                // Setting Name to sendemail is what lets the loop above find this window on the
                // next click.
                myForm.Name = "sendemail";
                myForm.Text = "发送新邮件";
                // The page loads in the embedded webBrowser1 rather than an external browser, so
                // BrowerOpenFlag has no effect here; the user name is sent both as username and as
                // tokenusername.
                myForm.webBrowser1.Navigate("http://" + Data.MISIP + "/mis/pc_desk/csharp_writemail.asp?username=" +
                                Data.UserName + "&tokenusername=" + Data.UserName + "&TokenKey=" + Data.TokenKey(""));
                myForm.Show();
            }
        }

        /// <summary>
        /// Opens the mail list page in an external browser.
        /// </summary>
        private void 收件箱ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The mode value is appended exactly as written, already percent-encoded, so it is not
            // escaped again by this code.
            String FileUrl = "http://" + Data.MISIP + "/mis/hmail/listmail.asp?folders_span_id=1&mode=" +
                "%CA%D5%BC%FE%CF%E4" + "&tokenusername=" + Data.UserName + "&tokenkey=" + Data.TokenKey("");
            try
            {
                if (Data.BrowerOpenFlag == "1")  //使用系统默认浏览器
                    Process.Start(FileUrl);
                else
                    Process.Start(Data.MyBrowserSite, FileUrl);


            }
            catch (Exception ex)
            {
                MessageBox.Show("无法打开窗口，错误" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the workflow page used to start a request.
        /// </summary>
        private void 申请工作流ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String FileUrl = "http://" + Data.MISIP + "/mis/workflow_management/workflow_look.asp?tokenusername=" +
                            Data.UserName + "&tokenkey=" + Data.TokenKey("");
            try
            {
                if (Data.BrowerOpenFlag == "1")  //使用系统默认浏览器
                    Process.Start(FileUrl);
                else
                    Process.Start(Data.MyBrowserSite, FileUrl);


            }
            catch (Exception ex)
            {
                MessageBox.Show("无法打开窗口，错误" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the workflow list page; apart from the page path, it is built and launched the
        /// same way as the other browser handlers.
        /// </summary>
        private void 工作流管理ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            String FileUrl = "http://" + Data.MISIP + "/mis/workflow_management/workflow_list.asp?tokenusername=" +
                            Data.UserName + "&tokenkey=" + Data.TokenKey("");
            try
            {
                if (Data.BrowerOpenFlag == "1")  //使用系统默认浏览器
                    Process.Start(FileUrl);
                else
                    Process.Start(Data.MyBrowserSite, FileUrl);


            }
            catch (Exception ex)
            {
                MessageBox.Show("无法打开窗口，错误" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same single-window pattern as the compose handler, keyed on the Name sendmemo.
        /// </summary>
        private void 新增备忘录ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Boolean bool_exist = false;
            FormCompanyInfo myForm;
            foreach (System.Windows.Forms.Form frm in Application.OpenForms)
            {
                if (frm.Name == "sendmemo")
                {
                    frm.Visible = true;
                    frm.Activate();
                    bool_exist = true;
                    break;
                }
            }
            if (!bool_exist)
            {
                myForm = new FormCompanyInfo();
                myForm.Name = "sendmemo";
                myForm.Text = "新增备忘录";
                // The 600 by 500 size is applied only when the window is created; a memo window
                // found by the loop keeps its current size.
                myForm.Width = 600;
                myForm.Height = 500;
                myForm.webBrowser1.Navigate("http://" + Data.MISIP + "/mis/personal_memo/memo_add.asp?username=" +
                                Data.UserName + "&tokenusername=" + Data.UserName + "&TokenKey=" + Data.TokenKey(""));
                myForm.Show();
            }
        }

        /// <summary>
        /// Opens the memo list page in an external browser.
        /// </summary>
        private void 备忘录管理ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            String FileUrl = "http://" + Data.MISIP + "/mis/personal_memo/memo_list.asp?tokenusername=" +
                            Data.UserName + "&tokenkey=" + Data.TokenKey("");
            try
            {
                if (Data.BrowerOpenFlag == "1")  //使用系统默认浏览器
                    Process.Start(FileUrl);
                else
                    Process.Start(Data.MyBrowserSite, FileUrl);


            }
            catch (Exception ex)
            {
                MessageBox.Show("无法打开窗口，错误" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shows the personal address book in the shared address book window.
        /// </summary>
        private void 个人通讯录ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Boolean bool_exist = false;
            String strURL;
            FormCompanyInfo myForm;
            // All three address book handlers search for the same Name, so they share one window:
            // choosing the personal list while the company list is open moves that window to the
            // personal list.
            foreach (System.Windows.Forms.Form frm in Application.OpenForms) //如果通讯录存在，将列表跳转到特定目录
            {
                if (frm.Name == "FormCompanyInfo")
                {
                    frm.Visible = true;
                    frm.Activate();
                    // The URL is built inside the loop so that a found window is navigated to this
                    // list, not just brought forward with its old page.
                    strURL = "http://" + Data.MISIP + "/mis/address_book/person_look.asp?tokenusername=" +
                                    Data.UserName + "&tokenkey=" + Data.TokenKey("");
                    ((FormCompanyInfo)frm).webBrowser1.Navigate(strURL);
                    bool_exist = true;
                    break;
                }
            }
            if (!bool_exist)
            {
                // Name is not set on this new instance, so later clicks find it only when
                // FormCompanyInfo's own Name is FormCompanyInfo.
                myForm = new FormCompanyInfo();
                strURL = "http://" + Data.MISIP + "/mis/address_book/person_look.asp?tokenusername=" +
                                    Data.UserName + "&tokenkey=" + Data.TokenKey("");
                myForm.webBrowser1.Navigate(strURL);
                // All three address book lists share this title, so the caption does not change
                // when the window switches lists.
                myForm.Text = "通讯录";
                myForm.Show();
            }
        }

        /// <summary>
        /// Company address book; same shared-window logic as the personal handler, with
        /// company_look.asp.
        /// </summary>
        private void 单位通讯录ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Boolean bool_exist = false;
            String strURL;
            FormCompanyInfo myForm;
            foreach (System.Windows.Forms.Form frm in Application.OpenForms) //如果通讯录存在，将列表跳转到特定目录
            {
                if (frm.Name == "FormCompanyInfo")
                {
                    frm.Visible = true;
                    frm.Activate();
                    strURL = "http://" + Data.MISIP + "/mis/address_book/company_look.asp?tokenusername=" +
                                    Data.UserName + "&tokenkey=" + Data.TokenKey("");
                    ((FormCompanyInfo)frm).webBrowser1.Navigate(strURL);
                    bool_exist = true;
                    break;
                }
            }
            if (!bool_exist)
            {
                myForm = new FormCompanyInfo();
                strURL = "http://" + Data.MISIP + "/mis/address_book/company_look.asp?tokenusername=" +
                                    Data.UserName + "&tokenkey=" + Data.TokenKey("");
                myForm.webBrowser1.Navigate(strURL);
                myForm.Text = "通讯录";
                myForm.Show();
            }
        }

        /// <summary>
        /// External address book; same shared-window logic, with exterior_look.asp.
        /// </summary>
        private void 外部通讯录ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Boolean bool_exist = false;
            String strURL;
            FormCompanyInfo myForm;
            foreach (System.Windows.Forms.Form frm in Application.OpenForms) //如果通讯录存在，将列表跳转到特定目录
            {
                if (frm.Name == "FormCompanyInfo")
                {
                    frm.Visible = true;
                    frm.Activate();
                    strURL = "http://" + Data.MISIP + "/mis/address_book/exterior_look.asp?tokenusername=" +
                                    Data.UserName + "&tokenkey=" + Data.TokenKey("");
                    ((FormCompanyInfo)frm).webBrowser1.Navigate(strURL);
                    bool_exist = true;
                    break;
                }
            }
            if (!bool_exist)
            {
                myForm = new FormCompanyInfo();
                strURL = "http://" + Data.MISIP + "/mis/address_book/exterior_look.asp?tokenusername=" +
                                    Data.UserName + "&tokenkey=" + Data.TokenKey("");
                myForm.webBrowser1.Navigate(strURL);
                myForm.Text = "通讯录";
                myForm.Show();
            }
        }

        /// <summary>
        /// Opens the current user's work log page in an external browser.
        /// </summary>
        private void 我的工作日志ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String FileUrl = "http://" + Data.MISIP + "/mis/day_work_report/dayrep.asp?tokenusername=" +
                Data.UserName + "&tokenkey=" + Data.TokenKey("");
            try
            {
                if (Data.BrowerOpenFlag == "1")  //使用系统默认浏览器
                    Process.Start(FileUrl);
                else
                    Process.Start(Data.MyBrowserSite, FileUrl);


            }
            catch (Exception ex)
            {
                MessageBox.Show("无法打开窗口，错误" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the page that lists other users' work logs.
        /// </summary>
        private void 他人工作日志ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String FileUrl = "http://" + Data.MISIP + "/mis/day_work_report/show_subworkrec.asp?tokenusername=" +
                                            Data.UserName + "&tokenkey=" + Data.TokenKey("");
            try
            {
                if (Data.BrowerOpenFlag == "1")  //使用系统默认浏览器
                    Process.Start(FileUrl);
                else
                    Process.Start(Data.MyBrowserSite, FileUrl);


            }
            catch (Exception ex)
            {
                MessageBox.Show("无法打开窗口，错误" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the page for adding work plans.
        /// </summary>
        private void 新增工作计划ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String FileUrl = "http://" + Data.MISIP + "/mis/work_feedback/SendMuchPlan.asp?tokenusername=" +
                            Data.UserName + "&tokenkey=" + Data.TokenKey("");
            try
            {
                if (Data.BrowerOpenFlag == "1")  //使用系统默认浏览器
                    Process.Start(FileUrl);
                else
                    Process.Start(Data.MyBrowserSite, FileUrl);


            }
            catch (Exception ex)
            {
                MessageBox.Show("无法打开窗口，错误" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the work plan management page.
        /// </summary>
        private void 工作计划管理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String FileUrl = "http://" + Data.MISIP + "/mis/work_feedback/work_plan.asp?tokenusername=" +
                Data.UserName + "&tokenkey=" + Data.TokenKey("");
            try
            {
                if (Data.BrowerOpenFlag == "1")  //使用系统默认浏览器
                    Process.Start(FileUrl);
                else
                    Process.Start(Data.MyBrowserSite, FileUrl);


            }
            catch (Exception ex)
            {
                MessageBox.Show("无法打开窗口，错误" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the form for adding a liaison note.
        /// </summary>
        private void 新增联络单ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String FileUrl = "http://" + Data.MISIP + "/mis/work_liaison/work_liaison_add.asp?tokenusername=" +
                            Data.UserName + "&tokenkey=" + Data.TokenKey("");
            try
            {
                if (Data.BrowerOpenFlag == "1")  //使用系统默认浏览器
                    Process.Start(FileUrl);
                else
                    Process.Start(Data.MyBrowserSite, FileUrl);


            }
            catch (Exception ex)
            {
                MessageBox.Show("无法打开窗口，错误" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the liaison note list page.
        /// </summary>
        private void 联络单管理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String FileUrl = "http://" + Data.MISIP + "/mis/work_liaison/work_liaison_look.asp?tokenusername=" +
                            Data.UserName + "&tokenkey=" + Data.TokenKey("");
            try
            {
                if (Data.BrowerOpenFlag == "1")  //使用系统默认浏览器
                    Process.Start(FileUrl);
                else
                    Process.Start(Data.MyBrowserSite, FileUrl);


            }
            catch (Exception ex)
            {
                MessageBox.Show("无法打开窗口，错误" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the liaison note review page.
        /// </summary>
        private void 审核联络单ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String FileUrl = "http://" + Data.MISIP + "/mis/work_liaison/work_liaison_audit.asp?tokenusername=" +
                            Data.UserName + "&tokenkey=" + Data.TokenKey("");
            try
            {
                if (Data.BrowerOpenFlag == "1")  //使用系统默认浏览器
                    Process.Start(FileUrl);
                else
                    Process.Start(Data.MyBrowserSite, FileUrl);


            }
            catch (Exception ex)
            {
                MessageBox.Show("无法打开窗口，错误" + ex.Message, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void skinButton3_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Left click opens or refreshes the new-message window; any other button only brings an
        /// existing one back.
        /// </summary>
        private void notifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            // LastMouseDoubleClickTime is kept elsewhere in FormMain; a click 1.5 s after it gives
            // 1.5 < 2 and returns here, so clicks around a double-click do not also open the
            // message window.
            if ((DateTime.Now-LastMouseDoubleClickTime).TotalSeconds<2) //如果间隔时间小于2秒，则认为是双击，不响应
            {
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                // The window opens only while at least one of the chat, email, meeting or notice
                // strings in Data is non-empty; with all four empty, a left click does nothing.
                if (Data.NewMsg_Chat != "" || Data.NewMsg_Email != "" || Data.NewMsg_meeting != "" || Data.NewMsg_Notice != "")
                {
                    Boolean bool_exist = false;
                    foreach (System.Windows.Forms.Form frm in Application.OpenForms)
                    {
                        if (frm.Name == "FormNewMsg")
                        {
                            // Init("", "") refreshes the open window before it is focused; an
                            // exception there is shown as a warning, and bool_exist is still set,
                            // so a second window is not created.
                            try
                            {
                                ((FormNewMsg)frm).Init("", "");
                                frm.Activate();
                            }
                            catch (Exception err)
                            {
                                MessageBox.Show("错误：" + err.Message, "系统提示",
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            bool_exist = true;
                            break;
                        }
                    }
                    if (!bool_exist)
                    {
                        // Init here is outside any try, so an exception from it leaves the click
                        // handler unhandled.
                        FormNewMsg myForm = new FormNewMsg();
                        myForm.Init("", "");
                        myForm.Show();
                    }
                }
            }
            else
            {
                // Nothing is created in this branch; without an open FormNewMsg, the click has no
                // effect.
                foreach (System.Windows.Forms.Form frm in Application.OpenForms)
                {
                    if (frm.Name == "FormNewMsg")
                    {
                        // X is set to minus the window width, e.g. a 300-pixel-wide window goes to
                        // x = -300 with its right edge at x = 0, and the Y position is kept.
                        frm.Location = new Point(frm.Size.Width * -1, frm.Location.Y);
                        frm.Visible = true;
                        frm.Show();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// components holds designer-created components; it stays null when there are none, hence
        /// the check before disposing them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // They are disposed only when disposing is true, following the standard dispose
            // pattern, so a finalizer call never touches other managed objects.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // base.Dispose runs last, so BaseForm and Form release their own resources after the
            // components are gone.
            base.Dispose(disposing);
        }

    }
}
