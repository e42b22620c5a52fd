/*
 * Models one IP Messenger style packet and converts it to and from bytes. Parse reads the command
 * between the fourth and fifth colons and picks UTF-8 or GB2312 from its UTF8OPT bit. It then
 * decodes and splits the header, and the constructor unpacks the file list after the first \0 of a
 * file-attach message. GetBytes writes the same layout back, and SendFileInfo formats one attached
 * file or folder for that list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SYBELOR
{
    /// <summary>
    /// 一个飞鸽协议数据包：版本号:包编号:发送者:主机名:命令字:附加信息（附加信息中可含“:”）
    /// </summary>
    public class IPMSG
    {
        public const int UTF8OPT = 0x00800000;
        public long PackNo;
        public string UserName = "";
        public string HostName = "";
        public int Command;                 //原始命令字（含选项位）
        public IPMsgType IPMsgCommand;      //命令（附带文件的消息为 IPMSG_FILEATTACHOPT）
        public string sMsg = "";            //附加信息（消息内容，文件附件列在 \0 之后）
        public List<SendFileInfo> Files = new List<SendFileInfo>();   //附带的文件（夹）

        public IPMSG(long packNo, string user, string host, int command, string msg)
        {
            PackNo = packNo;
            UserName = user;
            HostName = host;
            Command = command;
            sMsg = msg;
            // A SENDMSG carrying bit 0x00200000 is treated as IPMSG_FILEATTACHOPT; any other
            // command keeps only its low byte, so 0x00800021 becomes 0x21.
            IPMsgCommand = ((command & 0x00200000) != 0 && (command & 0xFF) == (int)IPMsgType.IPMSG_SENDMSG) ? IPMsgType.IPMSG_FILEATTACHOPT : (IPMsgType)(command & 0xFF);
            int pos = msg.IndexOf('\0');
            if (IPMsgCommand != IPMsgType.IPMSG_FILEATTACHOPT || pos < 0)
            {
                return;
            }
            //附件：文件ID:文件名:大小:修改时间:属性:\a ...（数字为十六进制，文件名中的“:”写作“::”）
            foreach (string entry in msg.Substring(pos + 1).Split('\a'))
            {
                string[] f = entry.Replace("::", "\u0001").TrimStart(':', '\0').Split(':');
                // Pieces with fewer than five fields, such as an empty piece after the last \a,
                // are skipped.
                if (f.Length < 5)
                {
                    continue;
                }
                SendFileInfo fi = new SendFileInfo("", packNo, f[0]);
                fi.FileName = f[1].Replace('\u0001', ':');
                // Size and attributes are hex; a malformed field throws FormatException out of the
                // constructor, and Parse does not catch it there.
                fi.Size = Convert.ToInt64(f[2], 16);
                fi.Attr = (IPMsgFileType)(Convert.ToInt32(f[4], 16) & 0xFF);
                Files.Add(fi);
            }
        }

        //解析收到的数据包，格式不对返回 null
        public static IPMSG Parse(byte[] data, int len)
        {
            int[] colon = new int[5];
            int n = 0;
            // Stops at the fifth colon so colons in the message body are not counted; fewer than
            // five means the data is not a packet.
            for (int i = 0; i < len && n < 5; i++)
            {
                if (data[i] == (byte)':')
                {
                    colon[n++] = i;
                }
            }
            if (n < 5)
            {
                return null;
            }
            string cmd = Encoding.ASCII.GetString(data, colon[3] + 1, colon[4] - colon[3] - 1);
            int command;
            try
            {
                // Accepts decimal, as GetBytes writes it, or 0x-prefixed hex.
                command = cmd.StartsWith("0x") ? Convert.ToInt32(cmd.Substring(2), 16) : Convert.ToInt32(cmd);
            }
            catch (FormatException)
            {
                return null;
            }
            // A limit of six parts keeps any colons of the message inside s[5]; a packet number
            // that does not parse leaves PackNo at 0.
            string[] s = GetEncoding(command).GetString(data, 0, len).Split(new char[] { ':' }, 6);
            long packNo;
            long.TryParse(s[1], out packNo);
            return new IPMSG(packNo, s[2], s[3], command, s[5]);
        }

        public static Encoding GetEncoding(int command)
        {
            return (command & UTF8OPT) != 0 ? Encoding.UTF8 : Encoding.GetEncoding("GB2312");
        }

        public byte[] GetBytes()
        {
            return GetEncoding(Command).GetBytes("1:" + PackNo + ":" + UserName + ":" + HostName + ":" + Command + ":" + sMsg);
        }
    }

    /// <summary>
    /// 发送列表中的文件（夹）；收到的附件也以此记录（文件名、大小、包编号、文件ID）
    /// </summary>
    public class SendFileInfo
    {
        public string FilePath;     //本机完整路径（发送方）
        public string FileName;
        public long PackNo;
        public string FileID;
        public long Size;
        public IPMsgFileType Attr = IPMsgFileType.IPMSG_FILE_REGULAR;

        public SendFileInfo(string path, long packNo, string fileID)
        {
            FilePath = path;
            PackNo = packNo;
            FileID = fileID;
            // Trailing slashes are trimmed so a folder path like C:\a\ yields the name a. A
            // received file has an empty path, so its name starts empty and Size stays 0 until the
            // caller sets them.
            FileName = Path.GetFileName(path.TrimEnd('\\', '/'));
            if (Directory.Exists(path))
            {
                Attr = IPMsgFileType.IPMSG_FILE_DIR;
            }
            else if (File.Exists(path))
            {
                Size = new FileInfo(path).Length;
            }
        }

        //附件列表中的一项
        public string Entry()
        {
            // Writes ID, name with colons doubled, hex size, last write time as hex seconds since
            // 1970 UTC and hex attribute, each followed by a colon; a Size of 31 is written 1f.
            return FileID + ":" + FileName.Replace(":", "::") + ":" + Size.ToString("x") + ":"
                + ((long)(File.GetLastWriteTimeUtc(FilePath) - new DateTime(1970, 1, 1)).TotalSeconds).ToString("x") + ":" + ((int)Attr).ToString("x") + ":";
        }
    }
}
