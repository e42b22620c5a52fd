/*
 * Lets the user pick an image, resizes it to a 100-pixel square preview and posts it as JPEG to
 * the server's file-receiving page. Picking an image enables upload. Upload saves the preview to a
 * temp file, sends it in a hand-built multipart body, and judges success by whether the first
 * response line contains Success.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Windows.Forms;

namespace SYBELOR
{
    /*
     *  描 述：更换头像。Tag 为空时上传为本人头像（/Files/user_pic/用户名.jpg），
     *        Tag 为群会议ID时上传为该群图标（/Files/user_pic/群ID_meet.jpg）。
     *        上传成功返回 OK，上传失败返回 Retry，直接关闭返回 Cancel。
     */
    public class FormHeadPictrue : BaseForm
    {
        private System.Windows.Forms.PictureBox pictureBox_head;
        private System.Windows.Forms.Button btn_select;
        private System.Windows.Forms.Button btn_upload;
        private System.Windows.Forms.Label label_tips;
        //头像图片边长
        private const int head_size = 100;

        public FormHeadPictrue()
        {
            InitializeComponent();
        }

        private void btn_select_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "图片文件|*.jpg;*.jpeg;*.png;*.bmp;*.gif";
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            try
            {
                // The source is disposed at once so the picked file is not kept locked; the
                // resized Bitmap is a separate image.
                using (Image source = Image.FromFile(dlg.FileName))
                {
                    pictureBox_head.Image = new Bitmap(source, new Size(head_size, head_size));
                }
                // Upload is enabled only after a preview exists, because btn_upload_Click saves
                // pictureBox_head.Image directly.
                btn_upload.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("无法读取该图片：" + ex.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_upload_Click(object sender, EventArgs e)
        {
            string meeting_id = (this.Tag == null) ? "" : this.Tag.ToString();
            // Example: with no Tag and user name U the file is U.jpg; with Tag 12 it is
            // 12_meet.jpg.
            string save_name = (meeting_id == "") ? Data.UserName + ".jpg" : meeting_id + "_meet.jpg";
            string temp_file = Path.GetTempFileName();
            string last = "";
            try
            {
                pictureBox_head.Image.Save(temp_file, ImageFormat.Jpeg);
                byte[] file_bytes = File.ReadAllBytes(temp_file);
                //与聊天窗口上传文件相同的表单格式
                string boundary = "----------" + DateTime.Now.Ticks.ToString("x");
                // The trailer starts with CRLF to end the file bytes, then repeats the boundary.
                byte[] boundarybytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
                // The filename field packs the encoded server path with pipe-separated user name,
                // CPU serial, the head marker and the meeting ID, which is empty for a personal
                // picture.
                string header = "--" + boundary + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\""
                    + Data.UrlEncode("\\user_pic\\" + save_name) + "|" + Data.UserName + "|" + Data.CPUSerialNumber + "|head|" + meeting_id + "|||\"\r\n"
                    + "Content-Type: application/octet-stream\r\n\r\n";
                byte[] header_bytes = Encoding.UTF8.GetBytes(header);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://" + Data.MISIP + "/mis/app_callback/receive_file.aspx");
                request.Method = "POST";
                request.ContentType = "multipart/form-data; boundary=" + boundary;
                // The length must equal the three writes below exactly, or the request fails.
                request.ContentLength = header_bytes.Length + file_bytes.Length + boundarybytes.Length;
                using (Stream post = request.GetRequestStream())
                {
                    post.Write(header_bytes, 0, header_bytes.Length);
                    post.Write(file_bytes, 0, file_bytes.Length);
                    post.Write(boundarybytes, 0, boundarybytes.Length);
                }
                using (StreamReader sr = new StreamReader(request.GetResponse().GetResponseStream()))
                {
                    // A missing first line becomes empty so the Success check cannot throw.
                    last = sr.ReadLine() ?? "";
                }
            }
            catch (Exception ex)
            {
                last = ex.Message;
            }
            finally
            {
                // Runs on every path, so the temp JPEG is removed even when the upload fails.
                File.Delete(temp_file);
            }
            if (last.IndexOf("Success") > -1)
            {
                MessageBox.Show("图片上传成功！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("上传失败：" + HttpUtility.UrlDecode(last, Encoding.UTF8), "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Retry lets the caller tell a failed upload from a window closed without
                // uploading.
                this.DialogResult = DialogResult.Retry;
            }
        }

        private void InitializeComponent()
        {
            this.pictureBox_head = new System.Windows.Forms.PictureBox();
            this.btn_select = new System.Windows.Forms.Button();
            this.btn_upload = new System.Windows.Forms.Button();
            this.label_tips = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_head)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox_head
            // 
            this.pictureBox_head.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox_head.Location = new System.Drawing.Point(20, 40);
            this.pictureBox_head.Name = "pictureBox_head";
            this.pictureBox_head.Size = new System.Drawing.Size(102, 102);
            this.pictureBox_head.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // label_tips
            // 
            this.label_tips.BackColor = System.Drawing.Color.Transparent;
            this.label_tips.Location = new System.Drawing.Point(140, 40);
            this.label_tips.Name = "label_tips";
            this.label_tips.Size = new System.Drawing.Size(160, 50);
            this.label_tips.Text = "请选择一张图片，图片将缩放为 100×100 后上传。";
            // 
            // btn_select
            // 
            this.btn_select.Location = new System.Drawing.Point(140, 95);
            this.btn_select.Name = "btn_select";
            this.btn_select.Size = new System.Drawing.Size(75, 26);
            this.btn_select.TabIndex = 0;
            this.btn_select.Text = "选择图片";
            this.btn_select.Click += new System.EventHandler(this.btn_select_Click);
            // 
            // btn_upload
            // 
            this.btn_upload.Enabled = false;
            this.btn_upload.Location = new System.Drawing.Point(225, 95);
            this.btn_upload.Name = "btn_upload";
            this.btn_upload.Size = new System.Drawing.Size(75, 26);
            this.btn_upload.TabIndex = 1;
            this.btn_upload.Text = "上传";
            this.btn_upload.Click += new System.EventHandler(this.btn_upload_Click);
            // 
            // FormHeadPictrue
            // 
            this.ClientSize = new System.Drawing.Size(320, 160);
            this.Controls.Add(this.pictureBox_head);
            this.Controls.Add(this.label_tips);
            this.Controls.Add(this.btn_select);
            this.Controls.Add(this.btn_upload);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormHeadPictrue";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "更换头像";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_head)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
