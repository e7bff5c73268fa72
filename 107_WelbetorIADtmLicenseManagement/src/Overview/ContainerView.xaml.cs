using System.Windows.Controls;

namespace Welbetor.IA.Dtm.LicenseManagement.Overview
{
    /// <summary>
    /// Interaction logic for ContainerView.xaml
    /// </summary>
    public partial class ContainerView : UserControl
    {
        /// <summary>
        /// Shows whatever view its view model puts in ContentControlView.
        /// </summary>
        public ContainerView()
        {
            InitializeComponent();
        }
    }
}
