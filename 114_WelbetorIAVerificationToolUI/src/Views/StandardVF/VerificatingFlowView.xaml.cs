using System.Windows.Controls;

namespace Welbetor.IA.VerificationTool.UI.Views.StandardVF
{
    /// <summary>
    /// Interaction logic for VerificatingFlowView.xaml
    /// </summary>
    public partial class VerificatingFlowView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public VerificatingFlowView()
        {
            // Builds the element tree declared in the XAML; it must run before anything touches
            // the named elements.
            this.InitializeComponent();
        }
    }
}
