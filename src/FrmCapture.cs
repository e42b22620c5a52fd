/*
 * Freezes the primary screen into a bitmap, shows it full screen under a crosshair cursor, and
 * lets the user drag out a rectangle that is cut from that bitmap and saved as a PNG in the
 * startup folder. The mouse handlers keep select_rect and drag_flag in step, Paint draws the
 * frame, and Enter, Esc, a right click or a double click ends the dialog by setting DialogResult.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace SCREEN_CAPTURE
{
    /*
     *  描 述：截图。全屏显示当前屏幕的截图，拖动鼠标选出区域，双击或回车把选区存为程序目录下的 jalnevik.png（OK），
     *         Esc 或右键取消（Cancel）。
     */
    public class FrmCapture : Form
    {
        private Bitmap screen_bmp;              //打开时的全屏截图
        private Point start_point;              //拖动的起点
        private Rectangle select_rect = Rectangle.Empty;
        private bool drag_flag = false;

        public FrmCapture()
        {
            InitializeComponent();
        }

        private void FrmCapture_Load(object sender, EventArgs e)
        {
            // Capturing in Load, before the form appears, keeps the overlay itself out of the
            // picture.
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            screen_bmp = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics g = Graphics.FromImage(screen_bmp))
            {
                g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
            }
            this.BackgroundImage = screen_bmp;
            // The form bounds match the screen and the image is drawn unscaled at the origin, so a
            // mouse point in the form is the same pixel in screen_bmp.
            this.Bounds = bounds;
        }

        private void FrmCapture_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.DialogResult = DialogResult.Cancel;
                return;
            }
            //在选区内按下（双击）不重新选择
            if (e.Button == MouseButtons.Left && e.Clicks == 1 && !select_rect.Contains(e.Location))
            {
                drag_flag = true;
                start_point = e.Location;
                // A press without a drag leaves the selection empty, so Enter or a double click
                // then saves nothing.
                select_rect = Rectangle.Empty;
                this.Invalidate();
            }
        }

        //起点和当前点可在任意方向，选区取两点围成的矩形
        private void FrmCapture_MouseMove(object sender, MouseEventArgs e)
        {
            if (drag_flag)
            {
                // Example: start (200,150) and current (100,300) give a 100 x 150 rectangle at
                // (100,150).
                select_rect = Rectangle.FromLTRB(Math.Min(start_point.X, e.X), Math.Min(start_point.Y, e.Y), Math.Max(start_point.X, e.X), Math.Max(start_point.Y, e.Y));
                this.Invalidate();
            }
        }

        private void FrmCapture_MouseUp(object sender, MouseEventArgs e)
        {
            if (drag_flag)
            {
                // Runs the move logic once more so the release point becomes the final corner.
                FrmCapture_MouseMove(sender, e);
                drag_flag = false;
            }
        }

        private void FrmCapture_DoubleClick(object sender, EventArgs e)
        {
            SaveCapture();
        }

        private void FrmCapture_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            else if (e.KeyCode == Keys.Enter)
            {
                SaveCapture();
            }
        }

        //把选区存为 jalnevik.png
        private void SaveCapture()
        {
            // Clipping to the bitmap keeps Clone inside its bounds; with no selection the result
            // is empty and the method returns without closing.
            Rectangle rect = Rectangle.Intersect(select_rect, new Rectangle(Point.Empty, screen_bmp.Size));
            if (rect.Width <= 0 || rect.Height <= 0) return;
            using (Bitmap bmp = screen_bmp.Clone(rect, screen_bmp.PixelFormat))
            {
                bmp.Save(Path.Combine(Application.StartupPath, "jalnevik.png"), ImageFormat.Png);
            }
            this.DialogResult = DialogResult.OK;
        }

        private void FrmCapture_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawString("拖动鼠标选择截图区域，双击或回车完成，Esc或右键取消", this.Font, Brushes.Yellow, 10, 10);
            if (select_rect.Width > 0 && select_rect.Height > 0)
            {
                e.Graphics.DrawRectangle(Pens.Red, select_rect);
                // The size label sits 16 pixels above the frame and is pinned to the top edge when
                // the frame starts near it.
                e.Graphics.DrawString(select_rect.Width + " x " + select_rect.Height, this.Font, Brushes.Red, select_rect.Left, Math.Max(select_rect.Top - 16, 0));
            }
        }

        private void FrmCapture_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.BackgroundImage = null;        //关闭后可能还有重绘，不能再画已释放的截图
            if (screen_bmp != null) screen_bmp.Dispose();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FrmCapture
            // 
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Cursor = System.Windows.Forms.Cursors.Cross;
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "FrmCapture";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "截图";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmCapture_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmCapture_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FrmCapture_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FrmCapture_MouseUp);
            this.DoubleClick += new System.EventHandler(this.FrmCapture_DoubleClick);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmCapture_KeyDown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmCapture_Paint);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmCapture_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
