/*
 * Code-behind for a WPF user control whose only logic is the constructor loading the layout
 * declared in its markup.
 */
using System.Windows.Controls;

using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Activation;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.View
{
    #region WizardActionView
    /// <summary>
    /// Interaction logic for WizardActionView.xaml
    /// </summary>
    public partial class WizardActionView : UserControl
    {
        #region Constructor
        public WizardActionView()
        {
            // Builds the elements declared in the XAML; without this call the control shows
            // nothing.
            InitializeComponent();
        }
        #endregion
    }
    #endregion
}
