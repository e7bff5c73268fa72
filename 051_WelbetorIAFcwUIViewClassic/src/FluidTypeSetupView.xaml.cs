/*
 * Code-behind for the fluid type setup user control; the constructor only loads its XAML content,
 * with no other members.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Welbetor.IA.Fcw.UI.ViewClassic.Custom;


namespace Welbetor.IA.Fcw.UI.ViewClassic
{
    public partial class FluidTypeSetupView : UserControl
    {

        public FluidTypeSetupView()
        {
            this.InitializeComponent();
        }
    }
}
