/*
 * Code-behind for a WPF user control that adds no behavior of its own; everything it shows and
 * binds comes from the matching XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.View.TakeReference
{
    /// <summary>
    /// Interaction logic for TakeReferenceCanceledView.xaml
    /// </summary>
    public partial class TakeReferenceCanceledView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public TakeReferenceCanceledView()
        {
            // Builds the XAML-declared element tree, so named parts and bindings exist only after
            // this call returns.
            InitializeComponent();
        }

        #endregion
    }
}
