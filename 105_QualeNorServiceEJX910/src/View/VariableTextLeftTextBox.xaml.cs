/*
 * Code-behind for a user control. Its constructor only loads the XAML content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace QualeNor.Service.EJX910.View
{
    /// <summary>
    /// Interaction logic for VariableTextLeftTextBox.xaml
    /// </summary>
    public partial class VariableTextLeftTextBox : UserControl
    {
        public VariableTextLeftTextBox()
        {
            InitializeComponent();
        }
    }
}
