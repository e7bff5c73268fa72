/*
 * Code-behind for the license key entry control; construction only loads its XAML, and its
 * behaviour comes from its data context.
 */
using System.Windows.Controls;

namespace Welbetor.IA.Dtm.LicenseManagement.LicenseValidation
{
    /// <summary>
    /// Interaction logic for ValidateLicenseView.xaml
    /// </summary>
    public partial class ValidateLicenseView : UserControl
    {
        public ValidateLicenseView()
        {
            InitializeComponent();
        }
    }
}
