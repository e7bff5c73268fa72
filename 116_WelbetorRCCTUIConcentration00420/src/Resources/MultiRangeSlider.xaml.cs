/*
 * Code-behind for a WPF user control; its constructor only loads the control's XAML-defined
 * content via InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.RCCT.UI.Concentration_004204.Resources
{
    /// <summary>
    /// Interaction logic for MultiRangeSlider.xaml
    /// </summary>
    public partial class MultiRangeSlider : UserControl
    {
        public MultiRangeSlider()
        {
            InitializeComponent();           
        }
    }
}
