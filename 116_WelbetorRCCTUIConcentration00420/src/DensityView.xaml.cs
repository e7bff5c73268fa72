namespace Welbetor.RCCT.UI.Concentration_004204
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for DensityView.xaml
    /// </summary>
    public partial class DensityView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DensityView()
        {
            // Builds the XAML layout and creates cboDensityUnit, which is null before this call.
            this.InitializeComponent();
        }
    }
}
