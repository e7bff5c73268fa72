/*
 * Code-behind for the VariableTextBox user control; its constructor only runs InitializeComponent
 * to load the XAML-declared layout.
 */
using System.Windows;
using System.Windows.Controls;

using QualeNor.Model;
using QualeNor.Service.EJX910.ViewModel;

namespace QualeNor.Service.EJX910.View
{
    /// <summary>
    /// VariableTextBox.xaml の相互作用ロジック
    /// </summary>
    public partial class VariableTextBox : UserControl
    {
    	public VariableTextBox()
		{
			InitializeComponent();
		}
    }
}
