/*
 * Code-behind for a wizard user control. Its constructor just builds the XAML-defined layout
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.VerificationTool.UI.Views
{
    /// <summary>
    /// Interaction logic for PulseOutputWizardView.xaml
    /// </summary>
    public partial class PulseOutputWizardView : UserControl
    {
        public PulseOutputWizardView()
        {
            InitializeComponent();
        }
    }
}
