namespace SYBELOR
{
    partial class frmNote
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNote));
            this.Menu_tabpage = new CCWin.SkinControl.SkinContextMenuStrip();
            this.Menu_new_page = new System.Windows.Forms.ToolStripMenuItem();
            this.menu_change_page_name = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Menu_del_page = new System.Windows.Forms.ToolStripMenuItem();
            this.txtNote = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.pic_search = new System.Windows.Forms.PictureBox();
            this.txt_search_key = new System.Windows.Forms.TextBox();
            this.btn_new_file = new CCWin.SkinControl.SkinButton();
            this.tabControl_main = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.webBrowser_memo = new System.Windows.Forms.WebBrowser();
            this.Menu_tabpage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_search)).BeginInit();
            this.tabControl_main.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Menu_tabpage
            // 
            this.Menu_tabpage.Arrow = System.Drawing.Color.Black;
            this.Menu_tabpage.Back = System.Drawing.Color.White;
            this.Menu_tabpage.BackRadius = 4;
            this.Menu_tabpage.Base = System.Drawing.Color.FromArgb(105, 200, 254);
            this.Menu_tabpage.DropDownImageSeparator = System.Drawing.Color.FromArgb(197, 197, 197);
            this.Menu_tabpage.Fore = System.Drawing.Color.Black;
            this.Menu_tabpage.HoverFore = System.Drawing.Color.White;
            this.Menu_tabpage.ItemAnamorphosis = false;
            this.Menu_tabpage.ItemBorder = System.Drawing.Color.FromArgb(60, 148, 212);
            this.Menu_tabpage.ItemBorderShow = false;
            this.Menu_tabpage.ItemHover = System.Drawing.Color.FromArgb(60, 148, 212);
            this.Menu_tabpage.ItemPressed = System.Drawing.Color.FromArgb(60, 148, 212);
            this.Menu_tabpage.ItemRadius = 4;
            this.Menu_tabpage.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.Menu_tabpage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_new_page,
            this.menu_change_page_name,
            this.toolStripSeparator1,
            this.Menu_del_page});
            this.Menu_tabpage.ItemSplitter = System.Drawing.Color.FromArgb(197, 197, 197);
            this.Menu_tabpage.Name = "Menu_upload";
            this.Menu_tabpage.RadiusStyle = CCWin.SkinClass.RoundStyle.All;
            this.Menu_tabpage.Size = new System.Drawing.Size(161, 76);
            this.Menu_tabpage.SkinAllColor = true;
            this.Menu_tabpage.TitleAnamorphosis = true;
            this.Menu_tabpage.TitleColor = System.Drawing.Color.FromArgb(209, 228, 236);
            this.Menu_tabpage.TitleRadius = 4;
            this.Menu_tabpage.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            // 
            // Menu_new_page
            // 
            this.Menu_new_page.Image = ((System.Drawing.Image)(resources.GetObject("Menu_new_page.Image")));
            this.Menu_new_page.Name = "Menu_new_page";
            this.Menu_new_page.Size = new System.Drawing.Size(160, 22);
            this.Menu_new_page.Text = "创建新页面";
            this.Menu_new_page.Click += new System.EventHandler(this.Menu_new_page_Click);
            // 
            // menu_change_page_name
            // 
            this.menu_change_page_name.Image = ((System.Drawing.Image)(resources.GetObject("menu_change_page_name.Image")));
            this.menu_change_page_name.Name = "menu_change_page_name";
            this.menu_change_page_name.Size = new System.Drawing.Size(160, 22);
            this.menu_change_page_name.Text = "更改本页面名称";
            this.menu_change_page_name.Click += new System.EventHandler(this.menu_change_page_name_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(157, 6);
            // 
            // Menu_del_page
            // 
            this.Menu_del_page.Image = ((System.Drawing.Image)(resources.GetObject("Menu_del_page.Image")));
            this.Menu_del_page.Name = "Menu_del_page";
            this.Menu_del_page.Size = new System.Drawing.Size(160, 22);
            this.Menu_del_page.Text = "删除本页面";
            this.Menu_del_page.Click += new System.EventHandler(this.Menu_del_page_Click);
            // 
            // txtNote
            // 
            this.txtNote.Location = new System.Drawing.Point(401, 1);
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(31, 21);
            this.txtNote.TabIndex = 15;
            this.txtNote.Visible = false;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(341, 0);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(54, 21);
            this.textBox1.TabIndex = 1;
            this.textBox1.Text = "txtNote0";
            this.textBox1.Visible = false;
            // 
            // pic_search
            // 
            this.pic_search.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pic_search.BackColor = System.Drawing.Color.White;
            this.pic_search.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pic_search.Image = ((System.Drawing.Image)(resources.GetObject("pic_search.Image")));
            this.pic_search.Location = new System.Drawing.Point(624, 4);
            this.pic_search.Margin = new System.Windows.Forms.Padding(0);
            this.pic_search.Name = "pic_search";
            this.pic_search.Size = new System.Drawing.Size(18, 18);
            this.pic_search.TabIndex = 14;
            this.pic_search.TabStop = false;
            this.pic_search.Visible = false;
            this.pic_search.Click += new System.EventHandler(this.btn_Search_Click);
            // 
            // txt_search_key
            // 
            this.txt_search_key.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_search_key.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_search_key.Location = new System.Drawing.Point(520, 2);
            this.txt_search_key.MaxLength = 20;
            this.txt_search_key.Name = "txt_search_key";
            this.txt_search_key.Size = new System.Drawing.Size(123, 21);
            this.txt_search_key.TabIndex = 1;
            this.txt_search_key.Visible = false;
            this.txt_search_key.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txt_search_key_KeyUp);
            // 
            // btn_new_file
            // 
            this.btn_new_file.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_new_file.BackColor = System.Drawing.Color.Transparent;
            this.btn_new_file.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btn_new_file.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_new_file.DownBack = global::SYBELOR.Properties.Resources.frameBorderEffect_mouseDownDraw;
            this.btn_new_file.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.btn_new_file.Image = ((System.Drawing.Image)(resources.GetObject("btn_new_file.Image")));
            this.btn_new_file.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_new_file.ImageSize = new System.Drawing.Size(16, 16);
            this.btn_new_file.Location = new System.Drawing.Point(688, 25);
            this.btn_new_file.MouseBack = global::SYBELOR.Properties.Resources.frameBorderEffect_mouseDownDraw;
            this.btn_new_file.Name = "btn_new_file";
            this.btn_new_file.NormlBack = global::SYBELOR.Properties.Resources.frameBorderEffect_state;
            this.btn_new_file.Size = new System.Drawing.Size(53, 23);
            this.btn_new_file.TabIndex = 13;
            this.btn_new_file.Text = "新建";
            this.btn_new_file.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_new_file.UseVisualStyleBackColor = true;
            this.btn_new_file.Click += new System.EventHandler(this.btn_new_file_Click);
            // 
            // tabControl_main
            // 
            this.tabControl_main.ContextMenuStrip = this.Menu_tabpage;
            this.tabControl_main.Controls.Add(this.tabPage1);
            this.tabControl_main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl_main.Location = new System.Drawing.Point(4, 28);
            this.tabControl_main.Name = "tabControl_main";
            this.tabControl_main.SelectedIndex = 0;
            this.tabControl_main.Size = new System.Drawing.Size(742, 468);
            this.tabControl_main.TabIndex = 12;
            this.tabControl_main.SelectedIndexChanged += new System.EventHandler(this.tabControl_main_SelectedIndexChanged);
            this.tabControl_main.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabControl_main_MouseDown);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.webBrowser_memo);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(734, 442);
            this.tabPage1.TabIndex = 1;
            this.tabPage1.Text = "备忘录";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // webBrowser_memo
            // 
            this.webBrowser_memo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser_memo.Location = new System.Drawing.Point(0, 0);
            this.webBrowser_memo.Margin = new System.Windows.Forms.Padding(0);
            this.webBrowser_memo.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser_memo.Name = "webBrowser_memo";
            this.webBrowser_memo.Size = new System.Drawing.Size(734, 442);
            this.webBrowser_memo.TabIndex = 0;
            // 
            // frmNote
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.CanResize = true;
            this.ClientSize = new System.Drawing.Size(750, 500);
            this.Controls.Add(this.pic_search);
            this.Controls.Add(this.txtNote);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.btn_new_file);
            this.Controls.Add(this.txt_search_key);
            this.Controls.Add(this.tabControl_main);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.Name = "frmNote";
            this.ShowInTaskbar = true;
            this.Text = "快捷记事本";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmNote_FormClosing);
            this.Load += new System.EventHandler(this.frmNote_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmNote_KeyDown);
            this.Menu_tabpage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pic_search)).EndInit();
            this.tabControl_main.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txt_search_key;
        private System.Windows.Forms.TabControl tabControl_main;
        private CCWin.SkinControl.SkinButton btn_new_file;
        private System.Windows.Forms.PictureBox pic_search;
        private CCWin.SkinControl.SkinContextMenuStrip Menu_tabpage;
        private System.Windows.Forms.ToolStripMenuItem menu_change_page_name;
        private System.Windows.Forms.ToolStripMenuItem Menu_new_page;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem Menu_del_page;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.WebBrowser webBrowser_memo;
        private System.Windows.Forms.TextBox txtNote;
    }
}
