namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification.View
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for VerificationView.xaml
    /// </summary>
    public partial class VerificationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VerificationView" /> class.
        /// </summary>
        public VerificationView()
        {
            // Loads the XAML, so the template resources and the Loaded event exist before
            // CreateControl uses them.
            this.InitializeComponent();
        }
    }
}
