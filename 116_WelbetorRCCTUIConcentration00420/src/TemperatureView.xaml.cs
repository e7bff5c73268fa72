/*
 * WPF user control whose layout is defined in XAML, with no added logic.
 */
using System.Windows.Controls;
using System.Windows;


namespace Welbetor.RCCT.UI.Concentration_004204
{
    /// <summary>
    /// Interaction logic for TemperatureView.xaml
    /// </summary>
    public partial class TemperatureView : UserControl
    {
        public TemperatureView()
        {
            // Builds the XAML-declared content; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
