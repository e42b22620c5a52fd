/*
 * Holds one LAN user's display name, host-name field and IP, which QXinRunner matches by IP when
 * users enter, change or leave. The UI subclass adds the user's chat window and a list for
 * messages that arrive before it opens. A received message reaches an open window only, while a
 * received file first opens a window, or replaces a disposed one, through the current runner.
 */
using System;
using System.Collections.Generic;

namespace SYBELOR
{
    /// <summary>
    /// 局域网在线用户。本程序的客户端 PCName 为“IP|提示音文件|用户名|部门”，飞鸽传书客户端为主机名
    /// </summary>
    public class QXinUser
    {
        public string Name;
        public string PCName;
        public string IPAddress;

        public QXinUser(string name, string pcname, string ip)
        {
            Name = name;
            PCName = pcname;
            IPAddress = ip;
        }
    }

    /// <summary>
    /// 用户列表（树）中的用户，带对话窗口和窗口未打开时收到的消息
    /// </summary>
    public class QXinUserUI : QXinUser
    {
        public FormCommunicate FormCommun;
        public List<string> InitMsgs = new List<string>();

        public QXinUserUI(string name, string pcname, string ip) : base(name, pcname, ip)
        {
        }

        //功能：把收到的消息（或文件）交给已打开的对话窗口
        public void CallShowRecvEvent(IPMSG MsgPack)
        {
            if (FormCommun != null)
            {
                FormCommun.ShowMsg(this, MsgPack);
            }
        }

        //功能：对话窗口未打开时收到文件，打开对话窗口并列出文件
        public void CallShowRecvFileEvent(IPMSG MsgPack)
        {
            if (FormCommun == null || FormCommun.IsDisposed)
            {
                FormCommun = new FormCommunicate(QXinRunner.Runner, this);
            }
            FormCommun.Show();
            FormCommun.ShowMsg(this, MsgPack);
        }
    }
}
