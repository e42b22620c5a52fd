/*
 * Switches the display on or off by broadcasting the Win32 monitor-power system command to all
 * top-level windows through SendMessage, which waits until they process it.
 */
using System;
using System.Runtime.InteropServices;

namespace SYBELOR
{
    class MonitorControl
    {
        private const uint WM_SYSCOMMAND = 0x112;
        private static readonly IntPtr HWND_BROADCAST = new IntPtr(0xFFFF);
        private const int SC_MONITORPOWER = 0xF170;

        public static void TurnOn()
        {
            // An lParam of -1 asks for the monitor to power on.
            MonitorControl.SendMessage(HWND_BROADCAST, WM_SYSCOMMAND, SC_MONITORPOWER, -1);
        }

        public static void TurnOff()
        {
            // An lParam of 2 asks for the monitor to power off.
            MonitorControl.SendMessage(HWND_BROADCAST, WM_SYSCOMMAND, SC_MONITORPOWER, 2);
        }

        [DllImport("user32", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, UInt32 Msg, int wParam, int lParam);
    }
}
