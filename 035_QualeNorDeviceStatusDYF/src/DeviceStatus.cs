/*
 * Entry point the host uses to open the status view for one device model. IsSupport accepts a
 * single manufacturer, type and revision triple; CreateQualeNorWindow rechecks it, builds the
 * matching device through CreateDevice, loads its parameters, hands it to the view model and
 * returns a DeviceStatusView bound to that model, or null when the triple is not supported. The
 * view's Loaded and Unloaded events start and cancel the upload on the view model.
 */
using System.Windows;
using System.Windows.Controls;
using QualeNor.DeviceStatus;
using QualeNor.DeviceStatus.Model;
using QualeNor.DeviceStatus.Model.FF;
using QualeNor.DeviceStatus.ViewModel;
using QualeNor.DeviceStatus.View;

namespace QualeNor.DeviceStatus.DYF
{
    public class DeviceStatus : IAdvInterface
    {
        /// <summary>
        /// One view model per instance: every window created by this object shares it, and each
        /// successful call replaces its Device.
        /// </summary>
        private DeviceStatusViewModel statusViewModel = new DeviceStatusViewModel();

        /// <summary>
        /// 创建AdvUI界面
        /// </summary>
        /// <param name="manufacId">厂商ID</param>
        /// <param name="devType">设备类型号</param>
        /// <param name="devRev">设备版本号</param>
        /// <param name="functionNo">使用功能</param>
        /// <returns>AdvUI界面</returns>
        public FrameworkElement CreateQualeNorWindow(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            if (IsSupport(manufacId, devType, devRev, functionNo))
            {
                // CreateDevice repeats the triple from IsSupport; if the two stop matching, this
                // returns null and no window is created.
                FFDevice device = CreateDevice(manufacId, devType, devRev);
                if (device != null)
                {
                    // LoadParameter runs before the device reaches the view model and the view.
                    device.LoadParameter();
                    statusViewModel.Device = device;
                    DeviceStatusView statusView = new DeviceStatusView();
                    statusView.DataContext = statusViewModel;
                    statusView.Loaded += new RoutedEventHandler(OnLoaded);
                    statusView.Unloaded += new RoutedEventHandler(OnUnloaded);
                    return statusView;
                }
            }

            return null;
        }
        
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (statusViewModel != null)
            {
                statusViewModel.CancelUpload();
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (statusViewModel != null)
            {
                statusViewModel.StartUpload();
            }
        }

        /// <summary>
        /// 使用之前是否需要验证用户
        /// </summary>
        /// <param name="manufacId">厂商ID</param>
        /// <param name="devType">设备类型号</param>
        /// <param name="devRev">设备版本号</param>
        /// <param name="functionNo">使用功能</param>
        /// <returns>是否需要验证</returns>
        public bool IsNeedValidateUser(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            // No user check is required for any device or function.
            return false;
        }

        /// <summary>
        /// 是否支持 
        /// </summary>
        /// <param name="manufacId">厂商ID</param>
        /// <param name="devType">设备类型号</param>
        /// <param name="devRev">设备版本号</param>
        /// <param name="functionNo">使用功能</param>
        /// <returns>是否支持</returns>
        public bool IsSupport(uint manufacId, uint devType, uint devRev, int functionNo)
        {
            // functionNo is not examined, so every function of the matching device is supported.
            if (manufacId == 0x00594543 && devType == 0x0009 && devRev == 0x0003)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 创建设备类型
        /// </summary>
        private FFDevice CreateDevice(uint manufacId, uint devType, uint devRev)
        {
            if (manufacId == 0x00594543 && devType == 0x0009 && devRev == 0x0003)
            {
                return new DYFRev3Device();
            }

            return null;
        }
    }
}
