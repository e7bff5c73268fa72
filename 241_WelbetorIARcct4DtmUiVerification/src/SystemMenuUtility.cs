using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2
{
    /// <summary>
    /// This class is used to implement all functions to process the system menu.
    /// </summary>
    public static class SystemMenuUtility
    {
        /// <summary>
        /// Defines the constants of system status.
        /// </summary>
        private const int
            MF_ENABLED = 0x00000000,
            MF_GRAYED = 0x00000001,
            MF_DISABLED = 0x00000002;

        /// <summary>
        /// Defines the constants used in parameters. 
        /// </summary>
        private const int
            MF_BYCOMMAND = 0x00000000,
            MF_BYPOSITION = 0x00000400;


        /// <summary>
        /// Returns the Handle of the system menu.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hwnd, int revert);


        /// <summary>
        /// Returns the count of the items in the specified menu.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int GetMenuItemCount(IntPtr hmenu);


        /// <summary>
        /// Deletes a menu item or detaches a submenu from the specified menu.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int RemoveMenu(IntPtr hmenu, int npos, int wflags);


        /// <summary>
        /// Enables menu item
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern bool EnableMenuItem(IntPtr hMenu,
           int uIDEnableItem, int uEnable);


        /// <summary>
        /// Make the system menu applied the latest change.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int DrawMenuBar(IntPtr hwnd);

        /// <summary>
        /// Refresh current window.
        /// </summary>
        [DllImport("user32")]
        private static extern bool InvalidateRect(IntPtr hwnd, IntPtr lpRect, bool bErase);

        /// <summary>
        /// Enable or Disable the specified system menu item on current window.
        /// </summary>
        /// <param name="window">Current window.</param>
        /// <param name="menuID">The identifier of the system menu item.</param>
        /// <param name="enable">true if enable menu item.</param>
        public static void EnableSystemMenu(this Window window, SystemMenus menuID, bool enable)
        {
            // A null window is ignored without error.
            if (window != null)
            {
                WindowInteropHelper wIntPtr = new WindowInteropHelper(window);
                // The handle is zero until the window's native window exists, so call this after
                // the window is shown or its source created.
                IntPtr handle = wIntPtr.Handle;
                // Passing 0 asks for the window's current system menu rather than resetting it to
                // the default.
                IntPtr hMenu = GetSystemMenu(handle, 0);
                GetMenuItemCount(hMenu);
                // Only the disabled flag is used, not grayed, so a disabled item may still look
                // enabled.
                int flag = enable ? MF_ENABLED : MF_DISABLED;
                // The menu ID is taken as a command identifier, since the flag holds no
                // by-position bit.
                EnableMenuItem(hMenu, (int)menuID, flag);
            }
        }

        /// <summary>
        /// Refresh current window to make the change done by EnableSystemMenu visible.
        /// </summary>
        /// <param name="window">Current window.</param>
        /// <param name="lpRect">Coordinator of current window. NULL to refresh everything.</param>
        /// <param name="bErase">true to erase the background on refresh, false otherwise.</param>
        /// <returns>true if successful, false otherwise.</returns>
        public static bool InvalidateRect(this Window window, IntPtr lpRect, bool bErase)
        {
            // Unlike EnableSystemMenu, a null window is not checked here.
            WindowInteropHelper wIntPtr = new WindowInteropHelper(window);
            IntPtr handle = wIntPtr.Handle;
            // Pass IntPtr.Zero as lpRect to invalidate the whole client area.
            return InvalidateRect(handle, lpRect, bErase);
        }

    }
}
