/*
 * Hosts the advanced view and gives it a fresh AdvancedViewModel as its data context.
 */
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    public partial class AdvancedView : UserControl
    {
        public AdvancedView()
        {
            InitializeComponent();
            DataContext = new AdvancedViewModel();
        }
    }

}
