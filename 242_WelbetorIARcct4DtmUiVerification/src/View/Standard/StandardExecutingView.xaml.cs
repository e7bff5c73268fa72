/*
 * Code-behind for a WPF user control whose layout is defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.View.Standard
{
    /// <summary>
    /// StandardExecutingView.xaml 的交互逻辑
    /// </summary>
    public partial class StandardExecutingView : UserControl
    {
        public StandardExecutingView()
        {
            // Must run before the control's content is used.
            InitializeComponent();
        }
    }
}
