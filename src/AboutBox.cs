/*
 * Shows a small fixed-size dialog with the product name from Application.ProductName, a one-line
 * description and an OK button that only closes the dialog.
 */
using System;
using System.Windows.Forms;

namespace SYBELOR
{
    /*
     *  描 述：关于本程序
     */
    public class AboutBox : BaseForm
    {
        private System.Windows.Forms.Label label_product;
        private System.Windows.Forms.Label label_info;
        private System.Windows.Forms.Button btn_ok;

        public AboutBox()
        {
            InitializeComponent();
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label_product = new System.Windows.Forms.Label();
            this.label_info = new System.Windows.Forms.Label();
            this.btn_ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_product
            // 
            this.label_product.BackColor = System.Drawing.Color.Transparent;
            this.label_product.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.label_product.Location = new System.Drawing.Point(20, 40);
            this.label_product.Name = "label_product";
            this.label_product.Size = new System.Drawing.Size(300, 24);
            this.label_product.Text = Application.ProductName;
            // 
            // label_info
            // 
            this.label_info.BackColor = System.Drawing.Color.Transparent;
            this.label_info.Location = new System.Drawing.Point(20, 75);
            this.label_info.Name = "label_info";
            this.label_info.Size = new System.Drawing.Size(300, 40);
            this.label_info.Text = "单位内部即时通讯与办公客户端：局域网消息、文件传送、群会议和办公网页。";
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(240, 140);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(80, 26);
            this.btn_ok.TabIndex = 0;
            this.btn_ok.Text = "确定";
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // AboutBox
            // 
            this.ClientSize = new System.Drawing.Size(340, 180);
            this.Controls.Add(this.label_product);
            this.Controls.Add(this.label_info);
            this.Controls.Add(this.btn_ok);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "关于SYBELOR";
            this.ResumeLayout(false);
        }
    }
}
