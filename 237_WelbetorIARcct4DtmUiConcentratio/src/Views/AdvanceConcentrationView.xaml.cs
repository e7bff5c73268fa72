/*
 * Code-behind for the outer WPF view that AdvancedConcentrationUiFunction fills. Its LayoutRoot
 * panel receives the revision-specific calculation view.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Concentration.Views
{
    #region using directives...
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;

    #endregion using directives...

    /// <summary>
    /// Interaction logic for AdvancedConcentrationView.xaml
    /// </summary>
    public partial class AdvancedConcentrationView : UserControl
    {
        #region ConstructorDestructor Methods

        /// <summary>
        /// AdvancedConcentrationView
        /// </summary>
        public AdvancedConcentrationView()
        {
            // Builds the XAML-defined elements, including LayoutRoot, which CreateControl adds the
            // inner view to.
            InitializeComponent();
        }
        #endregion ConstructorDestructor Methods
        
    }
}
