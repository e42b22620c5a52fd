/*
 * Registers system-wide hotkeys through user32 and routes them to callbacks. Regist gives each
 * hotkey a new id and stores its callback in the static keymap under that id. The first successful
 * registration installs a message filter, which looks up each WM_HOTKEY message by the id in
 * WParam and runs the matching callback on the UI message loop. UnRegist finds ids by callback and
 * removes them from both the system and the map.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SYBELOR
{
    /// <summary>
    /// 系统热键：Regist 注册热键并记下回调，收到 WM_HOTKEY 时调用；UnRegist 注销该回调的热键
    /// </summary>
    class Hotkey
    {
        public delegate void HotKeyCallBackHanlder();

        private const int WM_HOTKEY = 0x312;
        /// <summary>
        /// Next id to hand out. It is bumped before registration is tried, so a failed Regist still
        /// uses up an id.
        /// </summary>
        private static int keyid = 10;
        private static Dictionary<int, HotKeyCallBackHanlder> keymap = new Dictionary<int, HotKeyCallBackHanlder>();
        private static HotkeyMessageFilter filter;

        [DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, int modifiers, Keys vk);

        [DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        /// <summary>
        /// 注册热键，如 Regist(this.Handle, HotkeyModifiers.MOD_CONTROL | HotkeyModifiers.MOD_ALT, Keys.Z, closeOrOpen)
        /// </summary>
        /// <returns>false：热键已被占用</returns>
        public static bool Regist(IntPtr hWnd, HotkeyModifiers modifiers, Keys vk, HotKeyCallBackHanlder callBack)
        {
            int id = keyid++;
            if (!RegisterHotKey(hWnd, id, (int)modifiers, vk)) return false;
            keymap[id] = callBack;
            // The filter is created only while null, so every hotkey shares the one filter
            // installed here.
            if (filter == null)
            {
                filter = new HotkeyMessageFilter();
                Application.AddMessageFilter(filter);
            }
            return true;
        }

        /// <summary>
        /// 注销 callBack 对应的热键
        /// </summary>
        public static void UnRegist(IntPtr hWnd, HotKeyCallBackHanlder callBack)
        {
            // Iterates a copy because removing from keymap while enumerating it would throw. A
            // callback registered for several keys loses all of them.
            foreach (KeyValuePair<int, HotKeyCallBackHanlder> entry in new List<KeyValuePair<int, HotKeyCallBackHanlder>>(keymap))
            {
                if (entry.Value == callBack)
                {
                    UnregisterHotKey(hWnd, entry.Key);
                    keymap.Remove(entry.Key);
                }
            }
        }

        private class HotkeyMessageFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                HotKeyCallBackHanlder callBack;
                if (m.Msg == WM_HOTKEY && keymap.TryGetValue(m.WParam.ToInt32(), out callBack))
                {
                    callBack();
                    return true;
                }
                return false;
            }
        }
    }
}
