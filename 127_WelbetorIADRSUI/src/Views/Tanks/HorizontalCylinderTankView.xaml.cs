using System.Windows.Controls;

namespace Welbetor.IA.DRS.UI.Views.Tanks
{
    /// <summary>
    /// HorizontalCylinderTankView.xaml の相互作用ロジック
    /// </summary>
    public partial class HorizontalCylinderTankView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the HorizontalCylinderTankView class.
        /// </summary>
        public HorizontalCylinderTankView()
        {
            // Loads the XAML content, including the named TextBoxes, before the control is used.
            InitializeComponent();
        }
    }
}
