/*
 * Code-behind for the advanced input user control; its constructor only loads the XAML-defined
 * layout through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.Rcct4.UI.Concentration.Advanced;

namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    /// <summary>
    /// Interaction logic for AdvancedInputView.xaml
    /// </summary>
    public partial class AdvancedInputView : UserControl
    {
        public AdvancedInputView()
        {
            InitializeComponent();
        }
    }
}
