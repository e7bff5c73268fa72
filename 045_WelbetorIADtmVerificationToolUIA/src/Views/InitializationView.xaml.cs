namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for InitializationView.xaml
    /// </summary>
    public partial class InitializationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InitializationView"/> class.
        /// </summary>
        public InitializationView()
        {
            // Builds the visual tree from the XAML; nothing declared there exists before this
            // call.
            this.InitializeComponent();
        }
    }
}
