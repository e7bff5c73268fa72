using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.View
{
    /// <summary>
    /// The control of the verification user interface function: shows the current page of the
    /// verification wizard (its DataContext is the VerificationFunctionWizard).
    /// </summary>
    public partial class VerificationFunctionView : UserControl
    {
        public VerificationFunctionView()
        {
            InitializeComponent();
        }
    }
}
