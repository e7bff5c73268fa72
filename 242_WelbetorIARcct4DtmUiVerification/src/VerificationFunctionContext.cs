/*
 * Shared state handed from the UI function to the verification wizard: cultures, the view's
 * dispatcher and visual, the host frame and component, a busy flag, the verification result and
 * connection flags. Only UIIsBusy raises PropertyChanged, so it is the one value bindings can
 * follow; the rest are plain properties. ShowDialog opens a window modally. It is owned by the WPF
 * main window when the host has one, and otherwise by the top-level native window that contains
 * DisplayVisual.
 */
using System;
using System.Linq;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Windows.Media;
using System.Threading;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Model;
using System.Runtime.InteropServices;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3
{
    public class VerificationFunctionContext : INotifyPropertyChanged
    {

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr GetAncestor(IntPtr hwnd, WindowAncestor gaFlags);

        private IUserInterfaceFunctionComponent uiFunctionComponent;

        /// <summary>
        /// Values match the Win32 GA_ flags passed to GetAncestor; GA_ROOT walks the parent chain
        /// up to the top-level window.
        /// </summary>
        private enum WindowAncestor : uint
        {
            GA_PARENT = 1,
            GA_ROOT = 2,
            GA_ROOTOWNER = 3
        }
        
        private bool uiIsBusy = false;
        
        /// <summary>
        /// Created unsignaled; StartBusy resets it and EndBusy signals it, so it follows the same
        /// periods as UIIsBusy.
        /// </summary>
        private ManualResetEvent waitHandle = new ManualResetEvent(false);
        
        private VFResult vFResult = null;

        private bool isResultFromDataset = false;

        public VerificationFunctionContext()
        {
        }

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
                return this.uiFunctionComponent;
            }
            set
            {
                this.uiFunctionComponent = value;
            }
        }

        public bool UIIsBusy
        {
            get
            {
                return this.uiIsBusy;
            }
            // Raises PropertyChanged on every assignment, even when the value does not change.
            set
            {
                this.uiIsBusy = value;
                this.RaisePropertyChanged("UIIsBusy");
            }
        }

        /// <summary>
        /// Pair each StartBusy with an EndBusy. There is only a flag and no counter, so nested
        /// pairs end at the first EndBusy.
        /// </summary>
        public void StartBusy()
        {
            this.waitHandle.Reset();

            this.UIIsBusy = true;
        }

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

        /// <summary>
        /// true : result data is from dataset 
        /// false : otherwise
        /// </summary>
        public bool IsResultFromDataset
        {
            get
            {
                return isResultFromDataset;
            }
            set
            {
                isResultFromDataset = value;
            }
        }

        private bool isOnlineState = false;

        /// <summary>
        /// true : connect, false : disconnect.
        /// </summary>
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

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public virtual bool? ShowDialog(Window wnd)
        {
            return DoShowDialog(wnd, DisplayVisual);
        }

        /// <summary>
        /// The startup location is read when the window is shown, so it is set first. In a
        /// stand-alone WPF application the main window owns the dialog. Inside a host without a WPF
        /// Application, the native root window of the view becomes the owner. If the view is not
        /// yet in a presentation source, the dialog opens with no owner.
        /// </summary>
        private bool? DoShowDialog(Window wnd, Visual visual)
        {
            wnd.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            wnd.ShowInTaskbar = false;
            wnd.Topmost = true;

            if (Application.Current != null && Application.Current.MainWindow != null)
            {
                wnd.Owner = Application.Current.MainWindow;
                return wnd.ShowDialog();
            }
            else
            {
                return ShowModalDialog(wnd, GetRootWindowHandle(visual));
            }
        }

        /// <summary>
        /// Sets the owner as a native handle through WindowInteropHelper, which lets a WPF window
        /// have a non-WPF owner; IntPtr.Zero leaves the window unowned.
        /// </summary>
        public bool? ShowModalDialog(Window window, IntPtr parent)
        {
            if (parent != IntPtr.Zero)
            {
                WindowInteropHelper interopHelper = new WindowInteropHelper(window);
                interopHelper.Owner = parent;
            }
            return window.ShowDialog();
        }

        private IntPtr GetRootWindowHandle(Visual visual)
        {
            HwndSource source = (HwndSource)PresentationSource.FromVisual(visual);
            if (source != null)
            {
                return GetAncestor(source.Handle, WindowAncestor.GA_ROOT);
            }

            return IntPtr.Zero;
        }
    }
}
