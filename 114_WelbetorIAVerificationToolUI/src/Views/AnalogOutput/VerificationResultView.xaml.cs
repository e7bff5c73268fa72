using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.VerificationTool.UI.ViewModel;

namespace Welbetor.IA.VerificationTool.UI.Views.AnalogOutput
{
    /// <summary>
    /// Interaction logic for VerificationResultView.xaml
    /// </summary>
    public partial class VerificationResultView : UserControl
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public VerificationResultView()
        {
            // Creates the controls defined in the XAML, so it has to come before any further setup
            // in the constructor.
            this.InitializeComponent();
        }
    }
}
