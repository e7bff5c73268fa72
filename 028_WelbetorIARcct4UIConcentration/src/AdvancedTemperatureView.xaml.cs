using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.UI.Concentration
{
    /// <summary>
    /// AdvancedTemperatureView user control class
    /// </summary>
    public partial class AdvancedTemperatureView : UserControl
    {
        /// <summary>
        /// Creates a new instance
        /// </summary>
        public AdvancedTemperatureView()
        {
            // cboTemperatureUnit is assigned here, so it is null before this call.
            InitializeComponent();
        }
    }
}
