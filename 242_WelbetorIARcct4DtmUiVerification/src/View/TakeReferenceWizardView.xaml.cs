/*
 * Code-behind for the take-reference wizard view; the constructor only loads the XAML markup of
 * the view through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.View
{
    /// <summary>
    /// Interaction logic for TakeReferenceWizardView.xaml
    /// </summary>
    public partial class TakeReferenceWizardView
    {
        public TakeReferenceWizardView()
        {
            InitializeComponent();
        }
    }
}
