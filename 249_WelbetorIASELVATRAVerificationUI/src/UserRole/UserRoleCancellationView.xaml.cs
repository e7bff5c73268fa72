/*
 * Code-behind for a WPF dialog window; its constructor only loads the XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.SELVATRA.Verification.UI.UserRole
{
    /// <summary>
    /// UserRoleCancellationView.xaml 的交互逻辑
    /// </summary>
    public partial class UserRoleCancellationView : Window
    {
        public UserRoleCancellationView()
        {
            InitializeComponent();
        }
    }
}
