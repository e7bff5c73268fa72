/*
 * Code-behind for a WPF user control; the constructor loads the XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Dtm.AdvFunc.Function.Adaptor
{
    /// <summary>
    /// Interaction logic for AdvFuncContainerView.xaml
    /// </summary>
    public partial class AdvFuncContainerView : UserControl
    {
        public AdvFuncContainerView()
        {
            InitializeComponent();
        }


    }
}
