/*
 * Code-behind for a WPF user control whose layout is defined in XAML. The constructor only loads
 * that markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.VerificationTool.UI.ViewModel.PulseOutput;

namespace Welbetor.IA.VerificationTool.UI.Views.PulseOutput
{
    /// <summary>
    /// Interaction logic for CA150SettingView.xaml
    /// </summary>
    public partial class CA150SettingView : UserControl
    {
        public CA150SettingView()
        {
            InitializeComponent();
        }
    }
}
