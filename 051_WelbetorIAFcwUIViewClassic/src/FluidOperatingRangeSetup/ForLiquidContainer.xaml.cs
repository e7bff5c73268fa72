/*
 * Code-behind for the liquid container user control; construction only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Fcw.UI.ViewClassic.FluidOperatingRangeSetup
{
    public partial class FoRLiquidContainer : UserControl
    {
        public FoRLiquidContainer()
        {
            InitializeComponent();
        }
    }
}
