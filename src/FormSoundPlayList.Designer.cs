namespace SYBELOR
{
    partial class FormSoundPlayList
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSoundPlayList));
            this.MenuListView = new CCWin.SkinControl.SkinContextMenuStrip();
            this.MenuAddNewServerFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuOpenCurLine = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDelCurLine = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuOpenCurPath = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStopMusic = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txt_play_state = new System.Windows.Forms.TextBox();
            this.skinButton3 = new CCWin.SkinControl.SkinButton();
            this.btn_del_all_lines = new CCWin.SkinControl.SkinButton();
            this.btn_del_current_line = new CCWin.SkinControl.SkinButton();
            this.btn_save_file_path = new CCWin.SkinControl.SkinButton();
            this.listViewMusic = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.chk_loop_play = new System.Windows.Forms.CheckBox();
            this.axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
            this.MenuListView.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).BeginInit();
            this.SuspendLayout();
            // 
            // MenuListView
            // 
            this.MenuListView.Arrow = System.Drawing.Color.Black;
            this.MenuListView.Back = System.Drawing.Color.White;
            this.MenuListView.BackRadius = 4;
            this.MenuListView.Base = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(200)))), ((int)(((byte)(254)))));
            this.MenuListView.DropDownImageSeparator = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.MenuListView.Fore = System.Drawing.Color.Black;
            this.MenuListView.HoverFore = System.Drawing.Color.White;
            this.MenuListView.ItemAnamorphosis = false;
            this.MenuListView.ItemBorder = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.MenuListView.ItemBorderShow = false;
            this.MenuListView.ItemHover = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.MenuListView.ItemPressed = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(148)))), ((int)(((byte)(212)))));
            this.MenuListView.ItemRadius = 4;
            this.MenuListView.ItemRadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.MenuListView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuAddNewServerFile,
            this.MenuOpenCurLine,
            this.MenuDelCurLine,
            this.MenuOpenCurPath,
            this.MenuStopMusic});
            this.MenuListView.ItemSplitter = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.MenuListView.Name = "contextMenuStrip1";
            this.MenuListView.RadiusStyle = CCWin.SkinClass.RoundStyle.None;
            this.MenuListView.Size = new System.Drawing.Size(173, 114);
            this.MenuListView.SkinAllColor = true;
            this.MenuListView.TitleAnamorphosis = true;
            this.MenuListView.TitleColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(228)))), ((int)(((byte)(236)))));
            this.MenuListView.TitleRadius = 4;
            this.MenuListView.TitleRadiusStyle = CCWin.SkinClass.RoundStyle.All;
            // 
            // MenuAddNewServerFile
            // 
            this.MenuAddNewServerFile.Image = ((System.Drawing.Image)(resources.GetObject("MenuAddNewServerFile.Image")));
            this.MenuAddNewServerFile.Name = "MenuAddNewServerFile";
            this.MenuAddNewServerFile.Size = new System.Drawing.Size(172, 22);
            this.MenuAddNewServerFile.Text = "添加新音乐";
            this.MenuAddNewServerFile.Click += new System.EventHandler(this.MenuAddNewServerFile_Click);
            // 
            // MenuOpenCurLine
            // 
            this.MenuOpenCurLine.Image = ((System.Drawing.Image)(resources.GetObject("MenuOpenCurLine.Image")));
            this.MenuOpenCurLine.Name = "MenuOpenCurLine";
            this.MenuOpenCurLine.Size = new System.Drawing.Size(172, 22);
            this.MenuOpenCurLine.Text = "试听当前行音乐";
            this.MenuOpenCurLine.Click += new System.EventHandler(this.MenuOpenCurLine_Click);
            // 
            // MenuDelCurLine
            // 
            this.MenuDelCurLine.Image = ((System.Drawing.Image)(resources.GetObject("MenuDelCurLine.Image")));
            this.MenuDelCurLine.Name = "MenuDelCurLine";
            this.MenuDelCurLine.Size = new System.Drawing.Size(172, 22);
            this.MenuDelCurLine.Text = "移除当前行音乐";
            this.MenuDelCurLine.Click += new System.EventHandler(this.MenuDelCurLine_Click);
            // 
            // MenuOpenCurPath
            // 
            this.MenuOpenCurPath.Image = ((System.Drawing.Image)(resources.GetObject("MenuOpenCurPath.Image")));
            this.MenuOpenCurPath.Name = "MenuOpenCurPath";
            this.MenuOpenCurPath.Size = new System.Drawing.Size(172, 22);
            this.MenuOpenCurPath.Text = "打开当前音乐目录";
            this.MenuOpenCurPath.Click += new System.EventHandler(this.MenuOpenCurPath_Click);
            // 
            // MenuStopMusic
            // 
            this.MenuStopMusic.Image = ((System.Drawing.Image)(resources.GetObject("MenuStopMusic.Image")));
            this.MenuStopMusic.Name = "MenuStopMusic";
            this.MenuStopMusic.Size = new System.Drawing.Size(172, 22);
            this.MenuStopMusic.Text = "停止音乐播放";
            this.MenuStopMusic.Click += new System.EventHandler(this.MenuStopMusic_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.txt_play_state);
            this.panel1.Controls.Add(this.skinButton3);
            this.panel1.Controls.Add(this.btn_del_all_lines);
            this.panel1.Controls.Add(this.btn_del_current_line);
            this.panel1.Controls.Add(this.btn_save_file_path);
            this.panel1.Controls.Add(this.listViewMusic);
            this.panel1.Controls.Add(this.chk_loop_play);
            this.panel1.Controls.Add(this.axWindowsMediaPlayer1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(4, 28);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(592, 368);
            this.panel1.TabIndex = 0;
            // 
            // txt_play_state
            // 
            this.txt_play_state.Location = new System.Drawing.Point(301, 208);
            this.txt_play_state.Name = "txt_play_state";
            this.txt_play_state.Size = new System.Drawing.Size(54, 21);
            this.txt_play_state.TabIndex = 63;
            this.txt_play_state.Text = "停止";
            this.txt_play_state.Visible = false;
            // 
            // skinButton3
            // 
            this.skinButton3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.skinButton3.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.skinButton3.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.skinButton3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinButton3.DownBack = global::SYBELOR.Properties.Resources.frameBorderEffect_state60_down;
            this.skinButton3.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.skinButton3.Image = ((System.Drawing.Image)(resources.GetObject("skinButton3.Image")));
            this.skinButton3.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.skinButton3.ImageSize = new System.Drawing.Size(16, 16);
            this.skinButton3.InheritColor = false;
            this.skinButton3.Location = new System.Drawing.Point(238, 333);
            this.skinButton3.MouseBack = global::SYBELOR.Properties.Resources.ToolbarBtnDown_60;
            this.skinButton3.Name = "skinButton3";
            this.skinButton3.NormlBack = global::SYBELOR.Properties.Resources.ToolbarBtnNormal_60;
            this.skinButton3.Size = new System.Drawing.Size(58, 24);
            this.skinButton3.TabIndex = 41;
            this.skinButton3.Text = "隐藏";
            this.skinButton3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.skinButton3.UseVisualStyleBackColor = false;
            this.skinButton3.Click += new System.EventHandler(this.btn_exit_window);
            // 
            // btn_del_all_lines
            // 
            this.btn_del_all_lines.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_del_all_lines.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btn_del_all_lines.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btn_del_all_lines.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_del_all_lines.DownBack = global::SYBELOR.Properties.Resources.frameBorderEffect_state60_down;
            this.btn_del_all_lines.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.btn_del_all_lines.Image = ((System.Drawing.Image)(resources.GetObject("btn_del_all_lines.Image")));
            this.btn_del_all_lines.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.btn_del_all_lines.ImageSize = new System.Drawing.Size(16, 16);
            this.btn_del_all_lines.Location = new System.Drawing.Point(156, 333);
            this.btn_del_all_lines.MouseBack = global::SYBELOR.Properties.Resources.ToolbarBtnDown_60;
            this.btn_del_all_lines.Name = "btn_del_all_lines";
            this.btn_del_all_lines.NormlBack = global::SYBELOR.Properties.Resources.ToolbarBtnNormal_60;
            this.btn_del_all_lines.Size = new System.Drawing.Size(78, 24);
            this.btn_del_all_lines.TabIndex = 39;
            this.btn_del_all_lines.Text = "删除全部";
            this.btn_del_all_lines.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_del_all_lines.UseVisualStyleBackColor = false;
            this.btn_del_all_lines.Click += new System.EventHandler(this.btn_del_all_lines_Click);
            // 
            // btn_del_current_line
            // 
            this.btn_del_current_line.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_del_current_line.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btn_del_current_line.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btn_del_current_line.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_del_current_line.DownBack = global::SYBELOR.Properties.Resources.frameBorderEffect_state60_down;
            this.btn_del_current_line.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.btn_del_current_line.Image = ((System.Drawing.Image)(resources.GetObject("btn_del_current_line.Image")));
            this.btn_del_current_line.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.btn_del_current_line.ImageSize = new System.Drawing.Size(16, 16);
            this.btn_del_current_line.Location = new System.Drawing.Point(62, 333);
            this.btn_del_current_line.MouseBack = global::SYBELOR.Properties.Resources.ToolbarBtnDown_60;
            this.btn_del_current_line.Name = "btn_del_current_line";
            this.btn_del_current_line.NormlBack = global::SYBELOR.Properties.Resources.ToolbarBtnNormal_60;
            this.btn_del_current_line.Size = new System.Drawing.Size(90, 24);
            this.btn_del_current_line.TabIndex = 39;
            this.btn_del_current_line.Text = "删除选定行";
            this.btn_del_current_line.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_del_current_line.UseVisualStyleBackColor = false;
            this.btn_del_current_line.Click += new System.EventHandler(this.btn_del_current_line_Click);
            // 
            // btn_save_file_path
            // 
            this.btn_save_file_path.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_save_file_path.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btn_save_file_path.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btn_save_file_path.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_save_file_path.DownBack = global::SYBELOR.Properties.Resources.frameBorderEffect_state60_down;
            this.btn_save_file_path.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.btn_save_file_path.Image = ((System.Drawing.Image)(resources.GetObject("btn_save_file_path.Image")));
            this.btn_save_file_path.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.btn_save_file_path.ImageSize = new System.Drawing.Size(16, 16);
            this.btn_save_file_path.Location = new System.Drawing.Point(3, 333);
            this.btn_save_file_path.MouseBack = global::SYBELOR.Properties.Resources.ToolbarBtnDown_60;
            this.btn_save_file_path.Name = "btn_save_file_path";
            this.btn_save_file_path.NormlBack = global::SYBELOR.Properties.Resources.ToolbarBtnNormal_60;
            this.btn_save_file_path.Size = new System.Drawing.Size(55, 24);
            this.btn_save_file_path.TabIndex = 37;
            this.btn_save_file_path.Text = "添加";
            this.btn_save_file_path.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_save_file_path.UseVisualStyleBackColor = false;
            this.btn_save_file_path.Click += new System.EventHandler(this.btn_save_file_path_Click);
            // 
            // listViewMusic
            // 
            this.listViewMusic.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewMusic.BackColor = System.Drawing.Color.AliceBlue;
            this.listViewMusic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewMusic.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.listViewMusic.ContextMenuStrip = this.MenuListView;
            this.listViewMusic.FullRowSelect = true;
            this.listViewMusic.GridLines = true;
            this.listViewMusic.Location = new System.Drawing.Point(-1, -1);
            this.listViewMusic.Name = "listViewMusic";
            this.listViewMusic.Size = new System.Drawing.Size(592, 324);
            this.listViewMusic.TabIndex = 6;
            this.listViewMusic.UseCompatibleStateImageBehavior = false;
            this.listViewMusic.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "序号";
            this.columnHeader1.Width = 40;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "歌曲名称";
            this.columnHeader2.Width = 380;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "大小";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader3.Width = 80;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "状态";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // chk_loop_play
            // 
            this.chk_loop_play.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chk_loop_play.AutoSize = true;
            this.chk_loop_play.Checked = true;
            this.chk_loop_play.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_loop_play.Location = new System.Drawing.Point(301, 338);
            this.chk_loop_play.Name = "chk_loop_play";
            this.chk_loop_play.Size = new System.Drawing.Size(72, 16);
            this.chk_loop_play.TabIndex = 40;
            this.chk_loop_play.Text = "循环播放";
            this.chk_loop_play.UseVisualStyleBackColor = true;
            // 
            // axWindowsMediaPlayer1
            // 
            this.axWindowsMediaPlayer1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.axWindowsMediaPlayer1.Enabled = true;
            this.axWindowsMediaPlayer1.Location = new System.Drawing.Point(379, 322);
            this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
            this.axWindowsMediaPlayer1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWindowsMediaPlayer1.OcxState")));
            this.axWindowsMediaPlayer1.Size = new System.Drawing.Size(212, 45);
            this.axWindowsMediaPlayer1.TabIndex = 64;
            this.axWindowsMediaPlayer1.PlayStateChange += new AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(this.axWindowsMediaPlayer1_PlayStateChange);
            this.axWindowsMediaPlayer1.Enter += new System.EventHandler(this.axWindowsMediaPlayer1_Enter);
            // 
            // FormSoundPlayList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CanResize = true;
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.Name = "FormSoundPlayList";
            this.ShowInTaskbar = true;
            this.Text = "点晴音乐播放器";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSoundPlayList_FormClosing);
            this.Load += new System.EventHandler(this.FormSoundPlayList_Load);
            this.SizeChanged += new System.EventHandler(this.FormSoundPlayList_SizeChanged);
            this.MenuListView.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ListView listViewMusic;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private CCWin.SkinControl.SkinButton btn_save_file_path;
        private CCWin.SkinControl.SkinButton skinButton3;
        private System.Windows.Forms.CheckBox chk_loop_play;
        private CCWin.SkinControl.SkinButton btn_del_all_lines;
        private CCWin.SkinControl.SkinButton btn_del_current_line;
        private CCWin.SkinControl.SkinContextMenuStrip MenuListView;
        private System.Windows.Forms.ToolStripMenuItem MenuAddNewServerFile;
        private System.Windows.Forms.ToolStripMenuItem MenuDelCurLine;
        private System.Windows.Forms.ToolStripMenuItem MenuOpenCurLine;
        private System.Windows.Forms.ToolStripMenuItem MenuOpenCurPath;
        private System.Windows.Forms.ColumnHeader columnHeader3;        
        private System.Windows.Forms.TextBox txt_play_state;
        private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
        private System.Windows.Forms.ToolStripMenuItem MenuStopMusic;        
    }
}
