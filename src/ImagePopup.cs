/*
 * Borderless topmost picker that shows picture files from one of two folders under the program
 * directory as a grid of clickable thumbnails. Init fixes cell size, spacing and grid dimensions,
 * sizes the panel and form from them, and loads the current set. The two buttons flip custom_flag
 * and reload. Clicking a face hides the popup and raises Selected with that face's file, and
 * losing focus also hides it. With CanManage the custom set gets an add button and a delete menu,
 * and ShowDemo enlarges the hovered face.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SYBELOR
{
    /// <summary>
    /// 选中表情时的参数：Img 为选中的表情图片文件
    /// </summary>
    public class SelectFaceArgs : EventArgs
    {
        public FileInfo Img;

        public SelectFaceArgs(FileInfo img)
        {
            Img = img;
        }
    }

    /*
     *  描 述：表情选择弹出窗口。按 Init 给出的格子排列 ImagePath 下的表情和 CustomImagePath 下用户自己的表情，
     *         单击表情触发 Selected；CanManage 时可添加、删除自己的表情；ShowDemo 时鼠标停留处显示放大的预览。
     */
    public class ImagePopup : Form
    {
        public string ImagePath = "";           //默认表情目录（相对程序目录）
        public string CustomImagePath = "";     //自定义表情目录（相对程序目录）
        public bool CanManage = false;          //可以添加、删除自定义表情
        public bool ShowDemo = false;           //鼠标停留时显示放大预览
        public event SelectFaceHnadler Selected;

        private System.Windows.Forms.Panel panel_faces;
        private System.Windows.Forms.PictureBox pictureBox_demo;
        private System.Windows.Forms.Button btn_default;
        private System.Windows.Forms.Button btn_custom;
        private System.Windows.Forms.Button btn_add;
        private System.Windows.Forms.ContextMenuStrip menu_face;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_delete;

        private int imageWidth, imageHeight, hSpace, vSpace, columns, rows;
        private bool custom_flag = false;       //当前显示的是自定义表情

        public ImagePopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置格子：每个表情 imageWidth x imageHeight，横向间距 hSpace，纵向间距 vSpace，共 columns 列 rows 行
        /// </summary>
        public void Init(int imageWidth, int imageHeight, int hSpace, int vSpace, int columns, int rows)
        {
            this.imageWidth = imageWidth;
            this.imageHeight = imageHeight;
            this.hSpace = hSpace;
            this.vSpace = vSpace;
            this.columns = columns;
            this.rows = rows;
            // Each column takes imageWidth + hSpace, with one extra hSpace at the right edge; 8
            // columns of 24-pixel faces with hSpace 4 give 8*28+4 = 228.
            panel_faces.ClientSize = new Size(columns * (imageWidth + hSpace) + hSpace, rows * (imageHeight + vSpace) + vSpace);
            pictureBox_demo.Size = new Size(imageWidth * 3, imageHeight * 3);
            btn_default.Top = btn_custom.Top = btn_add.Top = panel_faces.Bottom + 2;
            btn_add.Left = panel_faces.Width - btn_add.Width - 2;
            // The extra 28 pixels below the panel hold the 24-pixel buttons, which sit 2 pixels
            // under it.
            this.ClientSize = new Size(panel_faces.Width, panel_faces.Height + 28);
            // LoadFaces reads CanManage, the paths and custom_flag, so set those fields before
            // calling Init.
            LoadFaces();
        }

        //把当前目录下的表情排进格子，多于格子数的不显示
        private void LoadFaces()
        {
            panel_faces.Controls.Clear();
            // Clear also removes the preview box, so it is added back to stay inside the panel.
            panel_faces.Controls.Add(pictureBox_demo);
            btn_add.Visible = CanManage && custom_flag;
            DirectoryInfo dir = new DirectoryInfo(Path.Combine(Application.StartupPath, custom_flag ? CustomImagePath : ImagePath));
            if (!dir.Exists) return;
            int i = 0;
            FileInfo[] files = dir.GetFiles();
            // Sorting by name keeps the grid order independent of the order the directory lists
            // its files.
            Array.Sort(files, delegate(FileInfo x, FileInfo y) { return string.Compare(x.Name, y.Name); });
            foreach (FileInfo f in files)
            {
                // Stops once all columns*rows cells are filled; non-image files are skipped
                // without using a cell.
                if (i >= columns * rows) break;
                if (Array.IndexOf(new string[] { ".gif", ".png", ".jpg", ".jpeg", ".bmp" }, f.Extension.ToLower()) < 0) continue;
                PictureBox face = new PictureBox();
                // Loading from a copy of the bytes keeps the file from being held open by the
                // Image, so the delete menu can remove it.
                face.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(f.FullName)));
                face.SizeMode = PictureBoxSizeMode.Zoom;
                face.Size = new Size(imageWidth, imageHeight);
                // Cell i sits in column i % columns and row i / columns: with 8 columns, i = 10 is
                // column 2 of row 1, at x = hSpace + 2*(imageWidth+hSpace).
                face.Location = new Point(hSpace + (i % columns) * (imageWidth + hSpace), vSpace + (i / columns) * (imageHeight + vSpace));
                face.Tag = f;
                face.Cursor = Cursors.Hand;
                if (CanManage && custom_flag) face.ContextMenuStrip = menu_face;
                face.MouseEnter += new EventHandler(this.face_MouseEnter);
                face.MouseLeave += new EventHandler(this.face_MouseLeave);
                face.MouseClick += new MouseEventHandler(this.face_MouseClick);
                panel_faces.Controls.Add(face);
                i++;
            }
        }

        private void face_MouseEnter(object sender, EventArgs e)
        {
            PictureBox face = (PictureBox)sender;
            face.BackColor = Color.LightSkyBlue;
            if (ShowDemo)
            {
                //预览放在鼠标所在一侧的对面上角
                pictureBox_demo.Image = face.Image;
                // A face in the left half puts the preview at the panel's top right, and one in
                // the right half puts it at the top left, so the preview does not cover the face
                // under the mouse.
                pictureBox_demo.Location = new Point(face.Left < panel_faces.ClientSize.Width / 2 ? panel_faces.ClientSize.Width - pictureBox_demo.Width - 2 : 2, 2);
                pictureBox_demo.Visible = true;
                pictureBox_demo.BringToFront();
            }
        }

        private void face_MouseLeave(object sender, EventArgs e)
        {
            ((PictureBox)sender).BackColor = Color.Transparent;
            pictureBox_demo.Visible = false;
        }

        private void face_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the left button selects; a right click is left to the context menu.
            if (e.Button != MouseButtons.Left) return;
            this.Hide();
            if (Selected != null)
            {
                Selected(this, new SelectFaceArgs((FileInfo)((PictureBox)sender).Tag));
            }
        }

        private void btn_default_Click(object sender, EventArgs e)
        {
            custom_flag = false;
            LoadFaces();
        }

        private void btn_custom_Click(object sender, EventArgs e)
        {
            custom_flag = true;
            LoadFaces();
        }

        //添加自定义表情：复制到自定义表情目录
        private void btn_add_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "图片文件|*.gif;*.png;*.jpg;*.jpeg;*.bmp";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string dir = Path.Combine(Application.StartupPath, CustomImagePath);
                Directory.CreateDirectory(dir);
                // A file with the same name in the custom folder is overwritten.
                File.Copy(dlg.FileName, Path.Combine(dir, Path.GetFileName(dlg.FileName)), true);
                LoadFaces();
            }
            // Opening the dialog deactivates the popup and Deactivate hides it, so it is shown
            // again afterwards.
            this.Show();
        }

        private void MenuItem_delete_Click(object sender, EventArgs e)
        {
            ((FileInfo)menu_face.SourceControl.Tag).Delete();
            LoadFaces();
        }

        private void ImagePopup_Deactivate(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void InitializeComponent()
        {
            this.panel_faces = new System.Windows.Forms.Panel();
            this.pictureBox_demo = new System.Windows.Forms.PictureBox();
            this.btn_default = new System.Windows.Forms.Button();
            this.btn_custom = new System.Windows.Forms.Button();
            this.btn_add = new System.Windows.Forms.Button();
            this.menu_face = new System.Windows.Forms.ContextMenuStrip();
            this.MenuItem_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // panel_faces
            // 
            this.panel_faces.BackColor = System.Drawing.Color.White;
            this.panel_faces.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_faces.Location = new System.Drawing.Point(0, 0);
            this.panel_faces.Name = "panel_faces";
            // 
            // pictureBox_demo
            // 
            this.pictureBox_demo.BackColor = System.Drawing.Color.White;
            this.pictureBox_demo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox_demo.Name = "pictureBox_demo";
            this.pictureBox_demo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox_demo.Visible = false;
            // 
            // btn_default
            // 
            this.btn_default.Location = new System.Drawing.Point(2, 0);
            this.btn_default.Name = "btn_default";
            this.btn_default.Size = new System.Drawing.Size(70, 24);
            this.btn_default.Text = "默认表情";
            this.btn_default.Click += new System.EventHandler(this.btn_default_Click);
            // 
            // btn_custom
            // 
            this.btn_custom.Location = new System.Drawing.Point(74, 0);
            this.btn_custom.Name = "btn_custom";
            this.btn_custom.Size = new System.Drawing.Size(70, 24);
            this.btn_custom.Text = "我的表情";
            this.btn_custom.Click += new System.EventHandler(this.btn_custom_Click);
            // 
            // btn_add
            // 
            this.btn_add.Location = new System.Drawing.Point(0, 0);
            this.btn_add.Name = "btn_add";
            this.btn_add.Size = new System.Drawing.Size(70, 24);
            this.btn_add.Text = "添加表情";
            this.btn_add.Visible = false;
            this.btn_add.Click += new System.EventHandler(this.btn_add_Click);
            // 
            // menu_face
            // 
            this.menu_face.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.MenuItem_delete });
            this.menu_face.Name = "menu_face";
            // 
            // MenuItem_delete
            // 
            this.MenuItem_delete.Name = "MenuItem_delete";
            this.MenuItem_delete.Text = "删除表情";
            this.MenuItem_delete.Click += new System.EventHandler(this.MenuItem_delete_Click);
            // 
            // ImagePopup
            // 
            this.ClientSize = new System.Drawing.Size(300, 200);
            this.Controls.Add(this.panel_faces);
            this.Controls.Add(this.btn_default);
            this.Controls.Add(this.btn_custom);
            this.Controls.Add(this.btn_add);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ImagePopup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.Deactivate += new System.EventHandler(this.ImagePopup_Deactivate);
            this.ResumeLayout(false);
        }
    }
}
