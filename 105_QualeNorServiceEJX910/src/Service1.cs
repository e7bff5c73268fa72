using QualeNor.Service.EJX910.ViewModel;
using QualeNor.Service.EJX910.View;
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using QualeNor.Model;

namespace QualeNor.Service.EJX910
{
    /// <summary>
    /// Service1 Class
    /// </summary>
#region Service1

    public class Service1 : IAdvInterface
    {
        /// <summary>
        /// The W m_ destroyed
        /// </summary>
        const uint WM_DESTROYED = 2;

        /// <summary>
        /// Same lifecycle as in Service2: set on create, cleared on window destroy.
        /// </summary>
        EJX910.ViewModel.Service1ViewModel service1ViewModel;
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
            if (this.IsSupport(manufacId, devType, devRev, functionNo))
            {
                this.service1ViewModel = new Service1ViewModel();
                this.view = new Service1View();

                // The dispatcher is given before DataContext so bindings raised during attachment
                // can already marshal to the UI thread.
                this.service1ViewModel.ViewDispatcher = this.view.Dispatcher;
                this.view.DataContext = this.service1ViewModel;

                this.view.Loaded += this.OnLoaded;
                this.view.Unloaded += this.OnUnloaded;

                return this.view;
            }
            return null;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Removes the destroy hook so a reload does not register it twice.
            HwndSource hwndSource = PresentationSource.FromVisual(this.view) as HwndSource;
            if (hwndSource != null)
            {
                hwndSource.RemoveHook(this.WinProc);
            }

            if (this.service1ViewModel != null)
            {
                // Stops background work before the service is closed, in that order, so the worker
                // does not use a closed connection.
                this.service1ViewModel.CancelOperations();
                this.service1ViewModel.CloseService();
            }

        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            HwndSource hwndSource = PresentationSource.FromVisual(this.view) as HwndSource;
            if (hwndSource != null)
            {
                // Window destruction may come without Unloaded; the hook makes sure cleanup still
                // runs.
                hwndSource.AddHook(new HwndSourceHook(this.WinProc));
            }
            if (this.service1ViewModel != null)
            {
                if (this.service1ViewModel.InitializeService())
                {
                    // Uploads only after a successful init; a failed init leaves the view empty.
                    this.service1ViewModel.UploadAllVariables(1000);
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
            // 2 is WM_DESTROY; nulling the field keeps the Unloaded handler from closing the
            // service again.
            if (msg == WM_DESTROYED)
            {
                if (this.service1ViewModel != null)
                {
                    this.service1ViewModel.CancelOperations();
                    this.service1ViewModel.CloseService();
                    this.service1ViewModel = null;
                }
            }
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
            // The host always has to validate the user before opening this screen.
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
            // Accepts revisions 1 and 2 only; functionNo plays no part in the decision.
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

#endregion Service1
}
