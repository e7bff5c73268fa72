/*
 * Code-behind for the gas range user control; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace Welbetor.IA.Fcw.UI.ViewClassic.FluidOperatingRangeSetup
{
    public partial class GasRangeView : UserControl
    {
        public GasRangeView()
        {
            InitializeComponent();
        }
    }
}
