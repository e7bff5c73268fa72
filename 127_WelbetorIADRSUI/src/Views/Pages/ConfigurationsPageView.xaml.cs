using System.Windows.Controls;

namespace Welbetor.IA.DRS.UI.Views.Pages
{
    /// <summary>
    /// Interaction logic for ConfigurationsPageView.xaml
    /// </summary>
    public partial class ConfigurationsPageView : UserControl
    {
        /// <summary>
        /// Constructor of the ConnfiurationPageView that initializes the component.
        /// </summary>
        public ConfigurationsPageView()
        {
            // Builds the XAML-defined page; it must run before its controls are used.
            InitializeComponent();
        }
    }
}
