/*
 * Code-behind for the variable edit control; it only loads its XAML content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace QualeNor.TORSADEX.EJX910.View
{
    /// <summary>
    /// Interaction logic for VariableEditControl.xaml
    /// </summary>
    public partial class VariableEditControl : UserControl
    {
        public VariableEditControl()
        {
            InitializeComponent();
        }
    }
}
