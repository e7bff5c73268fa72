using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.VerificationTool.UI.ViewModel;

namespace Welbetor.IA.VerificationTool.UI.Views.AnalogInput
{
    /// <summary>
    /// Interaction logic for VerificatingView.xaml
    /// </summary>
    public partial class VerificatingView : UserControl
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public VerificatingView()
        {
            // Builds the controls declared in VerificatingView.xaml; without this call the view
            // shows nothing.
            this.InitializeComponent();
        }
    }
}
