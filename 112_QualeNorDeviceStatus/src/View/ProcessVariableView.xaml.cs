/*
 * Code-behind for the process value view; the constructor only builds the controls declared in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace QualeNor.DeviceStatus.View
{
    /// <summary>
    /// Interaction logic for ProcessVariableView.xaml
    /// </summary>
    public partial class ProcessVariableView : UserControl
    {
        public ProcessVariableView()
        {
            InitializeComponent();
        }
    }
}
