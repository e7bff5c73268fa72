/*
 * WPF code-behind for a user control whose constructor loads its XAML-declared layout.
 */
using System.Windows.Controls;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Activation
{
    /// <summary>
    /// Interaction logic for ActivateView.xaml
    /// </summary>
    public partial class ActivateView : UserControl
    {
        public ActivateView()
        {
            // Named XAML elements are unset until this call runs.
            InitializeComponent();
        }
    }
}
