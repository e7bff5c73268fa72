/*
 * Code-behind for the standard wizard view; the constructor only loads its XAML markup through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.View
{
    /// <summary>
    /// Interaction logic for StandardWizardView.xaml
    /// </summary>
    public partial class StandardWizardView 
    {
        public StandardWizardView()
        {
            InitializeComponent();
        }
    }
}
