/*
 * Code-behind for the density user control; construction only loads its XAML-defined content, and
 * the class adds no members, event handlers or state beyond that.
 */
using System.Windows.Controls.Primitives;
using Microsoft.Windows.Controls;
using System.Windows.Controls;
using System.Windows;
using Welbetor.IA.Fcw.Datatypes.FluidPhysicalPropertySetup;
using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.UI.ViewClassic.Custom;

namespace Welbetor.IA.Fcw.UI.ViewClassic.FluidPhysicalPropertySetup
{
    public partial class DensityView : UserControl
    {
        public DensityView()
        {
            InitializeComponent();
        }
    }
}
