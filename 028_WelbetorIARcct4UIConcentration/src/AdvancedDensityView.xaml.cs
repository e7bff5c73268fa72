using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.UI.Concentration
{
    /// <summary>
    /// AdvancedDensityView user control class
    /// </summary>
    public partial class AdvancedDensityView : UserControl
    {
        /// <summary>
        /// Creates a new instance
        /// </summary>
        public AdvancedDensityView()
        {
            // cboDensityUnit is assigned here, so it is null before this call.
            InitializeComponent();
        }
    }
}
