/*
 * Code-behind for a user control; its constructor only builds the XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Activation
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
