using System.Windows.Controls;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Views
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
