/*
 * Code-behind that only loads the XAML-defined layout in its constructor; no other logic lives
 * here.
 */
using System.Windows;
using System.Windows.Controls;

namespace QualeNor.DeviceStatus.View
{
    /// <summary>
    /// DeviceStatusView.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceStatusView : UserControl
    {
        public DeviceStatusView()
        {
            InitializeComponent();
        }
    }
}
