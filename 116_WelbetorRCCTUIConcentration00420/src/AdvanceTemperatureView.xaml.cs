/*
 * Code-behind for a user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Welbetor.RCCT.UI.Concentration_004204
{
    public partial class AdvancedTemperatureView : UserControl
    {
        public AdvancedTemperatureView()
        {
            InitializeComponent();
        }
    }
}
