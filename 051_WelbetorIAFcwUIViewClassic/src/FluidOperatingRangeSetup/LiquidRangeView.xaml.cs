/*
 * Code-behind for the liquid range user control; the constructor only loads its XAML content, and
 * the class declares no other members.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.UI.ViewClassic.FluidPhysicalPropertySetup;

namespace Welbetor.IA.Fcw.UI.ViewClassic.FluidOperatingRangeSetup
{
    public partial class LiquidRangeView : UserControl
    {
        public LiquidRangeView()
        {
            InitializeComponent();
        }
    }
}
