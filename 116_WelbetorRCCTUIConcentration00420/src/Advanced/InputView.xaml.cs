/*
 * Code-behind for the InputView user control; the constructor only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.RCCT.UI.Concentration_004204.Advanced
{
    /// <summary>
    /// Interaction logic for InputView.xaml
    /// </summary>
    public partial class InputView : UserControl
    {
        public InputView()
        {
            InitializeComponent();
        }
    }
}
