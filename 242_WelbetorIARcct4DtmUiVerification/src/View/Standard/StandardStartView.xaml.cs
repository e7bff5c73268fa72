/*
 * Minimal code-behind for a WPF user control defined in XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.View.Standard
{
    /// <summary>
    /// StandardStartView.xaml 的交互逻辑
    /// </summary>
    public partial class StandardStartView : UserControl
    {
        public StandardStartView()
        {
            // Loads the markup and attaches its elements to this instance.
            InitializeComponent();
        }
    }
}
