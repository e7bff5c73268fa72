/*
 * WPF code-behind for a user control; the constructor builds its visual tree from the accompanying
 * XAML.
 */
using System.Windows.Controls;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Views
{
    /// <summary>
    /// Interaction logic for AnalogInputInitializationView.xaml
    /// </summary>
    public partial class AnalogInputInitializationView : UserControl
    {
        public AnalogInputInitializationView()
        {
            // Any code added here must come after this call to see XAML elements.
            InitializeComponent();
        }
    }
}
