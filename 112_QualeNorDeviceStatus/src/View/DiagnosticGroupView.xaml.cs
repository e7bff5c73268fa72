/*
 * Code-behind that only loads the XAML-defined layout in its constructor; no other logic lives
 * here.
 */
using System.Windows;
using System.Windows.Controls;

namespace QualeNor.DeviceStatus.View
{
    /// <summary>
    /// DiagnosticGroupView.xaml 的交互逻辑
    /// </summary>
    public partial class DiagnosticGroupView : UserControl
    {
        public DiagnosticGroupView()
        {
            InitializeComponent();
        }
    }
}
