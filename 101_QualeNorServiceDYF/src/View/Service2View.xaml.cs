using System.Windows.Controls;

namespace QualeNor.Service.DYF.View
{
    /// <summary>
    /// Interaction logic for Service2View.xaml
    /// </summary>
    public partial class Service2View : UserControl
    {
        /// <summary>
        /// Code-behind only. Its bindings come from XAML.
        /// </summary>
        public Service2View()
        {
            InitializeComponent();
        }
    }
}
