/*
 * Code-behind for the fluid physical property user control; its constructor only loads the
 * XAML-defined content, and the class declares nothing else.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.FluidPhysicalPropertySetup;
using Welbetor.IA.Fcw.Datatypes.FluidTypeSetup;

namespace Welbetor.IA.Fcw.UI.ViewClassic
{
    public partial class FluidPhysicalPropertyView : UserControl
    {
        public FluidPhysicalPropertyView()
        {
            this.InitializeComponent();
        }
    }

}
