/*
 * Code-behind for a user control; its constructor only loads the XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.View.Standard
{
    /// <summary>
    /// StandardExecutingView.xaml の相互作用ロジック
    /// </summary>
    public partial class StandardExecutingView : UserControl
    {
        public StandardExecutingView()
        {
            InitializeComponent();
        }
    }
}
