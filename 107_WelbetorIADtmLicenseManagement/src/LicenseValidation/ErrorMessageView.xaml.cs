/*
 * Code-behind for a WPF user control that displays an error; it only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Welbetor.IA.Dtm.LicenseManagement.LicenseValidation
{
    /// <summary>
    /// Interaction logic for ErrorMessageView.xaml
    /// </summary>
    public partial class ErrorMessageView : UserControl
    {
        public ErrorMessageView()
        {
            InitializeComponent();
        }
    }
}
