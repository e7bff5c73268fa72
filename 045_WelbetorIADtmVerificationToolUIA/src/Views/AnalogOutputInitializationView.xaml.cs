/*
 * Code-behind for a WPF user control whose content comes entirely from its XAML markup.
 */
using System.Windows.Controls;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Views
{
    /// <summary>
    /// Interaction logic for AnalogOutputInitializationView.xaml
    /// </summary>
    public partial class AnalogOutputInitializationView : UserControl
    {
        #region Constructors
        public AnalogOutputInitializationView()
        {
            // Builds the XAML-declared elements; without this call the view shows nothing.
            this.InitializeComponent();
        }
        #endregion
    }
}
