/*
 * Removes the system menu from a WPF window by clearing the WS_SYSMENU bit in its native window
 * style through the user32 GetWindowLong and SetWindowLong calls.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Runtime.InteropServices;

namespace Welbetor.IA.Rcct4.Dtm.Ui.BackUpParameters.View
{
    public static class IconHelper
    {
        #region Private Field(s)

        /// <summary>
        /// Index passed to GetWindowLong and SetWindowLong to select the window style value.
        /// </summary>
        private const int GWL_STYLE = -16;

        /// <summary>
        /// Style bit for the title-bar system menu; RemoveIcon clears only this bit.
        /// </summary>
        private const int WS_SYSMENU = 0x80000;

        #endregion Private Field(s)

        #region Win32 API(s)

        #pragma warning disable 0618 

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        #pragma warning restore 0618 

        #endregion Win32 API(s)

        #region Internal Method(s)

        /// <summary>
        /// The handle is zero until the native window exists, so call this from SourceInitialized
        /// or later; the read, mask and write keeps every other style bit as it was.
        /// </summary>
        public static void RemoveIcon(Window window)
        {
            // Get Parent Windows Handle
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            // Set Parent Windows to have no icon
            SetWindowLong(hwnd, GWL_STYLE, GetWindowLong(hwnd, GWL_STYLE) & ~WS_SYSMENU);
        }

        #endregion Internal Method(s)
    }
}
