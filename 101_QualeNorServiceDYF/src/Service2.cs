/*
 * Entry object for the second service. When the device identity matches, it builds a Service2View
 * with a Service2ViewModel as its data context and ties the view model's life to the view. Loading
 * hooks the host window's messages and initializes the service, uploading all variables on
 * success. Unloading, or the host window's destroy message, cancels running operations and closes
 * the service.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using QualeNor.Service.DYF.Model;
using QualeNor.Service.DYF.ViewModel;
using QualeNor.Service.ViewModel;
using QualeNor.Model.Variables;
using QualeNor.Service.DYF.View;

namespace QualeNor.Service.DYF
{
    public class Service2 : IAdvInterface
    {
        /// <summary>
        /// Message number checked in WinProc; a match triggers the same cancel and close as
        /// unloading.
        /// </summary>
        private const uint WM_DESTROYED = 0x0002;
        private Service2ViewModel service2ViewModel = null;
        private UserControl view = null;
        
        /// <summary>
        /// Returns null for unsupported devices; otherwise it replaces the stored view and view
        /// model with new ones.
        /// </summary>
        public FrameworkElement CreateQualeNorWindow(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            if (IsSupport(manufacId, devType, devRev, functionNo))
            {
                service2ViewModel = new Service2ViewModel();
                view = new Service2View();
                service2ViewModel.ViewDispatcher = view.Dispatcher;
                view.Loaded += OnLoaded;
                view.Unloaded += OnUnloaded;
                view.DataContext = service2ViewModel;
                return view;
            }
            return null;
        }

       
        void OnUnloaded(object sender, RoutedEventArgs e)
        {
            HwndSource source = PresentationSource.FromVisual(view) as HwndSource;
            if (source != null)
            {
                source.RemoveHook(WinProc);
            }

            if (service2ViewModel != null)
            {
                service2ViewModel.CancelOperations();
                service2ViewModel.CloseService();
            }
        }
        /// <summary>
        /// The hook needs the view's HwndSource, which exists only once the view is in a window.
        /// UploadAllVariables runs only when InitializeService returns true.
        /// </summary>
        void OnLoaded(object sender, RoutedEventArgs e)
        {
            HwndSource source = PresentationSource.FromVisual(view) as HwndSource;
            if (source != null)
            {
                source.AddHook(WinProc);
            }
            
            if (service2ViewModel != null && service2ViewModel.InitializeService())
            {
                service2ViewModel.UploadAllVariables(1000);
            }
        }


        /// <summary>
        /// Clears service2ViewModel after closing, so a later Unloaded does not cancel and close it
        /// again. It never sets handled and returns zero, which leaves the message to other
        /// handlers.
        /// </summary>
        IntPtr WinProc(
                IntPtr hwnd,
                int msg,
                IntPtr wParam,
                IntPtr lParam,
                ref bool handled)
        {
   
            if (msg == WM_DESTROYED && service2ViewModel != null)
            {
                service2ViewModel.CancelOperations();
                service2ViewModel.CloseService();
                service2ViewModel = null;
   
            }
            return IntPtr.Zero;
        }
        
        /// <summary>
        /// Answers true for every device and function.
        /// </summary>
        public bool IsNeedValidateUser(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            return true;
        }

        /// <summary>
        /// Matches exact manufacturer, device type and revision values; functionNo is not checked.
        /// </summary>
        public bool IsSupport(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            if (manufacId == 0x594543 && devType == 9 && devRev == 3)
            {
                return true;
            }
            return false;
        }

    }
}
