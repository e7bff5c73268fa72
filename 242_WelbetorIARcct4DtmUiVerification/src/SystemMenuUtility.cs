/*
 * Window extension methods that call user32 directly. One enables or disables an entry of a WPF
 * window's system menu by command ID, and the other invalidates the window's client area so it
 * repaints.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices; // c#, DllImport
using System.Windows.Threading;
using System.Windows.Interop;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3
{
    public static class SystemMenuUtility
    {
        // 0 : enabled : can executable
        // 1 : gray : redisplay 
        // 2 : disabled : can't executable
        private const int MF_ENABLED = 0x00000;
        private const int MF_GRAYED = 0x00001;
        private const int MF_DISABLED = 0x00002;

        private const int MF_BYCOMMAND = 0x00000;
        private const int MF_BYPOSITION = 0x00400; // 0x00400 = 1024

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

        /// <summary>
        /// Needs a window whose HWND already exists, because before that WindowInteropHelper.Handle
        /// is IntPtr.Zero. A revert argument of 0 fetches the menu for editing rather than
        /// restoring the default. Since MF_BYCOMMAND is 0, passing only MF_ENABLED or MF_DISABLED
        /// makes menuID a command identifier, not a position.
        /// </summary>
        public static void EnableSystemMenu(this Window window, SystemMenus menuID, bool enable)
        {
            if (window != null)
            {
                WindowInteropHelper windowInteropHelper = new WindowInteropHelper(window);
                IntPtr hCurWnd = windowInteropHelper.Handle;

                IntPtr sysMenu = GetSystemMenu(hCurWnd, 0);
                int MenuCount = GetMenuItemCount(sysMenu);

                int uEnable = (enable == true) ? MF_ENABLED : MF_DISABLED;
                EnableMenuItem(sysMenu, (int)menuID, uEnable);
            }
        }
        /// <summary>
        /// Overloads the extern by the type of its first parameter; passing IntPtr.Zero as lpRect
        /// invalidates the whole client area.
        /// </summary>
        public static bool InvalidateRect(this Window window, IntPtr lpRect, bool bErase)
        {
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(window);
            return InvalidateRect(windowInteropHelper.Handle, lpRect, bErase);
        }
    }
}
