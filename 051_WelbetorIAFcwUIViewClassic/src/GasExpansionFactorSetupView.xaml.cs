using System.Windows.Controls;

namespace Welbetor.IA.Fcw.UI.ViewClassic
{
    public partial class GasExpansionFactorSetupView : UserControl
    {
        public GasExpansionFactorSetupView()
        {
            // Loads the XAML markup; the view has no logic of its own.
            this.InitializeComponent();
        }
    }
}
