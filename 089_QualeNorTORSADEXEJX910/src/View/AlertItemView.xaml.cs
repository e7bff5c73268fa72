/*
 * Code-behind for a WPF user control that only loads its XAML content.
 */
using System.Windows.Controls;

namespace QualeNor.TORSADEX.EJX910.View
{
    /// <summary>
    /// AlertItemView.xaml 的交互逻辑
    /// </summary>
    public partial class AlertItemView : UserControl
    {
        public AlertItemView()
        {
            // Builds the XAML-defined children; without it the control stays empty.
            InitializeComponent();
        }
    }
}
