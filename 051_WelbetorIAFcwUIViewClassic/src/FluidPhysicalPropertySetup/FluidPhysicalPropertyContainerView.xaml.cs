/*
 * A user control for fluid physical properties whose only code is the constructor, which loads its
 * XAML content; it declares no fields or handlers.
 */
namespace Welbetor.IA.Fcw.UI.ViewClassic.FluidPhysicalPropertySetup
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for FluidPhysicalPropertyContainerView.xaml
    /// </summary>
    public partial class FluidPhysicalPropertyContainerView : UserControl
    {
        public FluidPhysicalPropertyContainerView()
        {
            InitializeComponent();
        }
    }
}
