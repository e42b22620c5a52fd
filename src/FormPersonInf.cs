/*
 * Shows a person-info page in an embedded web browser inside a white panel, with two image buttons
 * that start hidden. The edit button points the browser at an edit page on the Data.MISIP host,
 * passing the user name and a token. The head button hides this window, opens a modal picture
 * dialog, and closes this window unless that dialog returns Retry.
 */
namespace SYBELOR
{
    using CCWin.SkinControl;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FormPersonInf : BaseForm
    {
        private IContainer components = null;
        private Panel panel_person_info;
        public WebBrowser webBrowser_Person_Info;
        public SkinButton btn_change_person_head;
        public SkinButton btn_edit_person_info;

        public FormPersonInf()
        {
            this.InitializeComponent();
        }

        private void btn_change_person_head_Click(object sender, EventArgs e)
        {
            this.Visible = false;
            FormHeadPictrue headPicture = new FormHeadPictrue();
            headPicture.Tag = "";
            DialogResult result = headPicture.ShowDialog();
            // The result is already captured, so the dialog can be released before it is checked.
            headPicture.Dispose();
            // On Retry this form is neither closed nor made visible again here.
            if (result != DialogResult.Retry)
            {
                base.Close();
            }
        }

        private void btn_edit_person_info_Click(object sender, EventArgs e)
        {
            this.webBrowser_Person_Info.Navigate("http://" + Data.MISIP + "/mis/address_book/edit_person_inf_mini.asp?username=" + Data.UserName + "&tokenusername=" + Data.UserName + "&tokenkey=" + Data.TokenKey(""));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormPersonInf));
            this.panel_person_info = new Panel();
            this.btn_change_person_head = new SkinButton();
            this.btn_edit_person_info = new SkinButton();
            this.webBrowser_Person_Info = new WebBrowser();
            this.panel_person_info.SuspendLayout();
            base.SuspendLayout();
            this.panel_person_info.BackColor = Color.White;
            this.panel_person_info.BorderStyle = BorderStyle.FixedSingle;
            this.panel_person_info.Controls.Add(this.btn_change_person_head);
            this.panel_person_info.Controls.Add(this.btn_edit_person_info);
            this.panel_person_info.Controls.Add(this.webBrowser_Person_Info);
            this.panel_person_info.Dock = DockStyle.Fill;
            this.panel_person_info.Location = new Point(4, 28);
            this.panel_person_info.Name = "panel_person_info";
            this.panel_person_info.Size = new Size(519, 365);
            this.panel_person_info.TabIndex = 1;
            this.btn_change_person_head.BackColor = Color.Transparent;
            this.btn_change_person_head.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btn_change_person_head.Cursor = Cursors.Hand;
            this.btn_change_person_head.DownBack = (Image) resources.GetObject("btn_change_person_head.DownBack");
            this.btn_change_person_head.DrawType = DrawStyle.Img;
            this.btn_change_person_head.Image = (Image) resources.GetObject("btn_change_person_head.Image");
            this.btn_change_person_head.ImageAlign = ContentAlignment.MiddleLeft;
            this.btn_change_person_head.ImageSize = new Size(16, 16);
            this.btn_change_person_head.Location = new Point(274, 331);
            this.btn_change_person_head.MouseBack = (Image) resources.GetObject("btn_change_person_head.MouseBack");
            this.btn_change_person_head.Name = "btn_change_person_head";
            this.btn_change_person_head.NormlBack = (Image) resources.GetObject("btn_change_person_head.NormlBack");
            this.btn_change_person_head.Size = new Size(80, 28);
            this.btn_change_person_head.TabIndex = 2;
            this.btn_change_person_head.Text = "更换头像";
            this.btn_change_person_head.TextAlign = ContentAlignment.MiddleRight;
            this.btn_change_person_head.UseVisualStyleBackColor = true;
            this.btn_change_person_head.Visible = false;
            this.btn_change_person_head.Click += new EventHandler(this.btn_change_person_head_Click);
            this.btn_edit_person_info.BackColor = Color.Transparent;
            this.btn_edit_person_info.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btn_edit_person_info.Cursor = Cursors.Hand;
            this.btn_edit_person_info.DownBack = (Image) resources.GetObject("btn_edit_person_info.DownBack");
            this.btn_edit_person_info.DrawType = DrawStyle.Img;
            this.btn_edit_person_info.Image = (Image) resources.GetObject("btn_edit_person_info.Image");
            this.btn_edit_person_info.ImageAlign = ContentAlignment.MiddleLeft;
            this.btn_edit_person_info.ImageSize = new Size(16, 16);
            this.btn_edit_person_info.Location = new Point(162, 331);
            this.btn_edit_person_info.MouseBack = (Image) resources.GetObject("btn_edit_person_info.MouseBack");
            this.btn_edit_person_info.Name = "btn_edit_person_info";
            this.btn_edit_person_info.NormlBack = (Image) resources.GetObject("btn_edit_person_info.NormlBack");
            this.btn_edit_person_info.Size = new Size(80, 28);
            this.btn_edit_person_info.TabIndex = 1;
            this.btn_edit_person_info.Text = "编辑信息";
            this.btn_edit_person_info.TextAlign = ContentAlignment.MiddleRight;
            this.btn_edit_person_info.UseVisualStyleBackColor = true;
            this.btn_edit_person_info.Visible = false;
            this.btn_edit_person_info.Click += new EventHandler(this.btn_edit_person_info_Click);
            this.webBrowser_Person_Info.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.webBrowser_Person_Info.Location = new Point(-1, -1);
            this.webBrowser_Person_Info.MinimumSize = new Size(20, 20);
            this.webBrowser_Person_Info.Name = "webBrowser_Person_Info";
            this.webBrowser_Person_Info.ScrollBarsEnabled = false;
            this.webBrowser_Person_Info.Size = new Size(519, 326);
            this.webBrowser_Person_Info.TabIndex = 0;
            this.webBrowser_Person_Info.WebBrowserShortcutsEnabled = false;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(527, 397);
            base.Controls.Add(this.panel_person_info);
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.MinimizeBox = true;
            base.Name = "FormPersonInf";
            base.StartPosition = FormStartPosition.Manual;
            this.Text = "员工通讯录";
            this.panel_person_info.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
