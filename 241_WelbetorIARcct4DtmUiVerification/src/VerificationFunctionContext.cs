/*
 * Carries the shared state for one verification function run: culture settings, the WPF dispatcher
 * and visuals, the frame UI, the UI function component, the latest result, and flags for dataset
 * origin and online state. StartBusy and EndBusy bracket a busy period by toggling a manual-reset
 * wait handle together with UIIsBusy. The UIIsBusy setter raises PropertyChanged, so bound views
 * can react. ShowDialog opens a window modally, centred, kept out of the taskbar and on top. It is
 * owned by the application's main window when one exists; otherwise the root Win32 window
 * containing DisplayVisual becomes its native owner.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using System.Globalization;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Threading;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Model;
using Fdt.Frame.Ui;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2
{
    public class VerificationFunctionContext : INotifyPropertyChanged
    {
        #region Win32 API
        
        /// <summary>
        /// Flag values for GetAncestor; GA_ROOT is the one passed here, to climb from a hosted
        /// window handle to its top-level window.
        /// </summary>
        enum WindowAncestor : uint
        {
            GA_PARENT = 1,
            GA_ROOT = 2,
            GA_ROOTOWNER = 3
        }

        [DllImport("user32.dll", SetLastError = false)]
        static extern IntPtr GetAncestor(IntPtr hwnd, WindowAncestor gaFlags);

        #endregion

        #region fields

        IUserInterfaceFunctionComponent uiFunctionComponent;
        bool uiIsBusy;

        /// <summary>
        /// Starts unsignalled; StartBusy resets it and EndBusy sets it, so it is signalled only
        /// after an EndBusy and until the next StartBusy.
        /// </summary>
        ManualResetEvent waitHandle = new ManualResetEvent(false);

        VFResult vFResult;
        bool isResultFromDataset;

        bool isOnlineState = false;

        #endregion

        public VerificationFunctionContext()
        {
        }

        #region Properties

        public System.Globalization.CultureInfo CurrentUICulture { get; set; }

        public System.Globalization.CultureInfo CurrentCulture { get; set; }

        public Dispatcher Dispatcher { get; set; }

        public Visual DisplayVisual { get; set; }

        public FrameworkElement BaseElement { get; set; }

        public Fdt.Frame.Ui.IFrameUi FrameUi { get; set; }

        public IUserInterfaceFunctionComponent UiFunctionComponent
        {
            get
            {
                return uiFunctionComponent;
            }
            set
            {
                uiFunctionComponent = value;
            }
        }

        public bool UIIsBusy
        {
            get
            {
                return uiIsBusy;
            }
            set
            {
                uiIsBusy = value;
                RaisePropertyChanged("UIIsBusy");
            }
        }
        /// <summary>
        /// Resets the handle before raising the busy flag, so the handle is unsignalled by the time
        /// listeners see UIIsBusy become true.
        /// </summary>
        public void StartBusy()
        {
            this.waitHandle.Reset();
            this.UIIsBusy = true;
        }

        /// <summary>
        /// Signals the handle first, then clears UIIsBusy, which raises PropertyChanged.
        /// </summary>
        public void EndBusy()
        {
            this.waitHandle.Set();
            this.UIIsBusy = false;
        }

        public VFResult VFResult
        {
            get
            {
                return vFResult;
            }
            set
            {
                vFResult = value;
            }
        }

        public bool IsResultFromDataset
        {
            get { return isResultFromDataset; }
            set { isResultFromDataset = value; }
        }

        public bool IsOnlineState
        {
            get
            {
                return isOnlineState;
            }
            set
            {
                isOnlineState = value;
            }
        }
        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name only when at least one handler is attached;
        /// with no subscribers it does nothing.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region ShowDialog

        /// <summary>
        /// Virtual, so a subclass can change how dialogs open; the default passes DisplayVisual for
        /// the owner lookup.
        /// </summary>
        public virtual bool? ShowDialog(Window wnd)
        {
            return this.DoShowDialog(wnd, this.DisplayVisual);
        }

        /// <summary>
        /// The visual is used only on the fallback path; when an Application with a MainWindow
        /// exists, the window is owned by MainWindow and the visual is ignored.
        /// </summary>
        private bool? DoShowDialog(Window wnd, Visual visual)
        {
            wnd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            wnd.ShowInTaskbar = false;
            wnd.Topmost = true;

            // Without a WPF Application or MainWindow, no WPF owner can be assigned, so ownership
            // falls back to a native handle below.
            if (Application.Current != null && Application.Current.MainWindow != null)
            {
                wnd.Owner = Application.Current.MainWindow;
                return wnd.ShowDialog();
            }

            return this.ShowModalDialog(wnd, this.GetRootWindowHandle(visual));
        }

        /// <summary>
        /// Sets the native owner through WindowInteropHelper only for a non-zero handle; with
        /// IntPtr.Zero the dialog opens with no owner. Returns whatever ShowDialog yields: true,
        /// false or null.
        /// </summary>
        public bool? ShowModalDialog(Window window, IntPtr parent)
        {
            if (parent != IntPtr.Zero)
            {
                WindowInteropHelper oHelper = new WindowInteropHelper(window);
                oHelper.Owner = parent;
            }

            return window.ShowDialog();
        }

        /// <summary>
        /// Takes the HwndSource hosting the visual and asks Win32 GetAncestor for the root window
        /// of its handle; returns IntPtr.Zero when the visual is not in a presentation source.
        /// </summary>
        private IntPtr GetRootWindowHandle(Visual visual)
        {
            HwndSource hwndSource = (HwndSource)PresentationSource.FromVisual(visual);

            if (hwndSource != null)
            {
                return GetAncestor(hwndSource.Handle, WindowAncestor.GA_ROOT);
            }

            return IntPtr.Zero;
        }
        #endregion 
    }
}
