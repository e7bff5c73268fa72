namespace Welbetor.IA.DRS.UI.Views.Tanks
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for VerticalCapsuleTankView.xaml
    /// </summary>
    public partial class VerticalCapsuleTankView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VerticalCapsuleTankView"/> class.
        /// </summary>
        public VerticalCapsuleTankView()
        {
            // Loads the tank input fields declared in the XAML.
            this.InitializeComponent();
        }
    }
}
