using System;
using System.Collections.Generic;

namespace SYBELOR
{
    /// <summary>
    /// IPFrom is passed as a string, so handlers compare senders as text.
    /// </summary>
    public delegate void RecvCallBack(string IPFrom, IPMSG MsgPack);
    public delegate void UpdateListCallBack(List<QXinUser> Users);

    /// <summary>
    /// Members carry explicit values, so reordering them is harmless, but editing a value changes
    /// the code itself. Most replies are their request plus one, e.g. IPMSG_GETLIST 0x12 and
    /// IPMSG_ANSLIST 0x13. IPMSG_ANSENTRY 0x03 answers IPMSG_BR_ENTRY 0x01. IPMSG_FILEATTACHOPT
    /// 0x00200100 uses bits above the low byte that holds every other code. IPMSG_CANCELFILE 0x06
    /// is listed last, out of numeric order. The enum is not [Flags], so a combined value prints as
    /// a plain number.
    /// </summary>
    public enum IPMsgType
    {
        /// <summary>
        /// 无操作
        /// </summary>
        IPMSG_NOOPERATION = 0x00000000,
        /// <summary>
        /// 广播报告，启动
        /// </summary>
        IPMSG_BR_ENTRY = 0x00000001,
        /// <summary>
        /// 广播报告，退出
        /// </summary>
        IPMSG_BR_EXIT = 0x00000002,
        /// <summary>
        /// 报告回复,启动(IPMSG_BR_ENTRY回复)
        /// </summary>
        IPMSG_ANSENTRY = 0x00000003,       
        /// <summary>
        /// 广播报告，离开
        /// </summary>
        IPMSG_BR_ABSENCE = 0x00000004,
        /// <summary>
        /// 获取在线列表1
        /// </summary>
        IPMSG_BR_ISGETLIST = 0x00000010,
        /// <summary>
        /// 获取在线列表(IPMSG_BR_ISGETLIST回复)
        /// </summary>
        IPMSG_OKGETLIST = 0x00000011,
        /// <summary>
        /// 获取在线列表3
        /// </summary>
        IPMSG_GETLIST = 0x00000012,
        /// <summary>
        /// 获取在线列表(IPMSG_GETLIST回复)
        /// </summary>
        IPMSG_ANSLIST = 0x00000013,       
        /// <summary>
        /// 发送消息
        /// </summary>
        IPMSG_SENDMSG = 0x00000020,
        /// <summary>
        /// 消息接收确认（内部）
        /// </summary>
        IPMSG_RECVMSG = 0x00000021,
        /// <summary>
        /// 消息阅读确认（已打开）
        /// </summary>
        IPMSG_READMSG = 0x00000030,
        /// <summary>
        /// 消息阅读确认（已杀掉）
        /// </summary>
        IPMSG_DELMSG = 0x00000031,
        /// <summary>
        /// 消息阅读确认回复
        /// </summary>
        IPMSG_ANSREADMSG = 0x00000032,
        /// <summary>
        /// 获取用户信息
        /// </summary>
        IPMSG_GETINFO = 0x00000040,
        /// <summary>
        /// 发送用户信息
        /// </summary>
        IPMSG_SENDINFO = 0x00000041,
        /// <summary>
        /// 获取某用户不在线留言
        /// </summary>
        IPMSG_GETABSENCEINFO = 0x00000050,
        /// <summary>
        /// 回复获取某用户不在线留言
        /// </summary>
        IPMSG_SENDABSENCEINFO = 0x00000051,
        /// <summary>
        /// 获取文件数据
        /// </summary>
        IPMSG_GETFILEDATA = 0x00000060,
        /// <summary>
        /// 释放文件资源
        /// </summary>
        IPMSG_RELEASEFILES = 0x00000061,
        /// <summary>
        /// 获取目录文件
        /// </summary>
        IPMSG_GETDIRFILES = 0x00000062,
        /// <summary>
        /// 用户获取公钥
        /// </summary>
        IPMSG_GETPUBKEY = 0x00000072,
        /// <summary>
        /// 回复公钥
        /// </summary>
        IPMSG_ANSPUBKEY = 0x00000073,
        /// <summary>
        /// 设置不在线的选项
        /// </summary>
        IPMSG_ABSENCEOPT = 0x00000074,
        /// <summary>
        /// 输入状态+开始
        /// </summary>
        IPMSG_WRITING = 0x00000079,
        /// <summary>
        /// 输入状态+取消
        /// </summary>
        IPMSG_UNWRITING = 0x0000007A,
        /// <summary>
        /// 有文件附加
        /// </summary>
        IPMSG_FILEATTACHOPT = 0x00200100,
        /// <summary>
        /// 取消
        /// </summary>
        IPMSG_CANCELFILE = 0x00000006
    };

    /// <summary>
    /// Values 1 to 4 are consecutive. The two members in the 未实现 region use 9001 and 1001, outside
    /// that range, and are listed out of numeric order.
    /// </summary>
    public enum IPMsgFileType
    {
        /// <summary>
        /// 单一文件
        /// </summary>
        IPMSG_FILE_REGULAR = 1,//0x00000001
        /// <summary>
        /// 目录
        /// </summary>
        IPMSG_FILE_DIR = 2,//0x00000002
        /// <summary>
        /// 设置父文件属性
        /// </summary>
        IPMSG_FILE_RETPARENT = 3,
        /// <summary>
        /// 连接文件
        /// </summary>
        IPMSG_FILE_SYMLINK = 4,//0x00000004
        #region 未实现
        /// <summary>提示（卷标，只能在Root文件系统存放）系统文件</summary>
        IPMSG_FILE_SYSHIDE = 9001,
        /// <summary>更改文件</summary>
        IPMSG_FILE_HIDDENOPT = 1001, 
        #endregion
    };

    #region  结构体 窗体状态结构体 Struct_FormState
    /// <summary>
    /// 窗体状体结构体变量
    /// </summary>
    [Serializable]
    public struct Struct_FormState
    {
        /// <summary>
        /// 是否透明
        /// </summary>
        public bool bool_tran;
        /// <summary>
        /// 是否置顶
        /// </summary>
        public bool bool_head;
        /// <summary>
        /// 是否显示日期
        /// </summary>
        public bool bool_date;
        /// <summary>
        /// 是否显示时间
        /// </summary>
        public bool bool_time;
        /// <summary>
        /// 是否设置为开始启动
        /// </summary>
        public bool bool_autorun;
        /// <summary>
        /// 记录窗体位置 X
        /// </summary>
        public int point_x;
        /// <summary>
        /// 记录窗体位置 Y
        /// </summary>
        public int point_y;
    }
    #endregion
}
