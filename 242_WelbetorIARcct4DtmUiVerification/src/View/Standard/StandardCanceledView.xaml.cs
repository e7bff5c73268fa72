/*
 * Code-behind for a WPF user control; all its content is declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.View.Standard
{
    /// <summary>
    /// StandardCanceledView.xaml 的交互逻辑
    /// </summary>
    public partial class StandardCanceledView : UserControl
    {
        public StandardCanceledView()
        {
            // Builds the declared element tree.
            InitializeComponent();
        }
    }
}
