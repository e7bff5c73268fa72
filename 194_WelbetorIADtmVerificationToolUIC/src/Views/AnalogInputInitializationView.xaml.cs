/*
 * Code-behind for the analog input initialization view. This UserControl's constructor only builds
 * its XAML-defined content through InitializeComponent, and no other logic is defined here.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.VerificationTool.UI.Model;
using Welbetor.IA.VerificationTool.UI.ViewModel;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Views
{
    /// <summary>
    /// AnalogInputInitializationView.xaml の相互作用ロジック
    /// </summary>
    public partial class AnalogInputInitializationView : UserControl
    {
        public AnalogInputInitializationView()
        {
            InitializeComponent();
        }
    }
}
