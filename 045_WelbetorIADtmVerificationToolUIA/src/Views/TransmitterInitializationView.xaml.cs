/*
 * Code-behind for a WPF user control; its constructor only loads the markup-defined layout, and it
 * holds no state.
 */
using System.Windows.Controls;
namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Views
{
    /// <summary>
    /// Interaction logic for TransmitterInitializationView.xaml
    /// </summary>
    public partial class TransmitterInitializationView : UserControl
    {
        #region GUI

        public TransmitterInitializationView()
        {
            // Builds the element tree declared in the markup, so named elements stay null until
            // this call runs.
            InitializeComponent();
        }

        #endregion
    }
}
