/*
 * Lets the user pick a window background and records the choice in Data.Window_Background_Image,
 * which the caller reads after ShowDialog returns. A thumbnail click stores a "system|" key built
 * from the label's name, "恢复默认" stores an empty string, and "自定义..." stores a file path picked in
 * a dialog. Each of these closes with DialogResult.OK, while cancelling leaves the value unchanged
 * and returns Cancel. Hovering a thumbnail draws a border around it, and leaving removes the
 * border.
 */
namespace SYBELOR
{
    using CCWin;
    using CCWin.SkinControl;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 桌面皮肤
    /// </summary>
    public class FormSkin : BaseForm
    {
        #region 属性
        /// <summary>
        /// Holds all 36 thumbnail labels and the three buttons; the hover handlers find their
        /// target by searching this panel's Controls.
        /// </summary>
        private SkinPanel skinPanel1;
        /// <summary>
        /// A row of 32x32 labels at y=303 whose names become "back" keys on click.
        /// </summary>
        private Label skinback18;
        private Label skinback17;
        private Label skinback16;
        private Label skinback15;
        private Label skinback14;
        private Label skinback13;
        private Label skinback12;
        private Label skinback11;
        private Label skinback10;
        private Label skinback09;
        private Label skinback08;
        private Label skinback07;
        private Label skinback06;
        private Label skinback05;
        private Label skinback04;
        private Label skinback03;
        private Label skinback02;
        private Label skinback01;
        /// <summary>
        /// A 6-column by 3-row grid of 100x100 labels whose names become "pic" keys on click.
        /// </summary>
        private Label skinLabel18;
        private Label skinLabel17;
        private Label skinLabel16;
        private Label skinLabel15;
        private Label skinLabel14;
        private Label skinLabel13;
        private Label skinLabel12;
        private Label skinLabel11;
        private Label skinLabel10;
        private Label skinLabel09;
        private Label skinLabel08;
        private Label skinLabel07;
        private Label skinLabel06;
        private Label skinLabel05;
        private Label skinLabel04;
        private Label skinLabel03;
        private Label skinLabel02;
        private Label skinLabel01;

        /// <summary>
        /// Also the form's CancelButton, so Escape closes the form the same way.
        /// </summary>
        private SkinButton btn_cancel;
        private SkinButton btn_restore_default;
        private SkinButton btn_shrink_msg_bottom;
        private OpenFileDialog openFileDialog1;

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public FormSkin()
        {
            this.InitializeComponent();
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 背景皮肤选择
        /// </summary>
        private void clicksun_Click(object sender, EventArgs e)
        {
            // The key is built from the clicked label's name, so renaming a label changes the
            // stored key; for example, "skinLabel05" becomes "system|pic05".
            Data.Window_Background_Image = "system|" + ((Control)sender).Name.Replace("skinLabel", "pic");
            // This second replace handles the bottom row; "skinback03" passes the first replace
            // unchanged and becomes "system|back03" here.
            Data.Window_Background_Image = Data.Window_Background_Image.Replace("skinback", "back");
            // The result is set before Close so the caller's ShowDialog returns OK and knows to
            // read the new value.
            this.DialogResult = DialogResult.OK;
            base.Close();
        }



        /// <summary>
        /// 鼠标移入
        /// </summary>
        private void cs_MouseEnter(object sender, EventArgs e)
        {
            string name = ((Control)sender).Name;
            // This handler is attached only to the 36 labels, so the search matches the sender
            // itself by name.
            foreach (Control con in this.skinPanel1.Controls)
            {
                if (con.Name == name)
                {
                    // The cast would throw if a non-Label control with that name were matched.
                    Label lab = (Label)con;
                    lab.BorderStyle = BorderStyle.FixedSingle;
                    break;
                }
            }
        }

        /// <summary>
        /// 鼠标移出
        /// </summary>
        private void cs_MouseLeave(object sender, EventArgs e)
        {
            // This mirrors the mouse-enter handler, so the border drawn on entry is always cleared
            // on leave. Mono re-creates the label's window when its border changes and reports a
            // leave while the pointer is still on it; that one is ignored.
            if (((Control)sender).ClientRectangle.Contains(((Control)sender).PointToClient(Control.MousePosition))) return;
            string name = ((Control)sender).Name;
            foreach (Control con in this.skinPanel1.Controls)
            {
                if (con.Name == name)
                {
                    Label lab = (Label)con;
                    lab.BorderStyle = BorderStyle.None;
                    break;
                }
            }
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // The caller sees Cancel, and Data.Window_Background_Image is left untouched.
            this.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        /// <summary>
        /// 恢复默认皮肤
        /// </summary>
        private void btn_restore_default_Click(object sender, EventArgs e)
        {
            // The value is cleared, and the form still reports OK so the caller applies the
            // change.
            Data.Window_Background_Image = "";
            this.DialogResult = DialogResult.OK;
            base.Close();
        }

        /// <summary>
        /// 选择本地图片
        /// </summary>
        private void btn_shrink_msg_bottom_Click(object sender, EventArgs e)
        {
            //设置此对话框的标题
            openFileDialog1.Title = "请选择图片文件";
            //设置文件类型
            openFileDialog1.Filter = "图片文件(*.gif;*.jpg;*.jpeg;*.png;*.bmp)|*.gif;*.jpg;*.jpeg;*.png;*.bmp|GIF(*.gif)|*.gif|JPEG(*.jpg)|*.jpg|PNG(*.png)|*.png|位图(*.bmp)|*.bmp";
            //按下确定选择的按钮
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // A full file path is stored without the "system|" prefix, unlike the thumbnail
                // keys; if the dialog is cancelled, the form stays open.
                Data.Window_Background_Image = openFileDialog1.FileName;
                this.DialogResult = DialogResult.OK;
                base.Close();
            }
        }
        #endregion

        #region Windows 窗体设计器生成的代码
        IContainer components = null;
        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSkin));
            this.skinPanel1 = new CCWin.SkinControl.SkinPanel();
            this.btn_cancel = new CCWin.SkinControl.SkinButton();
            this.btn_restore_default = new CCWin.SkinControl.SkinButton();
            this.btn_shrink_msg_bottom = new CCWin.SkinControl.SkinButton();
            this.skinback18 = new System.Windows.Forms.Label();
            this.skinback17 = new System.Windows.Forms.Label();
            this.skinback16 = new System.Windows.Forms.Label();
            this.skinback15 = new System.Windows.Forms.Label();
            this.skinback14 = new System.Windows.Forms.Label();
            this.skinback13 = new System.Windows.Forms.Label();
            this.skinback12 = new System.Windows.Forms.Label();
            this.skinback11 = new System.Windows.Forms.Label();
            this.skinback10 = new System.Windows.Forms.Label();
            this.skinback09 = new System.Windows.Forms.Label();
            this.skinback08 = new System.Windows.Forms.Label();
            this.skinback07 = new System.Windows.Forms.Label();
            this.skinback06 = new System.Windows.Forms.Label();
            this.skinback05 = new System.Windows.Forms.Label();
            this.skinback04 = new System.Windows.Forms.Label();
            this.skinback03 = new System.Windows.Forms.Label();
            this.skinback02 = new System.Windows.Forms.Label();
            this.skinback01 = new System.Windows.Forms.Label();
            this.skinLabel18 = new System.Windows.Forms.Label();
            this.skinLabel17 = new System.Windows.Forms.Label();
            this.skinLabel16 = new System.Windows.Forms.Label();
            this.skinLabel15 = new System.Windows.Forms.Label();
            this.skinLabel14 = new System.Windows.Forms.Label();
            this.skinLabel13 = new System.Windows.Forms.Label();
            this.skinLabel12 = new System.Windows.Forms.Label();
            this.skinLabel11 = new System.Windows.Forms.Label();
            this.skinLabel10 = new System.Windows.Forms.Label();
            this.skinLabel09 = new System.Windows.Forms.Label();
            this.skinLabel08 = new System.Windows.Forms.Label();
            this.skinLabel07 = new System.Windows.Forms.Label();
            this.skinLabel06 = new System.Windows.Forms.Label();
            this.skinLabel05 = new System.Windows.Forms.Label();
            this.skinLabel04 = new System.Windows.Forms.Label();
            this.skinLabel03 = new System.Windows.Forms.Label();
            this.skinLabel02 = new System.Windows.Forms.Label();
            this.skinLabel01 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.skinPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // skinPanel1
            // 
            this.skinPanel1.BackColor = System.Drawing.Color.Transparent;
            this.skinPanel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("skinPanel1.BackgroundImage")));
            this.skinPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.skinPanel1.Controls.Add(this.btn_cancel);
            this.skinPanel1.Controls.Add(this.btn_restore_default);
            this.skinPanel1.Controls.Add(this.btn_shrink_msg_bottom);
            this.skinPanel1.Controls.Add(this.skinback18);
            this.skinPanel1.Controls.Add(this.skinback17);
            this.skinPanel1.Controls.Add(this.skinback16);
            this.skinPanel1.Controls.Add(this.skinback15);
            this.skinPanel1.Controls.Add(this.skinback14);
            this.skinPanel1.Controls.Add(this.skinback13);
            this.skinPanel1.Controls.Add(this.skinback12);
            this.skinPanel1.Controls.Add(this.skinback11);
            this.skinPanel1.Controls.Add(this.skinback10);
            this.skinPanel1.Controls.Add(this.skinback09);
            this.skinPanel1.Controls.Add(this.skinback08);
            this.skinPanel1.Controls.Add(this.skinback07);
            this.skinPanel1.Controls.Add(this.skinback06);
            this.skinPanel1.Controls.Add(this.skinback05);
            this.skinPanel1.Controls.Add(this.skinback04);
            this.skinPanel1.Controls.Add(this.skinback03);
            this.skinPanel1.Controls.Add(this.skinback02);
            this.skinPanel1.Controls.Add(this.skinback01);
            this.skinPanel1.Controls.Add(this.skinLabel18);
            this.skinPanel1.Controls.Add(this.skinLabel17);
            this.skinPanel1.Controls.Add(this.skinLabel16);
            this.skinPanel1.Controls.Add(this.skinLabel15);
            this.skinPanel1.Controls.Add(this.skinLabel14);
            this.skinPanel1.Controls.Add(this.skinLabel13);
            this.skinPanel1.Controls.Add(this.skinLabel12);
            this.skinPanel1.Controls.Add(this.skinLabel11);
            this.skinPanel1.Controls.Add(this.skinLabel10);
            this.skinPanel1.Controls.Add(this.skinLabel09);
            this.skinPanel1.Controls.Add(this.skinLabel08);
            this.skinPanel1.Controls.Add(this.skinLabel07);
            this.skinPanel1.Controls.Add(this.skinLabel06);
            this.skinPanel1.Controls.Add(this.skinLabel05);
            this.skinPanel1.Controls.Add(this.skinLabel04);
            this.skinPanel1.Controls.Add(this.skinLabel03);
            this.skinPanel1.Controls.Add(this.skinLabel02);
            this.skinPanel1.Controls.Add(this.skinLabel01);
            this.skinPanel1.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.skinPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.skinPanel1.DownBack = null;
            this.skinPanel1.Location = new System.Drawing.Point(4, 28);
            this.skinPanel1.MouseBack = null;
            this.skinPanel1.Name = "skinPanel1";
            this.skinPanel1.NormlBack = null;
            this.skinPanel1.Size = new System.Drawing.Size(606, 377);
            this.skinPanel1.TabIndex = 0;
            // 
            // btn_cancel
            // 
            this.btn_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_cancel.BackColor = System.Drawing.Color.Transparent;
            this.btn_cancel.BaseColor = System.Drawing.Color.White;
            this.btn_cancel.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btn_cancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_cancel.DownBack = ((System.Drawing.Image)(resources.GetObject("btn_cancel.DownBack")));
            this.btn_cancel.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.btn_cancel.Image = ((System.Drawing.Image)(resources.GetObject("btn_cancel.Image")));
            this.btn_cancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_cancel.ImageSize = new System.Drawing.Size(16, 16);
            this.btn_cancel.Location = new System.Drawing.Point(541, 344);
            this.btn_cancel.Margin = new System.Windows.Forms.Padding(0);
            this.btn_cancel.MouseBack = ((System.Drawing.Image)(resources.GetObject("btn_cancel.MouseBack")));
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.NormlBack = ((System.Drawing.Image)(resources.GetObject("btn_cancel.NormlBack")));
            this.btn_cancel.Radius = 4;
            this.btn_cancel.Size = new System.Drawing.Size(56, 25);
            this.btn_cancel.TabIndex = 39;
            this.btn_cancel.Text = "取消";
            this.btn_cancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_cancel.UseVisualStyleBackColor = false;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // btn_restore_default
            // 
            this.btn_restore_default.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_restore_default.BackColor = System.Drawing.Color.Transparent;
            this.btn_restore_default.BaseColor = System.Drawing.Color.White;
            this.btn_restore_default.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btn_restore_default.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_restore_default.DownBack = ((System.Drawing.Image)(resources.GetObject("btn_restore_default.DownBack")));
            this.btn_restore_default.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.btn_restore_default.Image = ((System.Drawing.Image)(resources.GetObject("btn_restore_default.Image")));
            this.btn_restore_default.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_restore_default.ImageSize = new System.Drawing.Size(16, 16);
            this.btn_restore_default.Location = new System.Drawing.Point(452, 344);
            this.btn_restore_default.Margin = new System.Windows.Forms.Padding(0);
            this.btn_restore_default.MouseBack = ((System.Drawing.Image)(resources.GetObject("btn_restore_default.MouseBack")));
            this.btn_restore_default.Name = "btn_restore_default";
            this.btn_restore_default.NormlBack = ((System.Drawing.Image)(resources.GetObject("btn_restore_default.NormlBack")));
            this.btn_restore_default.Radius = 4;
            this.btn_restore_default.Size = new System.Drawing.Size(80, 25);
            this.btn_restore_default.TabIndex = 38;
            this.btn_restore_default.Text = "恢复默认";
            this.btn_restore_default.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_restore_default.UseVisualStyleBackColor = false;
            this.btn_restore_default.Click += new System.EventHandler(this.btn_restore_default_Click);
            // 
            // btn_shrink_msg_bottom
            // 
            this.btn_shrink_msg_bottom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_shrink_msg_bottom.BackColor = System.Drawing.Color.Transparent;
            this.btn_shrink_msg_bottom.BaseColor = System.Drawing.Color.White;
            this.btn_shrink_msg_bottom.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btn_shrink_msg_bottom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btn_shrink_msg_bottom.DownBack = ((System.Drawing.Image)(resources.GetObject("btn_shrink_msg_bottom.DownBack")));
            this.btn_shrink_msg_bottom.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.btn_shrink_msg_bottom.Image = ((System.Drawing.Image)(resources.GetObject("btn_shrink_msg_bottom.Image")));
            this.btn_shrink_msg_bottom.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_shrink_msg_bottom.ImageSize = new System.Drawing.Size(16, 16);
            this.btn_shrink_msg_bottom.Location = new System.Drawing.Point(359, 344);
            this.btn_shrink_msg_bottom.Margin = new System.Windows.Forms.Padding(0);
            this.btn_shrink_msg_bottom.MouseBack = ((System.Drawing.Image)(resources.GetObject("btn_shrink_msg_bottom.MouseBack")));
            this.btn_shrink_msg_bottom.Name = "btn_shrink_msg_bottom";
            this.btn_shrink_msg_bottom.NormlBack = ((System.Drawing.Image)(resources.GetObject("btn_shrink_msg_bottom.NormlBack")));
            this.btn_shrink_msg_bottom.Radius = 4;
            this.btn_shrink_msg_bottom.Size = new System.Drawing.Size(84, 25);
            this.btn_shrink_msg_bottom.TabIndex = 37;
            this.btn_shrink_msg_bottom.Text = "自定义...";
            this.btn_shrink_msg_bottom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_shrink_msg_bottom.UseVisualStyleBackColor = false;
            this.btn_shrink_msg_bottom.Click += new System.EventHandler(this.btn_shrink_msg_bottom_Click);
            // 
            // skinback18
            // 
            this.skinback18.BackColor = System.Drawing.Color.Transparent;
            this.skinback18.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinback18.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinback18.Location = new System.Drawing.Point(574, 303);
            this.skinback18.Name = "skinback18";
            this.skinback18.Size = new System.Drawing.Size(32, 32);
            this.skinback18.TabIndex = 36;
            this.skinback18.Click += new System.EventHandler(this.clicksun_Click);
            this.skinback18.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinback18.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinback17
            // 
            this.skinback17.BackColor = System.Drawing.Color.Transparent;
            this.skinback17.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinback17.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinback17.Location = new System.Drawing.Point(540, 303);
            this.skinback17.Name = "skinback17";
            this.skinback17.Size = new System.Drawing.Size(32, 32);
            this.skinback17.TabIndex = 35;
            this.skinback17.Click += new System.EventHandler(this.clicksun_Click);
            this.skinback17.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinback17.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinback16
            // 
            this.skinback16.BackColor = System.Drawing.Color.Transparent;
            this.skinback16.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinback16.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinback16.Location = new System.Drawing.Point(507, 303);
            this.skinback16.Name = "skinback16";
            this.skinback16.Size = new System.Drawing.Size(32, 32);
            this.skinback16.TabIndex = 34;
            this.skinback16.Click += new System.EventHandler(this.clicksun_Click);
            this.skinback16.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinback16.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinback15
            // 
            this.skinback15.BackColor = System.Drawing.Color.Transparent;
            this.skinback15.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinback15.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinback15.Location = new System.Drawing.Point(474, 303);
            this.skinback15.Name = "skinback15";
            this.skinback15.Size = new System.Drawing.Size(32, 32);
            this.skinback15.TabIndex = 33;
            this.skinback15.Click += new System.EventHandler(this.clicksun_Click);
            this.skinback15.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinback15.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinback14
            // 
            this.skinback14.BackColor = System.Drawing.Color.Transparent;
            this.skinback14.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinback14.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinback14.Location = new System.Drawing.Point(441, 303);
            this.skinback14.Name = "skinback14";
            this.skinback14.Size = new System.Drawing.Size(32, 32);
            this.skinback14.TabIndex = 32;
            this.skinback14.Click += new System.EventHandler(this.clicksun_Click);
            this.skinback14.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinback14.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinback13
            // 
            this.skinback13.BackColor = System.Drawing.Color.Transparent;
            this.skinback13.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinback13.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinback13.Location = new System.Drawing.Point(408, 303);
            this.skinback13.Name = "skinback13";
            this.skinback13.Size = new System.Drawing.Size(32, 32);
            this.skinback13.TabIndex = 31;
            this.skinback13.Click += new System.EventHandler(this.clicksun_Click);
            this.skinback13.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinback13.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinback12
            // 
            this.skinback12.BackColor = System.Drawing.Color.Transparent;
            this.skinback12.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinback12.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinback12.Location = new System.Drawing.Point(375, 303);
            this.skinback12.Name = "skinback12";
            this.skinback12.Size = new System.Drawing.Size(32, 32);
            this.skinback12.TabIndex = 30;
            this.skinback12.Click += new System.EventHandler(this.clicksun_Click);
            this.skinback12.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinback12.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinback11
            // 
            this.skinback11.BackColor = System.Drawing.Color.Transparent;
            this.skinback11.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinback11.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinback11.Location = new System.Drawing.Point(342, 303);
            this.skinback11.Name = "skinback11";
            this.skinback11.Size = new System.Drawing.Size(32, 32);
            this.skinback11.TabIndex = 29;
            this.skinback11.Click += new System.EventHandler(this.clicksun_Click);
            this.skinback11.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinback11.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinback10
            // 
            this.skinback10.BackColor = System.Drawing.Color.Transparent;
            this.skinback10.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinback10.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinback10.Location = new System.Drawing.Point(309, 303);
            this.skinback10.Name = "skinback10";
            this.skinback10.Size = new System.Drawing.Size(32, 32);
            this.skinback10.TabIndex = 28;
            this.skinback10.Click += new System.EventHandler(this.clicksun_Click);
            this.skinback10.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinback10.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinback09
            // 
            this.skinback09.BackColor = System.Drawing.Color.Transparent;
            this.skinback09.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinback09.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinback09.Location = new System.Drawing.Point(276, 303);
            this.skinback09.Name = "skinback09";
            this.skinback09.Size = new System.Drawing.Size(32, 32);
            this.skinback09.TabIndex = 27;
            this.skinback09.Click += new System.EventHandler(this.clicksun_Click);
            this.skinback09.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinback09.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinback08
            // 
            this.skinback08.BackColor = System.Drawing.Color.Transparent;
            this.skinback08.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinback08.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinback08.Location = new System.Drawing.Point(243, 303);
            this.skinback08.Name = "skinback08";
            this.skinback08.Size = new System.Drawing.Size(32, 32);
            this.skinback08.TabIndex = 26;
            this.skinback08.Click += new System.EventHandler(this.clicksun_Click);
            this.skinback08.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinback08.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinback07
            // 
            this.skinback07.BackColor = System.Drawing.Color.Transparent;
            this.skinback07.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinback07.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinback07.Location = new System.Drawing.Point(210, 303);
            this.skinback07.Name = "skinback07";
            this.skinback07.Size = new System.Drawing.Size(32, 32);
            this.skinback07.TabIndex = 25;
            this.skinback07.Click += new System.EventHandler(this.clicksun_Click);
            this.skinback07.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinback07.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinback06
            // 
            this.skinback06.BackColor = System.Drawing.Color.Transparent;
            this.skinback06.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinback06.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinback06.Location = new System.Drawing.Point(177, 303);
            this.skinback06.Name = "skinback06";
            this.skinback06.Size = new System.Drawing.Size(32, 32);
            this.skinback06.TabIndex = 24;
            this.skinback06.Click += new System.EventHandler(this.clicksun_Click);
            this.skinback06.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinback06.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinback05
            // 
            this.skinback05.BackColor = System.Drawing.Color.Transparent;
            this.skinback05.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinback05.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinback05.Location = new System.Drawing.Point(144, 303);
            this.skinback05.Name = "skinback05";
            this.skinback05.Size = new System.Drawing.Size(32, 32);
            this.skinback05.TabIndex = 23;
            this.skinback05.Click += new System.EventHandler(this.clicksun_Click);
            this.skinback05.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinback05.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinback04
            // 
            this.skinback04.BackColor = System.Drawing.Color.Transparent;
            this.skinback04.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinback04.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinback04.Location = new System.Drawing.Point(111, 303);
            this.skinback04.Name = "skinback04";
            this.skinback04.Size = new System.Drawing.Size(32, 32);
            this.skinback04.TabIndex = 22;
            this.skinback04.Click += new System.EventHandler(this.clicksun_Click);
            this.skinback04.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinback04.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinback03
            // 
            this.skinback03.BackColor = System.Drawing.Color.Transparent;
            this.skinback03.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinback03.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinback03.Location = new System.Drawing.Point(78, 303);
            this.skinback03.Name = "skinback03";
            this.skinback03.Size = new System.Drawing.Size(32, 32);
            this.skinback03.TabIndex = 21;
            this.skinback03.Click += new System.EventHandler(this.clicksun_Click);
            this.skinback03.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinback03.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinback02
            // 
            this.skinback02.BackColor = System.Drawing.Color.Transparent;
            this.skinback02.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinback02.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinback02.Location = new System.Drawing.Point(45, 303);
            this.skinback02.Name = "skinback02";
            this.skinback02.Size = new System.Drawing.Size(32, 32);
            this.skinback02.TabIndex = 20;
            this.skinback02.Click += new System.EventHandler(this.clicksun_Click);
            this.skinback02.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinback02.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinback01
            // 
            this.skinback01.BackColor = System.Drawing.Color.Transparent;
            this.skinback01.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinback01.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinback01.Location = new System.Drawing.Point(0, 303);
            this.skinback01.Name = "skinback01";
            this.skinback01.Size = new System.Drawing.Size(44, 32);
            this.skinback01.TabIndex = 19;
            this.skinback01.Click += new System.EventHandler(this.clicksun_Click);
            this.skinback01.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinback01.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinLabel18
            // 
            this.skinLabel18.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel18.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinLabel18.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel18.Location = new System.Drawing.Point(505, 202);
            this.skinLabel18.Name = "skinLabel18";
            this.skinLabel18.Size = new System.Drawing.Size(100, 100);
            this.skinLabel18.TabIndex = 18;
            this.skinLabel18.Click += new System.EventHandler(this.clicksun_Click);
            this.skinLabel18.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinLabel18.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinLabel17
            // 
            this.skinLabel17.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel17.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinLabel17.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel17.Location = new System.Drawing.Point(404, 202);
            this.skinLabel17.Name = "skinLabel17";
            this.skinLabel17.Size = new System.Drawing.Size(100, 100);
            this.skinLabel17.TabIndex = 17;
            this.skinLabel17.Click += new System.EventHandler(this.clicksun_Click);
            this.skinLabel17.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinLabel17.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinLabel16
            // 
            this.skinLabel16.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel16.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinLabel16.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel16.Location = new System.Drawing.Point(303, 202);
            this.skinLabel16.Name = "skinLabel16";
            this.skinLabel16.Size = new System.Drawing.Size(100, 100);
            this.skinLabel16.TabIndex = 16;
            this.skinLabel16.Click += new System.EventHandler(this.clicksun_Click);
            this.skinLabel16.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinLabel16.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinLabel15
            // 
            this.skinLabel15.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel15.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinLabel15.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel15.Location = new System.Drawing.Point(202, 202);
            this.skinLabel15.Name = "skinLabel15";
            this.skinLabel15.Size = new System.Drawing.Size(100, 100);
            this.skinLabel15.TabIndex = 15;
            this.skinLabel15.Click += new System.EventHandler(this.clicksun_Click);
            this.skinLabel15.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinLabel15.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinLabel14
            // 
            this.skinLabel14.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel14.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinLabel14.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel14.Location = new System.Drawing.Point(101, 202);
            this.skinLabel14.Name = "skinLabel14";
            this.skinLabel14.Size = new System.Drawing.Size(100, 100);
            this.skinLabel14.TabIndex = 14;
            this.skinLabel14.Click += new System.EventHandler(this.clicksun_Click);
            this.skinLabel14.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinLabel14.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinLabel13
            // 
            this.skinLabel13.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel13.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinLabel13.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel13.Location = new System.Drawing.Point(0, 202);
            this.skinLabel13.Name = "skinLabel13";
            this.skinLabel13.Size = new System.Drawing.Size(100, 100);
            this.skinLabel13.TabIndex = 13;
            this.skinLabel13.Click += new System.EventHandler(this.clicksun_Click);
            this.skinLabel13.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinLabel13.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinLabel12
            // 
            this.skinLabel12.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel12.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinLabel12.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel12.Location = new System.Drawing.Point(505, 101);
            this.skinLabel12.Name = "skinLabel12";
            this.skinLabel12.Size = new System.Drawing.Size(100, 100);
            this.skinLabel12.TabIndex = 12;
            this.skinLabel12.Click += new System.EventHandler(this.clicksun_Click);
            this.skinLabel12.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinLabel12.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinLabel11
            // 
            this.skinLabel11.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel11.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinLabel11.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel11.Location = new System.Drawing.Point(404, 101);
            this.skinLabel11.Name = "skinLabel11";
            this.skinLabel11.Size = new System.Drawing.Size(100, 100);
            this.skinLabel11.TabIndex = 11;
            this.skinLabel11.Click += new System.EventHandler(this.clicksun_Click);
            this.skinLabel11.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinLabel11.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinLabel10
            // 
            this.skinLabel10.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel10.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinLabel10.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel10.Location = new System.Drawing.Point(303, 101);
            this.skinLabel10.Name = "skinLabel10";
            this.skinLabel10.Size = new System.Drawing.Size(100, 100);
            this.skinLabel10.TabIndex = 10;
            this.skinLabel10.Click += new System.EventHandler(this.clicksun_Click);
            this.skinLabel10.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinLabel10.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinLabel09
            // 
            this.skinLabel09.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel09.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinLabel09.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel09.Location = new System.Drawing.Point(202, 101);
            this.skinLabel09.Name = "skinLabel09";
            this.skinLabel09.Size = new System.Drawing.Size(100, 100);
            this.skinLabel09.TabIndex = 9;
            this.skinLabel09.Click += new System.EventHandler(this.clicksun_Click);
            this.skinLabel09.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinLabel09.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinLabel08
            // 
            this.skinLabel08.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel08.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinLabel08.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel08.Location = new System.Drawing.Point(101, 101);
            this.skinLabel08.Name = "skinLabel08";
            this.skinLabel08.Size = new System.Drawing.Size(100, 100);
            this.skinLabel08.TabIndex = 8;
            this.skinLabel08.Click += new System.EventHandler(this.clicksun_Click);
            this.skinLabel08.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinLabel08.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinLabel07
            // 
            this.skinLabel07.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel07.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinLabel07.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel07.Location = new System.Drawing.Point(0, 101);
            this.skinLabel07.Name = "skinLabel07";
            this.skinLabel07.Size = new System.Drawing.Size(100, 100);
            this.skinLabel07.TabIndex = 7;
            this.skinLabel07.Click += new System.EventHandler(this.clicksun_Click);
            this.skinLabel07.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinLabel07.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinLabel06
            // 
            this.skinLabel06.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel06.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinLabel06.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel06.Location = new System.Drawing.Point(505, 0);
            this.skinLabel06.Name = "skinLabel06";
            this.skinLabel06.Size = new System.Drawing.Size(100, 100);
            this.skinLabel06.TabIndex = 6;
            this.skinLabel06.Click += new System.EventHandler(this.clicksun_Click);
            this.skinLabel06.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinLabel06.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinLabel05
            // 
            this.skinLabel05.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel05.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinLabel05.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel05.Location = new System.Drawing.Point(404, 0);
            this.skinLabel05.Name = "skinLabel05";
            this.skinLabel05.Size = new System.Drawing.Size(100, 100);
            this.skinLabel05.TabIndex = 5;
            this.skinLabel05.Click += new System.EventHandler(this.clicksun_Click);
            this.skinLabel05.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinLabel05.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinLabel04
            // 
            this.skinLabel04.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel04.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinLabel04.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel04.Location = new System.Drawing.Point(303, 0);
            this.skinLabel04.Name = "skinLabel04";
            this.skinLabel04.Size = new System.Drawing.Size(100, 100);
            this.skinLabel04.TabIndex = 4;
            this.skinLabel04.Click += new System.EventHandler(this.clicksun_Click);
            this.skinLabel04.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinLabel04.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinLabel03
            // 
            this.skinLabel03.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel03.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinLabel03.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel03.Location = new System.Drawing.Point(202, 0);
            this.skinLabel03.Name = "skinLabel03";
            this.skinLabel03.Size = new System.Drawing.Size(100, 100);
            this.skinLabel03.TabIndex = 3;
            this.skinLabel03.Click += new System.EventHandler(this.clicksun_Click);
            this.skinLabel03.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinLabel03.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinLabel02
            // 
            this.skinLabel02.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel02.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinLabel02.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel02.Location = new System.Drawing.Point(101, 0);
            this.skinLabel02.Name = "skinLabel02";
            this.skinLabel02.Size = new System.Drawing.Size(100, 100);
            this.skinLabel02.TabIndex = 2;
            this.skinLabel02.Click += new System.EventHandler(this.clicksun_Click);
            this.skinLabel02.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinLabel02.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // skinLabel01
            // 
            this.skinLabel01.BackColor = System.Drawing.Color.Transparent;
            this.skinLabel01.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skinLabel01.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.skinLabel01.Location = new System.Drawing.Point(0, 0);
            this.skinLabel01.Name = "skinLabel01";
            this.skinLabel01.Size = new System.Drawing.Size(100, 100);
            this.skinLabel01.TabIndex = 1;
            this.skinLabel01.Click += new System.EventHandler(this.clicksun_Click);
            this.skinLabel01.MouseEnter += new System.EventHandler(this.cs_MouseEnter);
            this.skinLabel01.MouseLeave += new System.EventHandler(this.cs_MouseLeave);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // FormSkin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_cancel;
            this.ClientSize = new System.Drawing.Size(614, 409);
            this.Controls.Add(this.skinPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FormSkin";
            this.Text = "更改外观";
            this.skinPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
