/*
 * Code-behind for a WPF user control; its constructor only builds the visual tree declared in the
 * matching XAML by calling InitializeComponent.
 */
namespace Welbetor.RCCT.UI.Concentration_004204.Standard
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for DensityTableView.xaml
    /// </summary>
    public partial class DensityTableView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DensityTableView()
        {
            this.InitializeComponent();
        }
    }
}
