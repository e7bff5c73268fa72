/*
 * Connects the DYF service to the host. CreateQualeNorWindow builds a Service1View bound to a
 * Service1ViewModel, but only for a supported device. The view's lifecycle then drives the
 * service. On Loaded it hooks the window procedure, initializes the service and starts uploading
 * variables. On Unloaded, or when the hook sees message WM_DESTROYED, it cancels operations and
 * closes the service.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using QualeNor.Service.DYF.ViewModel;

namespace QualeNor.Service.DYF
{
    public class Service1 :  IAdvInterface
    {
        /// <summary>
        /// Matches the value of the Win32 WM_DESTROY message.
        /// </summary>
        private const uint WM_DESTROYED = 0x0002;
        Service1ViewModel service1ViewModel;
        UserControl view;

        /// <summary>
        /// QualeNor calls this method to create QualeNor Service.
        /// </summary>
        public FrameworkElement CreateQualeNorWindow(uint manufacId, 
                   uint devType, uint devRev, int functionNo)
        {
            // Returns null for an unsupported device, so the host gets no view.
            if (IsSupport(manufacId, devType, devRev, functionNo))
            {
                service1ViewModel = new Service1ViewModel();

                view = new QualeNor.Service.DYF.View.Service1View();
                service1ViewModel.ViewDispatcher = view.Dispatcher;

                view.Loaded += OnLoaded;
                view.Unloaded += OnUnloaded;
                view.DataContext = service1ViewModel;
                return view;
            }
            return null;
        }

        void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Removes the hook added in OnLoaded so that WinProc gets no messages after unload.
            HwndSource source = PresentationSource.FromVisual(view) as HwndSource;
            if (source != null)
            {
                source.RemoveHook(WinProc);
            }
            if (service1ViewModel != null)
            {
                service1ViewModel.CancelOperations();
                service1ViewModel.CloseService();
            }
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
            //Initialize connection to device.
            HwndSource source = PresentationSource.FromVisual(view) as HwndSource;
            if (source != null)
            {
                source.AddHook(WinProc);
            }
            if (service1ViewModel != null 
                && service1ViewModel.InitializeService())
            {
                // The upload starts only when InitializeService returns true.
                service1ViewModel.UploadAllVariables(1000);
            }
        }

        IntPtr WinProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_DESTROYED)
            {
                if (service1ViewModel != null)
                {
                    service1ViewModel.CancelOperations();
                    service1ViewModel.CloseService();
                    // Clearing the field makes a later Unloaded skip the view-model calls, so this
                    // teardown runs only once on this path.
                    service1ViewModel = null;
                }
            }
            // handled is left unchanged and zero is returned, so the message still reaches other
            // handlers.
            return IntPtr.Zero;
        }

        /// <summary>
        /// Whether the user must be validated before the service is opened.
        /// </summary>
        public bool IsNeedValidateUser(uint manufacId,
                   uint devType, uint devRev, int functionNo)
        {
            // User validation is required for every device.
            return true;
        }
        /// <summary>
        /// Is Service supports this device
        /// </summary>
        public bool IsSupport(uint manufacId,uint devType, uint devRev, int functionNo)
        {
            // Only this exact manufacturer, device type 9 and revision 3 match; functionNo is
            // ignored.
            if (manufacId == 0x585343 && devType == 9 && devRev == 3)
            {
                return true;
            }
                return false;
        }

    }
}
