/*
 * Code-behind for the PIN code dialog window; the constructor only loads the XAML-defined content
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.SELVATRA.Verification.UI.UserRole
{
    /// <summary>
    /// UserRolePinCodeView.xaml 的交互逻辑
    /// </summary>
    public partial class UserRolePinCodeView : Window
    {
        public UserRolePinCodeView()
        {
            InitializeComponent();
        }
    }
}
