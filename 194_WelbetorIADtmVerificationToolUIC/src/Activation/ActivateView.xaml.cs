/*
 * Code-behind for the activation view. Its constructor only loads the layout defined in the
 * matching XAML.
 */
using System.Windows.Controls;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.Activation
{
    /// <summary>
    /// ActivateView.xaml の相互作用ロジック
    /// </summary>
    public partial class ActivateView : UserControl
    {
        /// <summary>
        /// Construct
        /// </summary>
        public ActivateView()
        {
            InitializeComponent();
        }
    }
}
