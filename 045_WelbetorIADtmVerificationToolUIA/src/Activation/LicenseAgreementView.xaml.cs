using System.Windows;

namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Activation
{
    /// <summary>
    /// Licence agreement dialog; ActivateViewModel shows it with a LicenseAgreementViewModel as
    /// DataContext and activates only when it returns true.
    /// </summary>
    public partial class LicenseAgreementView : Window
    {
        public LicenseAgreementView()
        {
            InitializeComponent();
        }
    }
}
