using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Welbetor.IA.SELVATRA.Verification.UI
{
    /// <summary>
    /// Enables or disables items of a window's system menu (e.g. SC_CLOSE, the close button).
    /// </summary>
    public static class SystemMenuUtility
    {
        private const int MF_ENABLED = 0x00000000;
        private const int MF_DISABLED = 0x00000002;

        [DllImport("user32.dll", EntryPoint = "GetSystemMenu")]
        private static extern IntPtr GetSystemMenu(IntPtr hwnd, int revert);

        [DllImport("user32.dll", EntryPoint = "EnableMenuItem")]
        private static extern bool EnableMenuItem(IntPtr hMenu, int uIDEnableItem, int uEnable);

        /// <summary>
        /// Enables or disables one system-menu item by command ID; a null window does nothing.
        /// </summary>
        public static void EnableSystemMenu(this Window window, SystemMenus menuID, bool enable)
        {
            if (window != null)
            {
                IntPtr systemMenu = GetSystemMenu(new WindowInteropHelper(window).Handle, 0);
                EnableMenuItem(systemMenu, (int)menuID, enable ? MF_ENABLED : MF_DISABLED);
            }
        }
    }
}
