/*
 * Code-behind for the gas container user control; construction only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Fcw.UI.ViewClassic.FluidOperatingRangeSetup
{
    public partial class FoRGasContainer : UserControl
    {
        public FoRGasContainer()
        {
            InitializeComponent();
        }
    }
}
