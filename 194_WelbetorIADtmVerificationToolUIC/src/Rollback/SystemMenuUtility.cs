/*
 * Extension methods acting on a WPF window's native handle through user32: one enables or disables
 * an item of the window's system menu, the other invalidates part of the window. Both take the
 * handle from WindowInteropHelper, which is IntPtr.Zero until WPF has created the window's native
 * handle.
 */
namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Rollback
{
    using System;
    using System.Windows;
    using System.Windows.Interop;
    using System.Runtime.InteropServices;
    public static class SystemMenuUtility
    {
        #region Fields

        private const int MF_ENABLED = 0;
        private const int MF_GRAYED = 0x00000001;
        private const int MF_DISABLED = 0x00000002;
        private const int MF_BYCOMMAND = 0;
        private const int MF_BYPOSITION = 0x0400;

        #endregion
        #region DllImport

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

        [DllImport("user32")]
        private static extern bool InvalidateRect(IntPtr hwnd, IntPtr lpRect, bool bErase);

        #endregion
        /// <summary>
        /// A null window is ignored. No MF_BYPOSITION flag is passed, so the integer value of
        /// menuID is taken as a menu command identifier, and the item is set to MF_ENABLED or
        /// MF_DISABLED.
        /// </summary>
        public static void EnableSystemMenu(this Window window, SystemMenus menuID, bool enable)
        {
            if (window != null)
            {
                var wih = new WindowInteropHelper(window);
                var winMenuHandle = GetSystemMenu(wih.Handle, 0);
                var menuCount = GetMenuItemCount(winMenuHandle);
                var attributes = enable ? MF_ENABLED : MF_DISABLED;

                EnableMenuItem(winMenuHandle, (int)menuID, attributes);
            }
        }

        /// <summary>
        /// The handle argument is an IntPtr, so this call binds to the user32 InvalidateRect and
        /// not back to this extension; an IntPtr.Zero lpRect invalidates the whole client area.
        /// </summary>
        public static bool InvalidateRect(this Window window, IntPtr lpRect, bool bErase)
        {
            var windowInteropHelper = new WindowInteropHelper(window);
            return InvalidateRect(windowInteropHelper.Handle, lpRect, bErase);
        }
    }
}
