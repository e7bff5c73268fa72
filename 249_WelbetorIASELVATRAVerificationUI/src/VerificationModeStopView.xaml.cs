using System.Windows;

namespace Welbetor.IA.SELVATRA.Verification.UI
{
    /// <summary>
    /// Asks whether to stop the device's running built-in verification mode; VerificationModeStopViewModel
    /// sets DialogResult (Stop = true, Cancel = false).
    /// </summary>
    public partial class VerificationModeStopView : Window
    {
        public VerificationModeStopView()
        {
            InitializeComponent();
        }
    }
}
