/*
 * Standalone control that always binds to a new DYFRev3Device, with no manufacturer, type or
 * revision check. The constructor runs InitializeComponent before setting DataContext to the view
 * model, and the load and unload handlers start and cancel its upload.
 */
using System.Windows;
using System.Windows.Controls;
using QualeNor.DeviceStatus.Model;
using QualeNor.DeviceStatus.Model.FF;
using QualeNor.DeviceStatus.ViewModel;
using QualeNor.DeviceStatus.DYF;

namespace QualeNor.DeviceStatus.DYF
{
    /// <summary>
    /// Interaction logic for DeviceStatusControl.xaml
    /// </summary>
    public partial class DeviceStatusControl : UserControl
    {
        /// <summary>
        /// Each control instance owns its own view model, unlike the one shared across windows in
        /// DeviceStatus.
        /// </summary>
        private DeviceStatusViewModel statusViewModel = new DeviceStatusViewModel();

        public DeviceStatusControl()
        {
            InitializeComponent();
            CreateDeviceModel();
        }

        private void CreateDeviceModel()
        {
            DYFRev3Device device = new DYFRev3Device();
            device.LoadParameter();
            statusViewModel.Device = device;
            this.DataContext = statusViewModel;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (statusViewModel != null)
            {
                statusViewModel.StartUpload();
            }

        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (statusViewModel != null)
            {
                statusViewModel.CancelUpload();
            }
        }
    }
}
