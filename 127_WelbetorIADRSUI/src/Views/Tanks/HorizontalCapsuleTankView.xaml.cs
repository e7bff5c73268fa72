/*
 * Code-behind for the horizontal capsule tank view; the constructor only loads the XAML layout via
 * InitializeComponent.
 */
using Welbetor.IA.DRS.UI.ViewModel.Tanks;
using System.Windows.Controls;

namespace Welbetor.IA.DRS.UI.Views.Tanks
{
    /// <summary>
    /// HorizontalCapsuleTankView.xaml 的交互逻辑
    /// </summary>
    public partial class HorizontalCapsuleTankView : UserControl
    {
        public HorizontalCapsuleTankView()
        {
            InitializeComponent();
        }
    }
}
