/*
 * Downloads one URL in the background to a file the user picks and shows its progress. Shown asks
 * for the path and starts the WebClient, the progress and completion events update the labels, and
 * client stays non-null only while a download runs, which decides what the single button does.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace SYBELOR
{
    /*
     *  描 述：把 Data.WebDownlaodURL 指向的文件下载到用户选择的位置，显示下载进度
     */
    public class FormWebDownload : BaseForm
    {
        private System.Windows.Forms.Label label_file;
        private System.Windows.Forms.ProgressBar progressBar_download;
        private System.Windows.Forms.Label label_state;
        private System.Windows.Forms.Button btn_close;
        private WebClient client = null;
        private string save_path = "";

        public FormWebDownload()
        {
            InitializeComponent();
        }

        private void FormWebDownload_Shown(object sender, EventArgs e)
        {
            string url = Data.WebDownlaodURL;
            label_file.Text = "下载：" + url;
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = "文件保存到";
            // The default name is the last path segment without its query, unescaped:
            // ".../a%20b.doc?x=1" gives "a b.doc".
            dlg.FileName = Uri.UnescapeDataString(url.Substring(url.LastIndexOf('/') + 1).Split('?')[0]);
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                this.Close();
                return;
            }
            save_path = dlg.FileName;
            client = new WebClient();
            client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
            client.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);
            client.DownloadFileAsync(new Uri(url), save_path);
        }

        private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            progressBar_download.Value = e.ProgressPercentage;
            // Integer division by 1024, so 1536 bytes shows as 1KB; the total is added only when
            // the reported length is positive.
            label_state.Text = "已下载：" + (e.BytesReceived / 1024).ToString() + "KB" + (e.TotalBytesToReceive > 0 ? " / " + (e.TotalBytesToReceive / 1024).ToString() + "KB" : "");
        }

        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                label_state.Text = "下载已取消。";
            }
            else if (e.Error != null)
            {
                label_state.Text = "下载失败：" + e.Error.Message;
            }
            else
            {
                progressBar_download.Value = 100;
                label_state.Text = "下载完成：" + save_path;
            }
            btn_close.Text = "关闭";
            // Setting client to null here switches the button from cancel to close for the next
            // click.
            client.Dispose();
            client = null;
        }

        //下载中为取消，完成后为关闭
        private void btn_close_Click(object sender, EventArgs e)
        {
            if (client != null)
            {
                // Cancelling does not close the form at once; the completion event then reports
                // the cancel, and a later click closes the form.
                client.CancelAsync();
                return;
            }
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label_file = new System.Windows.Forms.Label();
            this.progressBar_download = new System.Windows.Forms.ProgressBar();
            this.label_state = new System.Windows.Forms.Label();
            this.btn_close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_file
            // 
            this.label_file.AutoEllipsis = true;
            this.label_file.BackColor = System.Drawing.Color.Transparent;
            this.label_file.Location = new System.Drawing.Point(15, 35);
            this.label_file.Name = "label_file";
            this.label_file.Size = new System.Drawing.Size(370, 20);
            // 
            // progressBar_download
            // 
            this.progressBar_download.Location = new System.Drawing.Point(15, 60);
            this.progressBar_download.Name = "progressBar_download";
            this.progressBar_download.Size = new System.Drawing.Size(370, 18);
            // 
            // label_state
            // 
            this.label_state.AutoEllipsis = true;
            this.label_state.BackColor = System.Drawing.Color.Transparent;
            this.label_state.Location = new System.Drawing.Point(15, 85);
            this.label_state.Name = "label_state";
            this.label_state.Size = new System.Drawing.Size(370, 20);
            this.label_state.Text = "正在连接…";
            // 
            // btn_close
            // 
            this.btn_close.Location = new System.Drawing.Point(305, 110);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(80, 26);
            this.btn_close.TabIndex = 0;
            this.btn_close.Text = "取消";
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // FormWebDownload
            // 
            this.ClientSize = new System.Drawing.Size(400, 145);
            this.Controls.Add(this.label_file);
            this.Controls.Add(this.progressBar_download);
            this.Controls.Add(this.label_state);
            this.Controls.Add(this.btn_close);
            this.MaximizeBox = false;
            this.Name = "FormWebDownload";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "文件下载";
            this.Shown += new System.EventHandler(this.FormWebDownload_Shown);
            this.ResumeLayout(false);
        }
    }
}
