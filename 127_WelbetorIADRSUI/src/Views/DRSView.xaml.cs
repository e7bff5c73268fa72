using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.DRS.UI.Views
{
    /// <summary>
    /// Interaction logic for DRSView the view of drs function
    /// </summary>
    public partial class DRSView : UserControl
    {
        /// <summary>
        /// DRSView constructor
        /// </summary>
        public DRSView()
        {
            // Loads the XAML-defined layout; it must run before any named element is used.
            InitializeComponent();
        }
    }
}
