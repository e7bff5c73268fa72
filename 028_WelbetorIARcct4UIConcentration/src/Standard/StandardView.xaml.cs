/*
 * Loads the view's XAML, then gives it a new StandardViewModel as its DataContext.
 */
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.UI.Concentration.Standard
{
    public partial class StandardView : UserControl
    {
        public StandardView()
        {
            InitializeComponent();
            DataContext = new StandardViewModel();
        }
    }
}
