/*
 * Builds the status view for a supported device by chaining IsSupport, CreateDevice and
 * LoadParameter, then wraps the device in a view model that becomes the view's DataContext. The
 * view's Loaded and Unloaded events start and cancel that view model's upload through the shared
 * statusViewModel field. Unsupported identifiers, or a device that cannot be created, yield null
 * instead of a view.
 */
using QualeNor.DeviceStatus.ViewModel;
using QualeNor.DeviceStatus.View;
using System.Windows;
using QualeNor.DeviceStatus.Model;
using QualeNor.DeviceStatus.Model.FF;

namespace QualeNor.DeviceStatus.EJX910
{
    public class DeviceStatus : IAdvInterface
    {
        /// <summary>
        /// The event handlers read this field only when they fire, so they act on whatever view
        /// model the most recent CreateQualeNorWindow call stored here.
        /// </summary>
        DeviceStatusViewModel statusViewModel;

        public FrameworkElement CreateQualeNorWindow(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            if (this.IsSupport(manufacId, devType, devRev, functionNo))
            {
                FFDevice dev = CreateDevice(manufacId, devType, devRev);
                if (dev != null){
                    // Parameters are loaded before the device reaches the view model, and so
                    // before OnLoaded can start any upload.
                    dev.LoadParameter();

                    statusViewModel = new DeviceStatusViewModel();
                    statusViewModel.Device = dev;

                    DeviceStatusView view = new DeviceStatusView();
                    view.DataContext = statusViewModel;

                    // Uploading is tied to the view's presence in the visual tree rather than to
                    // construction: it starts when the view loads and is cancelled when it
                    // unloads.
                    view.Loaded += new RoutedEventHandler(this.OnLoaded);
                    view.Unloaded += new RoutedEventHandler(this.OnUnloaded);
                    return view;
                }
            }
            return null;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (statusViewModel != null)
                statusViewModel.CancelUpload();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (statusViewModel != null)
                statusViewModel.StartUpload();
        }

        /// <summary>
        /// No identifier combination requires user validation; the result is false for every input.
        /// </summary>
        public bool IsNeedValidateUser(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            return false;
        }

        /// <summary>
        /// Accepts revisions 1 and 2 only; CreateDevice must accept the same combinations, or
        /// CreateQualeNorWindow returns null.
        /// </summary>
        public bool IsSupport(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            if (manufacId == 5850435u && devType == 14u && devRev == 1u)
            {
                return true;
            }
            if (manufacId == 5850435u && devType == 14u && devRev == 2u)
            {
                return true;
            }
            return false;
        }

        // Factory method
        private FFDevice CreateDevice(uint manufacId, uint devType, uint devRev)
        {
            if (manufacId == 5850435u && devType == 14u && devRev == 1u)
            {
                return new EJX910Rev1Device();
            }
            if (manufacId == 5850435u && devType == 14u && devRev == 2u)
            {
                return new EJX910Rev2Device();
            }
            // A null here makes CreateQualeNorWindow return null as well, since it skips view
            // creation.
            return null;
        }
    }
}
