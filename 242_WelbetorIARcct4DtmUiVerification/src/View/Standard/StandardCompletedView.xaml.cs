/*
 * WPF user control code-behind whose only work is loading its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.View.Standard
{
    /// <summary>
    /// StandardCompletedView.xaml 的交互逻辑
    /// </summary>
    public partial class StandardCompletedView : UserControl
    {
        public StandardCompletedView()
        {
            // Named XAML elements remain null until this runs.
            InitializeComponent();
        }
    }
}
