/*
 * Code-behind for a connection user control whose constructor only loads its XAML layout through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.VerificationTool.UI.Views.Transmitter
{
    /// <summary>
    /// Interaction logic for ConnectionView.xaml
    /// </summary>
    public partial class ConnectionView : UserControl
    {
        public ConnectionView()
        {
            InitializeComponent();
        }
    }
}
