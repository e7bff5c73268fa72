using QualeNor.Service.EJX910.ViewModel;
using QualeNor.Service.EJX910.View;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace QualeNor.Service.EJX910
{
    /// <summary>
    /// Service2 Object that implement IAdvInterface.
    /// </summary>
    public  class Service2 : IAdvInterface
    {
        /// <summary>
        /// The W m_ destroyed
        /// </summary>
        const uint WM_DESTROYED = 2;

        /// <summary>
        /// Null after the window is destroyed; both handlers check for that.
        /// </summary>
        Service2ViewModel service2ViewModel;
        UserControl view;

        /// <summary>
        /// Creates the QUALENOR window.
        /// </summary>
        /// <param name="manufacId">The manufac identifier.</param>
        /// <param name="devType">Type of the dev.</param>
        /// <param name="devRev">The dev rev.</param>
        /// <param name="functionNo">The function no.</param>
        /// <returns></returns>
        public FrameworkElement CreateQualeNorWindow(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            if (IsSupport(manufacId, devType, devRev, functionNo))
            {
                service2ViewModel = new Service2ViewModel();
                view = new Service2View();
                // The view model needs the view's dispatcher to marshal worker results back to the
                // UI thread.
                service2ViewModel.ViewDispatcher = view.Dispatcher;

                view.Loaded += this.OnLoaded;
                view.Unloaded += this.OnUnloaded;

                view.DataContext = service2ViewModel;

                return view;
            }
            // Null tells the host that this device does not support the screen.
            return null;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // The hook has to be removed here because the same handler can run again when the view
            // is loaded anew.
            HwndSource hwndSource = PresentationSource.FromVisual(view) as HwndSource;
            if (hwndSource != null)
            {
                hwndSource.RemoveHook(this.WinProc);
            }

            if (this.service2ViewModel != null)
            {
                // Cancel waits for the worker before the service is closed, so no read is left
                // running against a closed link.
                this.service2ViewModel.CancelOperations();
                this.service2ViewModel.CloseService();
            }

        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            HwndSource hwndSource = PresentationSource.FromVisual(view) as HwndSource;
            if (hwndSource != null)
            {
                // The hook catches window destruction, which may happen without Unloaded firing,
                // so cleanup still runs.
                hwndSource.AddHook(new HwndSourceHook(this.WinProc));
            }
            if (this.service2ViewModel != null)
            {
                if (this.service2ViewModel.InitializeService())
                {
                    // Only reads variables when the service initialised; a failed init leaves the
                    // screen without data.
                    service2ViewModel.UploadAllVariables(1000);
                }
            }
        }

        /// <summary>
        /// Wins the proc.
        /// </summary>
        /// <param name="hwnd">The HWND.</param>
        /// <param name="msg">The MSG.</param>
        /// <param name="wParam">The w param.</param>
        /// <param name="lParam">The l param.</param>
        /// <param name="handled">if set to <c>true</c> [handled].</param>
        /// <returns></returns>
        private IntPtr WinProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Message value 2 is the Win32 WM_DESTROY; the view model is dropped afterwards so a
            // later Unloaded does not close it twice.
            if (msg == WM_DESTROYED)
            {
                if (this.service2ViewModel != null)
                {
                    this.service2ViewModel.CancelOperations();
                    this.service2ViewModel.CloseService();
                    this.service2ViewModel = null;
                }
            }
            // Handled is left unset, so the message still reaches the other handlers.
            return IntPtr.Zero;
        }

        /// <summary>
        /// Determines whether this instance is need validate user the specified manufac identifier.
        /// </summary>
        /// <param name="manufacId">The manufac identifier.</param>
        /// <param name="devType">Type of the dev.</param>
        /// <param name="devRev">The dev rev.</param>
        /// <param name="functionNo">The function no.</param>
        /// <returns></returns>
        public bool IsNeedValidateUser(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            // Every function in this plug-in asks the host to validate the user first.
            return true;
        }

        /// <summary>
        /// Determines whether the specified manufac identifier is support.
        /// </summary>
        /// <param name="manufacId">The manufac identifier.</param>
        /// <param name="devType">Type of the dev.</param>
        /// <param name="devRev">The dev rev.</param>
        /// <param name="functionNo">The function no.</param>
        /// <returns></returns>
        public bool IsSupport(uint manufacId, uint devType, uint devRev, int functionNo)
        {

            // Only device revisions 1 and 2 of this manufacturer and type are accepted; functionNo
            // is not checked.
            if ((manufacId == 0x594543) 
                && (devType == 14) 
                && (devRev == 1))
            {
                return true; 
            }
            else if ((manufacId == 0x594543) 
                && (devType == 14) 
                && (devRev == 2))
            {
                return true; 
            }
           
            return false;
        }
    }
}
