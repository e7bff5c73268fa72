using System.Windows.Controls;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.Views
{
    /// <summary>
    /// View of the verification function; its DataContext is the VerificationFunctionViewModel.
    /// </summary>
    public partial class VerificationFunctionView : UserControl
    {
        public VerificationFunctionView()
        {
            InitializeComponent();
        }
    }
}
