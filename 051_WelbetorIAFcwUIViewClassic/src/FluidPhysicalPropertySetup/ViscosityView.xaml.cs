/*
 * Code-behind for the viscosity user control; the constructor only loads its XAML content.
 */
using System.Windows.Controls;
using Microsoft.Windows.Controls;
using Welbetor.IA.Fcw.UI.ViewClassic.Custom;

namespace Welbetor.IA.Fcw.UI.ViewClassic.FluidPhysicalPropertySetup
{
    public partial class ViscosityView : UserControl
    {
        public ViscosityView()
        {
            this.InitializeComponent();
        }   
    }
}
