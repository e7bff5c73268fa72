/*
 * Code-behind for the activation view; it only loads the XAML-defined content.
 */
using System.Windows.Controls;

namespace Welbetor.IA.SELVATRA.Verification.UI.Activation
{
    /// <summary>
    /// ActivateView.xaml の相互作用ロジック
    /// </summary>
    public partial class ActivateView : UserControl
    {
        public ActivateView()
        {
            InitializeComponent();
        }
    }
}
