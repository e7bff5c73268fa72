/*
 * Code-behind for the view shown when there is no verification flow; the constructor only loads
 * its XAML through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
namespace Welbetor.IA.VerificationTool.UI.Views.StandardVF
{
    /// <summary>
    /// Interaction logic for VerificationFlowNoFlowView.xaml
    /// </summary>
    public partial class VerificationFlowNoFlowView : UserControl
    {
        public VerificationFlowNoFlowView()
        {
            InitializeComponent();
        }
    }
}
