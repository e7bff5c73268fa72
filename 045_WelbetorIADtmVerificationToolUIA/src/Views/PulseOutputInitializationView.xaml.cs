/*
 * Code-behind for a WPF user control with no logic of its own beyond loading its XAML.
 */
using System.Windows.Controls;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Views
{
    /// <summary>
    /// Interaction logic for PulseOutputInitializationView.xaml
    /// </summary>
    public partial class PulseOutputInitializationView : UserControl
    {
        #region Constructors
        public PulseOutputInitializationView()
        {
            // Creates the elements declared in the XAML; skipping it leaves the control empty.
            this.InitializeComponent();
        }
        #endregion
    }
}
