/*
 * Code-behind for the verification function's WPF control; its constructor only loads the
 * XAML-defined layout.
 */
namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// VerificationFunctionView.xaml の相互作用ロジック
    /// </summary>
    public partial class VerificationFunctionView : UserControl
    {
        public VerificationFunctionView()
        {
            InitializeComponent();
        }
    }

}
