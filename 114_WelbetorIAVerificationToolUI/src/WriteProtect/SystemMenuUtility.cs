using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Welbetor.IA.VerificationTool.UI.WriteProtect
{
    /// <summary>
    /// Enables or disables an item of a WPF window's system menu through user32 calls; it only has
    /// effect once the window has an HWND.
    /// </summary>
    public static class SystemMenuUtility
    {
        private const int MF_ENABLED = 0x00000000;
        private const int MF_DISABLED = 0x00000002;

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hwnd, int revert);

        [DllImport("user32.dll")]
        private static extern bool EnableMenuItem(IntPtr hMenu, int uIDEnableItem, int uEnable);

        /// <summary>
        /// Enables or disables the menu item whose command identifier is menuID. A null window is
        /// ignored.
        /// </summary>
        public static void EnableSystemMenu(this Window window, SystemMenus menuID, bool enable)
        {
            if (window != null)
            {
                var parent = new WindowInteropHelper(window);
                IntPtr systemMenuHandle = GetSystemMenu(parent.Handle, 0);
                EnableMenuItem(systemMenuHandle, (int)menuID, enable ? MF_ENABLED : MF_DISABLED);
            }
        }
    }
}
