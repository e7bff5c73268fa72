/*
 * Code-behind that only loads the XAML-defined layout in its constructor; no other logic lives
 * here.
 */
using System.Windows;
using System.Windows.Controls;

namespace QualeNor.DeviceStatus.View
{
    /// <summary>
    /// DiagnosticItemView.xaml 的交互逻辑
    /// </summary>
    public partial class DiagnosticItemView : UserControl
    {
        public DiagnosticItemView()
        {
            InitializeComponent();
        }
    }
}
