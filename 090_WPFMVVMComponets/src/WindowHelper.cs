/*
 * Helpers for showing modal dialogs owned by a native top-level window and for running work on the
 * application's dispatcher. The root window handle of a visual is found by calling user32
 * GetAncestor with GA_ROOT on its HwndSource handle. RefreshMainWindowHandle caches that handle so
 * the parameterless ShowModalDialog can use it later. Until RefreshMainWindowHandle has run, the
 * cached handle is IntPtr.Zero, and that overload shows the dialog with no owner.
 */
using System;
using System.Windows.Interop;
using System.Windows;
using System.Runtime.InteropServices;
using System.Windows.Media;

namespace WPF.MVVM.Componets
{
    public static class WindowHelper
    {
        [DllImport("user32.dll")]
        static extern IntPtr GetAncestor(IntPtr hwnd, WindowAncestor gaFlags);

        /// <summary>
        /// The values are the Win32 GA_ flags passed to GetAncestor.
        /// </summary>
        enum WindowAncestor : uint
        {
            GA_PARENT = 1,
            GA_ROOT = 2,
            GA_ROOTOWNER = 3
        }



        //-----------------------------------------------
        //
        // Properties
        //
        //-----------------------------------------------
        static IntPtr MainWindowHandle { get; set; }

        //-----------------------------------------------
        //
        // Public Methods
        //
        //-----------------------------------------------
        public static void RefreshMainWindowHandle( Visual visual )
        {
            IntPtr handle = WindowHelper.GetRootWindowHandle(visual);
            if (WindowHelper.MainWindowHandle != handle)
                WindowHelper.MainWindowHandle = handle;
        }

        /// <summary>
        /// Show this window as modal dialog
        /// </summary>
        public static bool? ShowModalDialog(this Window window)
        {
            return window.ShowModalDialog(WindowHelper.MainWindowHandle);
        }

        public static bool? ShowModalDialog(this Window window, Visual parent)
        {
            IntPtr handle = GetRootWindowHandle(parent);
            return window.ShowModalDialog(handle);
        }

        //若有parent的话，便屏蔽掉parent.传递为(IntPtr)0则无
        public static bool? ShowModalDialog(this Window window, IntPtr parent)
        {
            // IntPtr.Zero skips setting an owner. Any other handle becomes the native owner
            // through WindowInteropHelper, which also works for windows that are not WPF Window
            // objects.
            if (parent != IntPtr.Zero)
            {
                WindowInteropHelper helper = new WindowInteropHelper(window);
                helper.Owner = parent;
            }
            return window.ShowDialog();
        }

        //-----------------------------------------------
        //
        // Private Methods
        //
        //-----------------------------------------------
        private static IntPtr GetRootWindowHandle(Visual visual )
        {
            // The visual must be shown in an HwndSource; otherwise the cast or the Handle access
            // fails.
            HwndSource hwndSource = (HwndSource)PresentationSource.FromVisual(visual);
            return GetAncestor(hwndSource.Handle, WindowAncestor.GA_ROOT);
        }

        private static IntPtr GetRootWindowHandle( IntPtr handle )
        {
            return GetAncestor(handle, WindowAncestor.GA_ROOT);
        }

        /// <summary>
        /// 尝试执行行为,确保执行行为是在主线程中执行
        /// </summary>
        /// <param name="action">要执行的行为</param>
        public static void TryExecuteInMainThread( Action action )
        {
            System.Diagnostics.Debug.Assert(action != null);

            if( Application.Current != null)
            {
                // Invoke blocks until the action has run on the dispatcher thread.
                Application.Current.Dispatcher.Invoke(action);
            }
            else
            {
                // Without an Application, the action runs on the calling thread.
                action.Invoke();
            }
        }
    }
}
