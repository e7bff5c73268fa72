/*
 * WPF user control whose content comes entirely from its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.VerificationTool.UI.Views
{
    /// <summary>
    /// AnalogInputWizardView.xaml 的交互逻辑
    /// </summary>
    public partial class AnalogInputWizardView : UserControl
    {
        public AnalogInputWizardView()
        {
            // Builds the control tree from the paired XAML markup.
            InitializeComponent();
        }
    }
}
