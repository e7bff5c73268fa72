/*
 * Code-behind for the fluid operating range user control; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace Welbetor.IA.Fcw.UI.ViewClassic
{
    public partial class FluidOperatingRangeView : UserControl
    {
        public FluidOperatingRangeView()
        {
            InitializeComponent();
        }
    }
}
