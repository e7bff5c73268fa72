/*
 * Shows a WPF window as a modal dialog, centred on its owner and kept off the taskbar. When the
 * application has a main window, that window becomes the owner. Otherwise the Win32 root window
 * that contains a given visual is found and set as owner through WindowInteropHelper.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices;
using System.Windows.Media;
using System.Windows.Interop;

namespace Welbetor.IA.Device.AdvFunc.UI
{
    public static class ShowDialogExtention
    {
        enum WindowAncestor : uint
        {
            /// <summary>
            /// Values of the Win32 GetAncestor flags: parent, root, and root owner.
            /// </summary>
            GA_PARENT = 1,
            GA_ROOT = 2,
            GA_ROOTOWNER = 3,
        }

        [DllImport("user32.dll")]
        private static extern IntPtr GetAncestor(IntPtr hwnd, WindowAncestor gaFlags);


        public static bool? ShowDialog(this Window wnd,Visual visual)
        {
            wnd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            wnd.ShowInTaskbar = false;
            if (Application.Current != null && Application.Current.MainWindow != null)
            {
                wnd.Owner = Application.Current.MainWindow;
                return wnd.ShowDialog();
            }
            else
            {
                return wnd.ShowModalDialog(GetRootWindowHandle(visual));
            }
        }

        public static bool? ShowModalDialog(this Window window, IntPtr parent)
        {
            // A zero handle leaves the window unowned, so it still opens but is not tied to any
            // parent.
            if (parent != IntPtr.Zero)
            {
                WindowInteropHelper helper = new WindowInteropHelper(window);
                helper.Owner = parent;
            }

            return window.ShowDialog();
        }

        private static IntPtr GetRootWindowHandle(Visual visual)
        {
            IntPtr windowHandle = IntPtr.Zero;
            HwndSource hwndSrc = (HwndSource)HwndSource.FromVisual(visual);
            if (hwndSrc != null)
            {
                // GA_ROOT walks up the parent chain from the visual's host window to its top-level
                // window.
                windowHandle = GetAncestor(hwndSrc.Handle, WindowAncestor.GA_ROOT);
            }
            return windowHandle;
        }
    }
}
