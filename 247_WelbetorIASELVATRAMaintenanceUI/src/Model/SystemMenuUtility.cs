using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    public static class SystemMenuUtility
    {
        #region Constants Valibales
        /// <summary>
        /// Check the Function EnableSystemMenu
        /// </summary>
        private const int MF_ENABLED = 0x00000000;

        /// <summary>
        /// Check the Function EnableSystemMenu
        /// </summary>
        private const int MF_GRAYED = 0x00000001;

        /// <summary>
        /// Check the Function EnableSystemMenu
        /// </summary>
        private const int MF_DISABLED = 0x00000002;

        /// <summary>
        /// Check the Function EnableSystemMenu
        /// </summary>
        private const int MF_BYCOMMAND = 0x00000000;

        /// <summary>
        /// Check the Function EnableSystemMenu
        /// </summary>
        private const int MF_BYPOSITION = 0x00000400;
        #endregion

        #region DllImport

        /// <summary>
        /// Get the handle of System Menu Window
        /// </summary>
        /// <param name="hwnd">Handle of the window</param>
        /// <param name="revert">Whether revert the existing</param>
        /// <returns>System Menu Handle</returns>
        [DllImport("user32.dll", EntryPoint = "GetSystemMenu")]
        private static extern IntPtr GetSystemMenu(IntPtr hwnd, int revert);

        /// <summary>
        /// Get the item count of System Menu Window Count
        /// </summary>
        /// <param name="hmenu">Handle of Menu</param>
        /// <returns>Count</returns>
        [DllImport("user32.dll", EntryPoint = "GetMenuItemCount")]
        private static extern int GetMenuItemCount(IntPtr hmenu);

        /// <summary>
        /// Remove the item of System Window
        /// </summary>
        /// <param name="hmenu">Handle of Menu</param>
        /// <param name="npos">Position</param>
        /// <param name="wflags">By Position</param>
        /// <returns>Flags</returns>
        [DllImport("user32.dll", EntryPoint = "RemoveMenu")]
        private static extern int RemoveMenu(IntPtr hmenu, int npos, int wflags);

        /// <summary>
        /// Enable or disable a menu in SystemMenu
        /// </summary>
        /// <param name="hMenu">Handle of SystemMenu</param>
        /// <param name="uIDEnableItem">Command ID</param>
        /// <param name="uEnable">MenuFlag</param>
        [DllImport("user32.dll", EntryPoint = "EnableMenuItem")]
        internal static extern bool EnableMenuItem(IntPtr hMenu, int uIDEnableItem, int uEnable);

        /// <summary>
        /// Draw Menu
        /// </summary>
        /// <param name="hwnd">Handle of the window</param>
        [DllImport("user32.dll", EntryPoint = "DrawMenuBar")]
        private static extern int DrawMenuBar(IntPtr hwnd);

        /// <summary>
        /// Invalidates the client area within the specified rectangle and sends a WM_NCPAINT message to the window procedure.
        /// </summary>
        [DllImport("user32", EntryPoint = "InvalidateRect")]
        private static extern bool InvalidateRect(IntPtr hwnd, IntPtr lpRect, bool bErase);
        #endregion

        /// <summary>
        /// Enables or disables one system-menu item by command ID. A null window does nothing, and
        /// the handle is zero if the window has not been shown yet.
        /// </summary>
        public static void EnableSystemMenu(this Window window, SystemMenus menuID, bool enable)
        {
            if (window != null)
            {
                WindowInteropHelper windowInteropHelper = new WindowInteropHelper(window);
                // A revert value of 0 gets the current menu to change instead of resetting it to
                // the default.
                IntPtr systemMenu = GetSystemMenu(windowInteropHelper.Handle, 0);
                int itemCount = GetMenuItemCount(systemMenu);

                // Disabling uses MF_DISABLED without MF_GRAYED, so the item may not look grayed
                // out.
                int enableValue = enable ? MF_ENABLED : MF_DISABLED;

                // MF_BYCOMMAND is 0, so menuID is read as a command ID, not a position.
                EnableMenuItem(systemMenu, (int)menuID, (int)enableValue);
            }
        }

        /// <summary>
        /// Passing IntPtr.Zero as lpRect invalidates the whole client area.
        /// </summary>
        public static bool InvalidateRect(this Window window, IntPtr lpRect, bool bErase)
        {
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(window);
            return InvalidateRect(windowInteropHelper.Handle, lpRect, bErase);
        }
    }
}
