using System.Windows.Controls;

namespace Welbetor.IA.DRS.UI.Views.Tanks
{
    /// <summary>
    /// Interaction logic for SphereTankView.xaml
    /// </summary>
    public partial class SphereTankView : UserControl
    {
        /// <summary>
        /// The view has no code of its own; the bound view model supplies values and validation
        /// errors through data binding.
        /// </summary>
        public SphereTankView()
        {
            InitializeComponent();
        }
    }
}
