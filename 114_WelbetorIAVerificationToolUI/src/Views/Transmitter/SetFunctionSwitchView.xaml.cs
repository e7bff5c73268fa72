/*
 * Code-behind for the transmitter function-switch view; the constructor only calls
 * InitializeComponent to build the XAML layout, and the imported toolkit namespaces go unused
 * here.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.VerificationTool.UI.Views.Transmitter
{
    /// <summary>
    /// Interaction logic for SetFunctionSwitchView.xaml
    /// </summary>
    public partial class SetFunctionSwitchView : UserControl
    {
        public SetFunctionSwitchView()
        {
            InitializeComponent();
        }
    }
}
