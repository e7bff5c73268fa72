/*
 * Code-behind for a user control that only loads its XAML-defined layout and adds no behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using QualeNor.Model.Variables;

namespace QualeNor.Service.DYF.View
{
    /// <summary>
    /// Interaction logic for VariableComboBox.xaml
    /// </summary>
    public partial class VariableComboBox : UserControl
    {
        public VariableComboBox()
        {
            InitializeComponent();
        }
    }
}
