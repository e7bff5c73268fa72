/*
 * Code-behind for the liquid reference conditions user control; construction only loads its
 * XAML-defined content, and the class adds no state.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;

namespace Welbetor.IA.Fcw.UI.ViewClassic.FluidOperatingRangeSetup
{
    public partial class LiquidReferenceConditionsView : UserControl
    {

        public LiquidReferenceConditionsView()
        {
            InitializeComponent();
        }
    }
}
