/*
 * Holds the reminder list and three chime switches as static state. The static constructor loads
 * them once, on first use, from two binary files in the program folder, and Save writes both files
 * back. If a file gives nothing usable, the defaults stay in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace SYBELOR
{
    /// <summary>
    /// 闹钟设置：提醒列表及整点、半点报时开关，保存在程序目录，启动时读入
    /// </summary>
    public static class Constants
    {
        public static List<TimeAlert> AlertList;      //提醒列表
        public static bool IsHourAlert = false;       //整点报时
        public static bool IsHalfHourAlert = false;   //半点报时
        public static bool IsSound = true;            //报时时播放声音

        private static string AlertFile = Path.Combine(Application.StartupPath, "TimeAlert.xml");
        private static string SwitchFile = Path.Combine(Application.StartupPath, "TimeAlertSwitch.xml");

        static Constants()
        {
            // A null result is replaced by an empty list, so AlertList is not null after loading.
            AlertList = Tools.BinaryDeserialize<List<TimeAlert>>(AlertFile);
            if (AlertList == null) AlertList = new List<TimeAlert>();
            bool[] switches = Tools.BinaryDeserialize<bool[]>(SwitchFile);
            // The switches are stored as a three-element array in the order hour, half hour,
            // sound. Any other length keeps the defaults false, false, true.
            if (switches != null && switches.Length == 3)
            {
                IsHourAlert = switches[0];
                IsHalfHourAlert = switches[1];
                IsSound = switches[2];
            }
        }

        /// <summary>
        /// 保存提醒列表及开关，闹钟窗口修改后调用
        /// </summary>
        public static void Save()
        {
            Tools.BinarySerializer(AlertList, AlertFile);
            // This writes the same order the static constructor reads. Reordering it would misread
            // files saved earlier.
            Tools.BinarySerializer(new bool[] { IsHourAlert, IsHalfHourAlert, IsSound }, SwitchFile);
        }
    }

    /// <summary>
    /// 一条定时提醒
    /// </summary>
    public class TimeAlert
    {
        /// <summary>
        /// 重复方式：仅一次、每天、每周（Message 中含 [一]..[日]）、每月、每年
        /// </summary>
        public enum SplitTypeEnum
        {
            OnlyOne,
            Day,
            Week,
            Month,
            Year
        }

        /// <summary>
        /// Message starts as "" rather than null, so string operations on a new alert do not throw.
        /// </summary>
        public TimeAlert()
        {
            Message = "";
        }

        public DateTime AlertTime { get; set; }       //提醒时间（仅一次时含日期）
        public string Message { get; set; }           //提醒内容
        public SplitTypeEnum SplitType { get; set; }  //重复方式
    }
}
