namespace Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.WriteProtect
{
    using System.Windows;

    /// <summary>
    /// Interaction logic for ConfirmWriteProtectView.xaml
    /// </summary>
    public partial class ConfirmWriteProtectView : Window
    {
        /// <summary>
        /// Initializes a new instance of the ConfirmWriteProtectView class.
        /// </summary>
        public ConfirmWriteProtectView()
        {
            // Loads the layout from the matching XAML.
            InitializeComponent();
        }
    }
}
