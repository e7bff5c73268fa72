using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Rollback
{
    /// <summary>
    /// Extension helpers that act on a WPF window's native handle through user32 calls. They only
    /// have effect once the window has an HWND, i.e. after it has been shown or its source
    /// initialized.
    /// </summary>
    public static class SystemMenuUtility
    {
        private const int MF_ENABLED = 0x00000000;
        private const int MF_GRAYED = 0x00000001;
        private const int MF_DISABLED = 0x00000002;
        private const int MF_BYCOMMAND = 0x00000000;
        private const int MF_BYPOSITION = 0x400;

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hwnd, int revert);

        [DllImport("user32.dll")]
        private static extern int GetMenuItemCount(IntPtr hmenu);

        [DllImport("user32.dll")]
        private static extern int RemoveMenu(IntPtr hmenu, int npos, int wflags);

        [DllImport("user32.dll")]
        internal static extern bool EnableMenuItem(IntPtr hMenu, int uIDEnableItem, int uEnable);

        [DllImport("user32.dll")]
        private static extern int DrawMenuBar(IntPtr hwnd);
        /// <summary>
        /// Adds a rectangle to the update region of the specified window so that it gets repainted.
        /// </summary>
        /// <param name="hwnd">The window handle whose update region changes.</param>
        /// <param name="lpRect">The rectangle to add to the update region.</param>
        /// <param name="bErase">Whether the background should be erased.</param>
        /// <returns>Return the Windows Bool value.</returns>
        [DllImport("user32")]
        private static extern bool InvalidateRect(IntPtr hwnd, IntPtr lpRect, bool bErase);

        /// <summary>
        /// To allow user to enable or disable the specific menu item of the specific window's system menu.
        /// </summary>
        /// <param name="window">The specific window.</param>
        /// <param name="menuID">The specific menu item.</param>
        /// <param name="enable">true if the menu item needs enabling, or false if the menu item should be disabled.</param>
        public static void EnableSystemMenu(this Window window, SystemMenus menuID, bool enable)
        {
            if (window != null)
            {
                var parent = new WindowInteropHelper(window);
                // Passing 0 as revert returns the window's current system menu for editing rather
                // than resetting it to the default copy.
                IntPtr systemMenuHandle = GetSystemMenu(parent.Handle, 0);
                int count = GetMenuItemCount(systemMenuHandle);
                int isEnabled = enable ? MF_ENABLED : MF_DISABLED;
                // Because MF_BYCOMMAND is zero, the flag passed here is only the enabled or
                // disabled bit, and the SystemMenus value is used as the menu command identifier,
                // not as a position.
                EnableMenuItem(systemMenuHandle, (int)menuID, isEnabled);
            }
        }
        /// <summary>
        /// Let the input window be repainted.
        /// </summary>
        /// <param name="window">The window you want to repaint.</param>
        /// <param name="lpRect">The rectangle to add to the update region.</param>
        /// <param name="bErase">Whether the background should be erased.</param>
        public static bool InvalidateRect(this Window window, IntPtr lpRect, bool bErase)
        {
            // WindowInteropHelper throws on a null window, so unlike EnableSystemMenu this helper
            // requires a non-null window.
            var parent = new WindowInteropHelper(window);
            // Passing IntPtr.Zero as lpRect adds the whole client area to the update region.
            return InvalidateRect(parent.Handle, lpRect, bErase);

        }
    }
}
