/*
 * Modal text prompt. ShowInputBox builds a private instance, sets its title and prompt, and
 * returns the typed text on OK or Enter, otherwise an empty string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Input
{
    /// <summary>
    /// 输入框：ShowInputBox(标题, 提示信息) 返回输入的文字，取消时返回 ""
    /// </summary>
    public class InputBox : Form
    {
        private Label lblInfo;
        private TextBox txtInput;
        private Button btnOK;
        private Button btnCancel;

        private InputBox()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.txtInput = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(12, 9);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(300, 60);
            this.lblInfo.TabIndex = 0;
            // 
            // txtInput
            // 
            this.txtInput.Location = new System.Drawing.Point(12, 75);
            this.txtInput.Name = "txtInput";
            this.txtInput.Size = new System.Drawing.Size(300, 21);
            this.txtInput.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(156, 106);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(237, 106);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            // 
            // InputBox
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(324, 141);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.txtInput);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 显示输入框
        /// </summary>
        /// <param name="title">窗口标题</param>
        /// <param name="keyInfo">提示信息</param>
        /// <returns>输入的文字，取消时为 ""</returns>
        public static string ShowInputBox(string title, string keyInfo)
        {
            using (InputBox box = new InputBox())
            {
                box.Text = title;
                box.lblInfo.Text = keyInfo;
                // The text is read before the using block disposes the form; an empty entry and a
                // cancel both yield "".
                if (box.ShowDialog() == DialogResult.OK) return box.txtInput.Text;
                return "";
            }
        }
    }
}
