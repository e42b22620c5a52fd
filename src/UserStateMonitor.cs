/*
 * Installs one application-wide message filter that stamps Data.UserStateMonitorLastDoTime with
 * the current time whenever a key or mouse message passes through the program's message loop.
 */
using System;
using System.Windows.Forms;
using SYBELOR;

namespace UserStateMonitor
{
    /// <summary>
    /// 用户操作监视：程序收到键盘、鼠标消息时记下时间（Data.UserStateMonitorLastDoTime），供无操作自动锁定使用
    /// </summary>
    public class UserActivityMonitor : IMessageFilter
    {
        private static UserActivityMonitor monitor;

        /// <summary>
        /// 开始监视（主窗口启动时调用一次）
        /// </summary>
        public static void Start()
        {
            // The time is reset even when the filter is already installed, so a repeated Start
            // restarts the idle count without adding a second filter.
            Data.UserStateMonitorLastDoTime = DateTime.Now;
            if (monitor != null) return;
            monitor = new UserActivityMonitor();
            Application.AddMessageFilter(monitor);
        }

        public bool PreFilterMessage(ref Message m)
        {
            //WM_KEYDOWN..WM_SYSKEYUP、WM_MOUSEMOVE..WM_MOUSEWHEEL
            if ((m.Msg >= 0x100 && m.Msg <= 0x105) || (m.Msg >= 0x200 && m.Msg <= 0x20A))
            {
                Data.UserStateMonitorLastDoTime = DateTime.Now;
            }
            // Returning false passes each message on to its control unchanged; the filter only
            // watches.
            return false;
        }
    }
}
