/*
 * Code-behind for the variable display control; it only loads its XAML content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace QualeNor.TORSADEX.EJX910.View
{
    /// <summary>
    /// Interaction logic for VariableDisplayControl.xaml
    /// </summary>
    public partial class VariableDisplayControl : UserControl
    {
        public VariableDisplayControl()
        {
            InitializeComponent();
        }
    }
}
