/*
 * Code-behind for the activation view; it only loads the XAML layout through InitializeComponent
 * and holds no logic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Activation
{
    /// <summary>
    /// ActivateView.xaml 的交互逻辑
    /// </summary>
    public partial class ActivateView : UserControl
    {
        public ActivateView()
        {
            InitializeComponent();
        }
    }
}
