/*
 * Code-behind for the gas reference conditions user control; the constructor only loads its XAML
 * content and adds no state.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.Fcw.Datatypes;

namespace Welbetor.IA.Fcw.UI.ViewClassic.FluidOperatingRangeSetup
{
    public partial class GasReferenceConditionsView : UserControl
    {
        public GasReferenceConditionsView()
        {
            InitializeComponent();
        }
    }
}
