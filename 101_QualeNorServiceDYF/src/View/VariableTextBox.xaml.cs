/*
 * Code-behind for a user control that only loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace QualeNor.Service.DYF.View
{
    /// <summary>
    /// Interaction logic for VariableTextBox.xaml
    /// </summary>
    public partial class VariableTextBox : UserControl
    {
        public VariableTextBox()
        {
            InitializeComponent();
        }
    }
}
