/*
 * Starts the program. It clears the Data auto-login fields and may fill the user name and password
 * from the first command-line argument. A named mutex then lets only one process show FrmLogin,
 * and FormMain runs only when that dialog returns OK. A second instance warns and exits with code
 * 1.
 */
using System;
using System.Windows.Forms;

namespace SYBELOR
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Data.auto_login_username = "";
            Data.auto_login_password = "";
            Data.auto_login_password_encode = "";
            Data.no_password_go_remote_desk = 0;
            if (args.Length > 0)
            {
                if (args[0].IndexOf("@#@") > -1)
                {
                    // Since the argument contains "@#@", Split yields at least two parts, so
                    // args_list[1] exists; "a@#@b@#@c" gives user "a" and password "b".
                    string[] args_list = args[0].Split(new string[]{"@#@" }, StringSplitOptions.None);
                    Data.auto_login_username = args_list[0];
                    Data.auto_login_password = args_list[1];
                }
            }
            
            bool runone;

            // runone is true only when this call created the mutex, and only then does this thread
            // own it.
            System.Threading.Mutex mutex = new System.Threading.Mutex(true, Application.ProductName, out runone);

            try
            {
                if (runone)
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    FrmLogin loginfrm = new FrmLogin();

                    DialogResult dr = loginfrm.ShowDialog();
                    if (dr == DialogResult.OK)
                    {
                        try
                        {
                            //启动 应用程序 的主 消息循环。
                            Application.Run(new FormMain());
                        }
                        catch (Exception ex)
                        {
                            //发生错误
                            MessageBox.Show("加载错误：" + ex.Message, " 系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    // The owning thread releases the mutex after the message loop or declined
                    // login ends.
                    mutex.ReleaseMutex();
                }
                else
                {
                    MessageBox.Show("本程序已打开，禁止重复打开本程序！", "重复打开", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    System.Threading.Thread.Sleep(1000);
                    Environment.Exit(1);
                }
            }
            finally
            {
                // Dispose closes only this process's handle to the mutex.
                if(mutex!=null) mutex.Dispose();
            }
        }
    }
}
